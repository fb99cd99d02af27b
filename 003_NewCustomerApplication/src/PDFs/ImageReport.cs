/*
 * Renders one or more recorder charts into a landscape PDF, with each chart on its own page
 * beneath a summary table. Create attaches a PdfWriter, opens the document and walks the parallel
 * _charts and _recorders arrays, calling AddData for each index. AddData exports a chart bitmap
 * larger than needed and scales it down, then calls AddHeader before placing the image. AddHeader
 * writes an eight-column statistics table, then either an alarm table or a documentation table
 * depending on the recorder type. GetReportFileName fixes the output path on its first call and
 * returns that same path afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CustomerClasses;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using NewCustomerApplication.Tools.Language;
using NewCustomerApplication.Tools;
using CustomerClasses.Domain.Deviation;
using CustomerClasses.Domain;
using NewCustomerApplication.Controls;
using System.Windows.Forms;
using System.Linq;
using CustomerClasses.Domain.Dictionaries;
using CustomerClasses.Domain.Ranges;
using Font = iTextSharp.text.Font;

namespace NewCustomerApplication.PDFs
{
	public class ImageReport : IReport
	{
		#region Fields


		/// <summary>
		/// Null until GetReportFileName first runs; after that the same path is returned on every
		/// call.
		/// </summary>
		private string filename = null;
		
		/// <summary>
		/// When true, AddData shrinks the exported chart to 97% of its usual size; when false the
		/// factor stays 1.
		/// </summary>
		public bool allReport = false;

		/// <summary>
		/// Paired by index with _recorders: Create reads _recorders[i] for every i below
		/// _charts.Length, so _recorders must be at least as long as _charts.
		/// </summary>
		private ChartUC[] _charts;
	    /// <summary>
	    /// Only the single-chart constructor can set this; when true, AddData adds a note paragraph
	    /// under the chart unless the device's recorder type is 6.
	    /// </summary>
	    private bool _showRI;
		private TripInfo[] _recorders;
		/// <summary>
		/// Set only by the multi-chart constructor; it sends GetReportFileName to the TEMP folder.
		/// </summary>
		private bool _useTmp = false;

		#endregion

		#region Constructors

		public ImageReport(ChartUC chart, TripInfo recorder, bool showRI)
		{
			_recorders = new TripInfo[] { recorder };
			_charts = new ChartUC[] { chart };
			_showRI = showRI;
		}

		public ImageReport(ChartUC[] charts, TripInfo[] recorders)
		{
			_recorders = recorders;
			_charts = charts;
			_showRI = false;
			_useTmp = true;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// The name is computed once and then cached, so a second Create() call writes to the same
		/// file.
		/// </summary>
		public string GetReportFileName()
		{
			if (filename != null)
			{
				return filename;
			}
			filename = ReportFileNames.GetChartReportFileName();
			// The TEMP path overrides the name just obtained, and a fresh GUID keeps each
			// multi-chart report in its own file.
			if (_useTmp)
				filename = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), String.Format("{0}.pdf", Guid.NewGuid()));
			
			return filename;
		}

		/// <summary>
		/// Pads a table row with one borderless blank cell spanning colspan columns, so the row's
		/// column count still adds up.
		/// </summary>
		private void AddEmptyCell(Table table, int colspan)
		{
			Cell cell = new Cell("");
			cell.Border = 0;
			cell.Colspan = colspan;
			table.AddCell(cell);
		}

		/// <summary>
		/// Fills two adjacent columns: an 8pt bold label cell followed by an 8pt regular value
		/// cell.
		/// </summary>
		private void AddPair(Table table, string name, string value)
		{
			Phrase phrase = new Phrase(name, new Font(Font.HELVETICA, 8, Font.BOLD));
			Cell cell = new Cell(phrase);
			cell.Border = 0;
			table.AddCell(cell);
			phrase = new Phrase(value, new Font(Font.HELVETICA, 8));
			cell = new Cell(phrase);
			cell.Border = 0;
			table.AddCell(cell);
		}

		private void AddGroupTitle(Table table, string title, int colspan)
		{
			Phrase phrase = new Phrase(title, new Font(Font.HELVETICA, 8, Font.BOLD | Font.ITALIC | Font.UNDERLINE));
			Cell cell = new Cell(phrase);
			cell.Colspan = colspan;
			cell.Border = 0;
			table.AddCell(cell);
		}

		/// <summary>
		/// Days are written only when positive, and seconds are dropped; for example, 1 day 2 h 5
		/// min 30 s gives "1days 2hrs 5min", and 45 minutes gives "0hrs 45min".
		/// </summary>
		private String FormatDurationString(TimeSpan duration)
		{
			StringBuilder stringBuilder = new StringBuilder();

			if (duration.Days > 0)
			{
				stringBuilder.Append(String.Format("{0}days ", duration.Days));
			}

			stringBuilder.Append(String.Format("{0}hrs {1}min", duration.Hours, duration.Minutes));

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Always adds exactly two label/value pairs, which fill two rows of the two-column alarm
		/// table.
		/// </summary>
		private void FillAlarmArea(Table table, TripInfo recorderData)
		{
			if (recorderData.alarm)
			{
				AddPair(table, Language.ALARM__, Language.YES);

				StringBuilder alarmSettings = new StringBuilder();
 
				// Bit 0x08 marks the top range and bit 0x10 the bottom range; either bit, both
				// bits or neither may be set.
				if ((recorderData.alarmParameters_conf & 0x08) == 0x08)
				{
					alarmSettings.Append("Top Range");
				}

				if ((recorderData.alarmParameters_conf & 0x10) == 0x10)
				{
					if (alarmSettings.Length > 0)
					{
						alarmSettings.Append(", ");
					}

					alarmSettings.Append("Bottom Range");
				}

				// The sample count is added only after at least one range bit; with the alarm on
				// and neither bit set, the settings value is an empty string.
				if (alarmSettings.Length > 0)
				{
					// Combines a high and a low byte into one count; for example, hval 1 and lval
					// 44 give 300.
					Int32 samplesOutOfRange = ((recorderData.alarmParameters_hval * 256) + recorderData.alarmParameters_lval);

					alarmSettings.Append(", ");
					alarmSettings.Append(samplesOutOfRange + " samples out of range");
				}

				AddPair(table, "Alarm Settings:", alarmSettings.ToString());
			}
			else
			{
				AddPair(table, Language.ALARM__, Language.NO);
				AddPair(table, "Alarm Settings:", Language.NA);
			}
		}

		/// <summary>
		/// Loads and optimizes the dictionary file from the data folder on every call, so this runs
		/// once per documentation page.
		/// </summary>
		private void FillDocumentationArea(Table table, TripInfo recorderData)
		{
			String dictionaryPath = Path.Combine(ApplicationFiles.GetDataFolder(), "dictionary.dic");

			Dictionary dictionary = Dictionary.LoadFromFile(dictionaryPath);
			dictionary.OptimizeDictionary();

			CompanyItem company = dictionary.FindCompanyById(recorderData.Shipper);

			String shipper;
			String shippingLocation;

			if (company != null)
			{
				shipper = company.CompanyName;
				
				// The location is searched only within the shipper's company, so an ID that
				// belongs to another company shows N/A.
				LocationItem location = company.FindLocationById(recorderData.ShippingLocation);

				if (location != null)
				{
					shippingLocation = location.LocationName;
				}
				else
				{
					shippingLocation = Language.NA;
				}
			}
			else
			{
				shipper = Language.NA;
				shippingLocation = Language.NA;
			}

			company = dictionary.FindCompanyById(recorderData.Customer);

			String customer;
			String destinationDC;

			if (company != null)
			{
				customer = company.CompanyName;

				LocationItem location = company.FindLocationById(recorderData.DestinationDC);

				if (location != null)
				{
					destinationDC = location.LocationName;
				}
				else
				{
					destinationDC = Language.NA;
				}
			}
			else
			{
				customer = Language.NA;
				destinationDC = Language.NA;
			}

			company = dictionary.FindCompanyById(recorderData.Carrier);

			String carrier;

			if (company != null)
			{
				carrier = company.CompanyName;
			}
			else
			{
				carrier = Language.NA;
			}

			StringBuilder commodityNames = new StringBuilder();
			
			// Only an empty array gives "N/A"; IDs missing from the dictionary are skipped, so if
			// every ID is unknown the value is an empty string.
			if (recorderData.Commodities.Length > 0)
			{
				Boolean isFirst = true;

				foreach (SmallCommodityItem commodity in recorderData.Commodities)
				{
					CommodityItem dictionaryCommodity = dictionary.FindCommodityById(commodity);

					if (dictionaryCommodity != null)
					{
						if (isFirst)
						{
							isFirst = false;
						}
						else
						{
							commodityNames.Append(", ");
						}

						commodityNames.Append(dictionaryCommodity.CommodityName);
					}
				}
			}
			else
			{
				commodityNames.Append("N/A");
			}
			
			// In the four-column table the pairs fill left then right: Shipping Location beside
			// Carrier, Shipper beside Commodities, and so on; the final two-column empty cell
			// completes the last row.
			AddPair(table, "Shipping Location:", shippingLocation);
			AddPair(table, "Carrier:", carrier);
			AddPair(table, "Shipper:", shipper);
			AddPair(table, "Commodities:", commodityNames.ToString());
			AddPair(table, "Destination DC:", destinationDC);
			AddPair(table, Language.REFERENCE_NUMBER_, recorderData.referenceNumber);
			AddPair(table, "Customer:", customer);
			AddEmptyCell(table, 2);
		}

		private void AddHeader(Document document, TripInfo recorderData)
		{
			
			// Columns form label/value pairs: columns 1–2 hold the recorder details, 3–6 the
			// summary, and 7–8 the exceptions, matching the 2+4+2 group titles below.
			Table table = new Table(8);

			table.Border = 0;
			table.Width = 100;
			// No space above the tables: otherwise they take the leading the previous page's empty
			// paragraph left, and a second trip's chart no longer fits on its page.
			table.Offset = 0;

			table.Widths = new float[] { 0.125f, 0.125f, 0.10f, 0.125f, 0.13f, 0.11f, 0.185f, 0.105f };

			// A user-selected range with HaveRange takes precedence over the recorder's own range
			// for every above/below statistic, while the Selected Ranges row below still shows the
			// recorder's range.
			TemperaturesRange temperaturesRange = ((recorderData.userSelectedRange != null) && recorderData.userSelectedRange.HaveRange) ? recorderData.userSelectedRange : recorderData.temperatureRange;

			AddGroupTitle(table, "Temperature Recorder:", 2);
			AddGroupTitle(table, "Summary of recorded data:", 4);
			AddGroupTitle(table, 
			              ((recorderData.userSelectedRange != null) && recorderData.userSelectedRange.HaveRange) ?
			              String.Format("Exceptions out of range (Range Selected: {0}):", temperaturesRange.GetAsString())
			              : "Exceptions out of range:", 
			              2);
			AddPair(table, Language.SERIAL_NUMBER, recorderData.serialNumber);
			// Every statistic depends on a start date being available; only Total Time and Date
			// Stopped also need the end date.
			AddPair(table, Language.DATE_STARTED, (recorderData.isStartDateAvailable == true) ? DateFormatter.Format(recorderData.dateRange.startDate) : Language.NA);
			AddPair(table, Language.TOTAL_TIME_, ((recorderData.isStartDateAvailable == true) && (recorderData.isEndDateAvailable == true)) ? FormatDurationString(recorderData.dateRange.endDate - recorderData.dateRange.startDate) : Language.NA);
			AddPair(table, "Total Time above Range:", recorderData.isStartDateAvailable == true ? FormatDurationString(StdDeviation.TotalTimeAboveRange(recorderData,temperaturesRange)) : Language.NA);
			AddPair(table, Language.REFERENCE_NUMBER_, recorderData.referenceNumber);
			AddPair(table, Language.DATE_STOPPED, (recorderData.isEndDateAvailable == true) ? DateFormatter.Format(recorderData.dateRange.endDate) : Language.NA);
			AddPair(table, Language.HIGH_TEMPERATURE_, recorderData.isStartDateAvailable == true ? DecimalFormatter.Format((Decimal)(StdDeviation.HighTemperature(recorderData))) : Language.NA);
			AddPair(table, "Longest Duration above Range:", recorderData.isStartDateAvailable == true ? FormatDurationString(StdDeviation.LongestDurationAboveRange(recorderData,temperaturesRange)) : Language.NA);
			AddPair(table, Language.DL_LOCATION__, recorderData.dlCommentStr1 ?? "");

			// Only samples dated before the stop are counted; an empty list gives N/A for Last
			// Point and "0" for the sample count.
			ArrayList samplesWithDate = recorderData.GetSamplesWithDateBeforeStop();
			
			AddPair(table, Language.LAST_POINT_,
			        samplesWithDate.Count > 0 ? DateFormatter.Format((samplesWithDate[samplesWithDate.Count - 1] as SampleWithDate).date) : Language.NA);
			AddPair(table, Language.MEAN_ST__DEV__, recorderData.isStartDateAvailable == true ? DecimalFormatter.Format((Decimal)(StdDeviation.Mean(recorderData))) : Language.NA);
			AddPair(table, "# of samples above range:", recorderData.isStartDateAvailable == true ?
			        StdDeviation.NumberOfSamplesAboveRange(recorderData,temperaturesRange).ToString() :
			        Language.NA);
			AddPair(table, Language.DL_NAME__, recorderData.dlCommentStr2 ?? "");
			AddPair(table, Language.N_OF_SAMPLES_, samplesWithDate.Count.ToString());
			AddPair(table, Language.LOW_TEMPERATURE_, recorderData.isStartDateAvailable == true ? DecimalFormatter.Format((Decimal)(StdDeviation.LowTemperature(recorderData))) : Language.NA);
			AddPair(table, "Total Time below Range:", recorderData.isStartDateAvailable == true ? FormatDurationString(StdDeviation.TotalTimeBelowRange(recorderData,temperaturesRange)) : Language.NA);
			AddPair(table, "Door #:", recorderData.DoorNumber);
			// Door # and this blank cell fill the first four columns, so Stopped On and the
			// longest-below duration line up under their groups.
			AddEmptyCell(table, 2);
			AddPair(table, Language.STOPPED_ON_, (recorderData.isEndDateAvailable == true) ? Language.YES : Language.NO);
			AddPair(table, "Longest Duration below Range:", recorderData.isStartDateAvailable == true ? FormatDurationString(StdDeviation.LongestDurationBelowRange(recorderData,temperaturesRange)) : Language.NA);
			AddPair(table, "Inspector:", recorderData.Inspector);
			AddEmptyCell(table, 4);
			AddPair(table, "# of samples below range:", recorderData.isStartDateAvailable == true ? StdDeviation.NumberOfSamplesBelowRange(recorderData,temperaturesRange).ToString() : Language.NA);
			AddPair(table, Language.SELECTED_RANGES_, recorderData.temperatureRange.GetAsString());
			AddEmptyCell(table, 6);

			String recorderType = recorderData.GetRecorderTypeFullName();

			AddPair(table, Language.TYPE_, recorderType);
			AddEmptyCell(table, 6);

			AddCell(table, "By Contoso Monitoring Ltd", 8);

			document.Add(table);

			// CS, CRF and ChL recorders get the two-column alarm table; every other type gets the
			// four-column documentation table.
			if (recorderData.recorderShortTypeName == "CS" || recorderData.recorderShortTypeName == "CRF" || recorderData.recorderShortTypeName == "ChL")
			{
				table = new Table(2);

				table.Widths = new float[] { 0.15f, 0.85f };
				AddGroupTitle(table, Language.ALARM__, 2);
				FillAlarmArea(table, recorderData);
			}
			else
			{
				table = new Table(4);

				table.Widths = new float[] { 0.15f, 0.25f, 0.11f, 0.49f };
			
				AddGroupTitle(table, "Documentation:", 4);
				FillDocumentationArea(table, recorderData);
			}

			table.Border = 0;
			// The second table fills 71% of the page width and is left-aligned under the first
			// table.
			table.Width = 71;
			table.Offset = 0;
			table.Alignment = Element.ALIGN_LEFT;
			document.Add(table);
		}

		private void AddCell(Table table, String text, int colspan)
		{
			Phrase phrase = new Phrase(text, new Font(Font.HELVETICA, 8, Font.NORMAL));
			Cell cell = new Cell(phrase);
			cell.Colspan = colspan;
			cell.Border = 0;
			table.AddCell(cell);
		}

		public Document AddData(Document document, ChartUC chart, TripInfo recorderData)
		{
			// The margins are saved here and restored right after export, so the on-screen chart
			// keeps its original margins; the new rectangle is 1.5 points inset on each side.
			var oldMargins = chart.ChartMargins;
			//added 3 points to the left and 3 points to the right to width of margins.
			chart.ChartMargins = new RectangleF(chart.ChartMargins.Left + 1.5f, chart.ChartMargins.Top,
				chart.ChartMargins.Width - 3, chart.ChartMargins.Height);

			//increase the size of the image by that rate (%) to improve the quality
			var ratio = 1.333f;

			//decrease all reports in 3%
			var factor = 0.97f;
			if (!allReport)
				factor = 1f;
			//use ratio parameter to improve image quality
			var imageSize = new Size((int)(document.PageSize.Width * 0.888 * ratio * factor), (int)(document.PageSize.Height * 0.5 * ratio * factor));

			using (Bitmap image = chart.ExportImage(imageSize))
			using (MemoryStream ms = new MemoryStream())
			{
				// The bitmap goes through an in-memory BMP because iTextSharp builds its image
				// from the raw bytes.
				image.Save(ms, ImageFormat.Bmp);

				var buffer = ms.ToArray();
				iTextSharp.text.Image graphic = iTextSharp.text.Image.GetInstance(buffer);

				chart.ChartMargins = oldMargins;

				//use ratio to make picture larger than page size
				graphic.ScaleAbsolute(imageSize.Width / ratio, imageSize.Height / ratio);

				// The header is added before the image so the tables appear above the chart on the
				// same page.
				AddHeader(document, recorderData);

				document.Add(new iTextSharp.text.Paragraph(""));
				document.Add(graphic);
                if (_showRI)
                {
                    // The recorder type is read through the chart's device rather than from
                    // recorderData.
                    if (chart.m_DL.currentDevice.tripInfo.typeOfRecorder != 6)  //is it ChL DATALOGGER Recorder CHL?
                        AddHeaderParagraph(Language.RicIsBasedOnMlaVer, "Left", ref document);
                }
			} // using (Bitmap...

			return document;
		}

        /// <summary>
        /// The align string, such as "Left", is parsed by Paragraph.SetAlignment.
        /// </summary>
        private void AddHeaderParagraph(string text, string align, ref Document document)
        {
            Paragraph paragraph = new Paragraph(text);
            paragraph.SetAlignment(align);
            document.Add(paragraph);
        }

		public void Create()
		{
			Create(GetReportFileName());
		}
		
		/// <summary>
		/// The writer must be attached and the page size set before Open; the page size from
		/// BaseReport is rotated to landscape.
		/// </summary>
		public void Create(string fileName)
		{
			Document document = new Document();

			if(!Directory.Exists(Path.GetDirectoryName(fileName)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			}
			
			// The writer leaves the stream open, so it is closed after the document.
			FileStream stream = new FileStream(fileName, FileMode.Create);
			PdfWriter.GetInstance(document, stream);
			document.SetPageSize(BaseReport.GetPageSize().Rotate());

			document.Open();

			try
			{
				for (Int32 index = 0; index < _charts.Length; index++)
				{
					// A new page starts before every chart except the first, so the document never
					// begins with a blank page.
					if (index > 0)
					{
						document.NewPage();
					}

					document = AddData(document, _charts[index], _recorders[index]);
				}
			}
			finally
			{
				// Runs even if a page fails, so the document and the file stream are always
				// closed.
				BaseReport.Close(document, stream);
			}
		}
		#endregion
	}
}
