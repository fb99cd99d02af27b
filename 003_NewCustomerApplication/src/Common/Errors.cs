/*
 * Logs an exception and shows a modal error box saying the default data path is invalid, with the
 * caller's message and the exception's text.
 */
using System;
using System.Windows.Forms;

namespace NewCustomerApplication.Common
{
	class Errors
	{
		static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(Errors));

		public static void InvalidAppDefDataPath(string message, Exception ex)
		{
			// Only one level is unwrapped: the direct inner exception if there is one, otherwise
			// the exception itself.
			var innerEx = ex.InnerException ?? ex;
			_logger.Error(innerEx);

			MessageBox.Show(
				string.Format("{0}, because Default Data Path is invalid. " +
				  "Please change Default Data Path in menu Tools-Options.\r\n" +
				  "Details: {1}", message, innerEx.Message),
				"Application error",
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}
	}
}
