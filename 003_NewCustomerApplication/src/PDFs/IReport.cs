namespace NewCustomerApplication.PDFs
{
	/// <summary>
	/// A PDF report: Create writes it to the file GetReportFileName names.
	/// </summary>
	public interface IReport
	{
		string GetReportFileName();
		void Create();
	}
}
