/*
 * Writes one PDF with three sections for a trip: a summary with the pie chart, a tabular listing,
 * and the chart image on a rotated page. The trip, chart controls and flags come from the
 * constructor. Create opens a document on a file stream, has each section report append its
 * content in turn with a page break before the next, and closes document and stream in a finally
 * block.
 */
using NewCustomerApplication.PDFs;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using NewCustomerApplication.Controls;
using CustomerClasses.Domain;
using NewCustomerApplication.Tools;

namespace NewCustomerApplication.PDFs
{
	public class AllReport : IReport
	{
		public string GetReportFileName()
		{
			return ReportFileNames.GetAllReportFileName();
		}

		private CustomerClasses.Domain.TripInfo _tripInfo;
		private Controls.ChartUC _chartUC;
		private Controls.PieChartUC _pieChart;
		private bool showRI;

		private bool _showSamplesAfterStop;

		public void Create()
		{
			this.Create(this.GetReportFileName());
		}

		public void Create(string fileName)
		{
			Document document = new Document();
			// FileMode.Create overwrites an existing report of the same name; the writer leaves the
			// stream open, so it is closed after the document.
			System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
			PdfWriter.GetInstance(document, stream);

			// The summary and tabular pages use Letter. The image page uses BaseReport's size,
			// rotated, not Letter.
			document.SetPageSize(iTextSharp.text.PageSize.Letter);

			document.Open();

			try
			{
				SummaryReport summaryReport = new SummaryReport(this._tripInfo, this._pieChart, this._showSamplesAfterStop);
				summaryReport.AddData(document);
				TabularReport tabularReport;
				// Mode choice, for example: showRI true gives ZoomedIN whatever the other flag;
				// showRI false with showSamplesAfterStop true gives SpatialZoom; both false give
				// AllTrip.
				if (showRI)
					tabularReport = new TabularReport(this._tripInfo, _chartUC.CurrentZoom(), showRI, Tools.ZoomedTripInfo.TabularMode.ZoomedIN);
				else
					tabularReport = new TabularReport(this._tripInfo, _chartUC.CurrentZoom(), showRI, this._showSamplesAfterStop ? Tools.ZoomedTripInfo.TabularMode.SpatialZoom : Tools.ZoomedTripInfo.TabularMode.AllTrip);
				document.NewPage();
				tabularReport.AddData(document);

				// from now on the document width is the former height
				document.SetPageSize(BaseReport.GetPageSize().Rotate());

				ImageReport imageReport = new ImageReport(_chartUC, this._tripInfo, this.showRI);
				imageReport.allReport = true;

				document.NewPage();
				imageReport.AddData(document, _chartUC, this._tripInfo);
			}
			finally
			{
				// Runs even when a section throws, so the stream handed to the writer is always
				// passed to Close.
				BaseReport.Close(document, stream);
			}
		}

		/// <summary>
		/// Unlike Create, uses BaseReport's page size from the start, builds the tabular report
		/// without a mode, and keeps the document each AddData returns.
		/// </summary>
		public void _Create()
		{
			Document document = new Document();
			System.IO.FileStream stream = new System.IO.FileStream(this.GetReportFileName(), System.IO.FileMode.Create);
			PdfWriter.GetInstance(document, stream);

			document.SetPageSize(BaseReport.GetPageSize());

			document.Open();

			try
			{
				SummaryReport summaryReport = new SummaryReport(this._tripInfo, this._pieChart, this._showSamplesAfterStop);
				document = summaryReport.AddData(document);

				TabularReport tabularReport = new TabularReport(this._tripInfo, _chartUC.CurrentZoom(), showRI);
				document.NewPage();
				document = tabularReport.AddData(document);

				ImageReport imageReport = new ImageReport(_chartUC, this._tripInfo, this.showRI);

				// from now on the document width is the former height
				document.SetPageSize(BaseReport.GetPageSize().Rotate());

				document.NewPage();
				document = imageReport.AddData(document, _chartUC, this._tripInfo);
			}
			finally
			{
				BaseReport.Close(document, stream);
			}
		}

		/// <summary>
		/// Create calls CurrentZoom on the chart, so a null chart fails there after the file has
		/// been created.
		/// </summary>
		public AllReport(TripInfo tripInfo, ChartUC chart, PieChartUC pieChart, bool showRI, bool showSamplesAfterStop)
		{
			this._tripInfo = tripInfo;
			this._chartUC = chart;
			this._pieChart = pieChart;
			this._showSamplesAfterStop = showSamplesAfterStop;
			this.showRI = showRI;
		}
	}
}
