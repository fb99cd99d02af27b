using System.Windows.Forms;

namespace NewCustomerApplication
{
	/// <summary>
	/// The progress log of RecorderDataEditor: a list box whose lines are the log entries.
	/// </summary>
	public class Logger : ListBox
	{
		public ObjectCollection Log
		{
			get { return Items; }
		}
	}
}
