using iTextSharp.text;

namespace NewCustomerApplication.PDFs
{
	/// <summary>
	/// Page size shared by the reports; callers rotate it for landscape pages.
	/// </summary>
	public static class BaseReport
	{
		public static Rectangle GetPageSize()
		{
			return PageSize.A4;
		}
	}
}
