using iTextSharp.text;

namespace NewCustomerApplication.PDFs
{
	/// <summary>
	/// Page size shared by the reports (callers rotate it for landscape pages), and the closing
	/// of their documents.
	/// </summary>
	public static class BaseReport
	{
		public static Rectangle GetPageSize()
		{
			return PageSize.A4;
		}

		/// <summary>
		/// Closes the document and then its stream, which the writer leaves open. The stream is
		/// closed even when the document's Close throws, as it does when no page was written.
		/// </summary>
		public static void Close(Document document, System.IO.Stream stream)
		{
			try
			{
				document.Close();
			}
			finally
			{
				stream.Close();
			}
		}
	}
}
