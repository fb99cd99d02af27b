/*
 * Builds a PDF summary of one trip's recorder data with iTextSharp. The first part has heading
 * lines identifying the recorder and trip, the start and download date and time, and the low, high
 * and average temperature. These are followed by a daily date/high/low table and a
 * temperature-versus-hours table. A second page repeats the identification lines and shows the pie
 * chart as an image. Create opens the file and document, AddData fills it in a fixed order, and
 * BaseReport.Close finishes it. The table row counts live in fields that AddData sets from the
 * data lists just before the table methods read them, so the tables should only be built through
 * AddData.
 */
using System;
using System.Collections;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using NewCustomerApplication.Controls;
using NewCustomerApplication.Tools.Language;
using NewCustomerApplication.Tools;
using CustomerClasses.Domain.Summary;
using CustomerClasses.Domain.TimeVSTemp;
using CustomerClasses.Domain.Temperatures;
using CustomerClasses.Domain.Deviation;
using CustomerClasses.Domain;

namespace NewCustomerApplication.PDFs
{
    /// <summary>
    /// Report over a single TripInfo. The pie chart control is read only when the chart image is
    /// exported.
    /// </summary>
    public class SummaryReport : IReport
    {
        protected Font fontBold = new Font(Font.HELVETICA , 12, Font.BOLD);
        protected Font fontNormal = new Font(Font.HELVETICA, 12, Font.NORMAL);
        protected Font fontHeader = new Font(Font.HELVETICA, 14, Font.NORMAL);

        /// <summary>
        /// Number of times the header-row loops run, so each table gets exactly one header row.
        /// </summary>
        const int COLUMNS3_COUNT = 1;
        TripInfo _tripInfo;
        PieChartUC _pieChart;
        /// <summary>
        /// Number of data rows in the daily summary table. The starting value is replaced in
        /// AddData by the summary list's count before CreateSamplesPage reads it.
        /// </summary>
        int ROWS_IN_PAGE = 50;
        /// <summary>
        /// Number of rows in the temperature-versus-hours table. It stays 0 until AddData sets it,
        /// so calling AddTimeVSTempToPage earlier would give a header-only table.
        /// </summary>
        int ROWS_IN_TVST = 0;
        /// <summary>
        /// Passed to TabularSummary both when counting rows and when fetching each row, so the
        /// count and the rows come from the same kind of list.
        /// </summary>
        bool _showSamplesAfterStop;



        public string GetReportFileName()
        {
            return ReportFileNames.GetSummaryReportFileName();
        }

        /// <summary>
        /// Only stores the inputs and sets the font families; nothing is read from the trip until
        /// Create or AddData runs.
        /// </summary>
        public SummaryReport(TripInfo tripInfo, PieChartUC chart, bool showSamplesAfterStop)
        {
            _tripInfo = tripInfo;
            _pieChart = chart;
            _showSamplesAfterStop = showSamplesAfterStop;
            fontBold.SetFamily("Times New Roman");
            fontHeader.SetFamily("Times New Roman");
            fontNormal.SetFamily("Times New Roman");
        }

        private int GetCountInPage()
        {
           
            return ROWS_IN_PAGE;
           
        }

        /// <summary>
        /// Passes 0 as the indentation, which the overload below treats as "leave the paragraph's
        /// indentation unchanged".
        /// </summary>
        private void AddHeaderParagraph(string text, string align, ref Document document)
        {
            AddHeaderParagraph(text, align, 0f, ref document);
        }
        private void AddHeaderParagraph(string text, string align, float indentationLeft, ref Document document)
        {
            Paragraph headerParagraph = new Paragraph(text);
            // Only a positive value is applied, so 0 or a negative value keeps the default
            // indentation.
            if (indentationLeft > 0f)
            {
                headerParagraph.IndentationLeft = indentationLeft;
            }
            // Alignment is given by name, as in the "Center" and "Left" strings used throughout
            // AddData.
            headerParagraph.SetAlignment(align);
            document.Add(headerParagraph);
        }

        private ReportItem GetReportItem(int itemNumber)
        {
            // The summary list is rebuilt on every call and one entry is picked by index, so a
            // table of n rows builds it n times.
            TabularSummary summaryData = new TabularSummary(_tripInfo, this._showSamplesAfterStop);
            ArrayList dataList = summaryData.GetSummaryAsArrayList();

            // An index past the end gives a row of three empty strings. For example, with 5
            // entries, index 5 or higher gives a blank row.
            if (itemNumber > dataList.Count - 1)
            {
                return new ReportItem("", "", "");
            }
            TabularSummaryItem dataItem = dataList[itemNumber] as TabularSummaryItem;
            
            return new ReportItem(DateFormatter.ShortFormat(dataItem.date), 
                dataItem.high.ToString(), dataItem.low.ToString());
        }

        /// <summary>
        /// Rows are taken from the end of the sorted list, so the largest key comes first. With 3
        /// entries, item 0 reads index 2 and item 2 reads index 0.
        /// </summary>
        private TimeVSTempReportItem GetTimeVSTempReportItem(int itemNumber)
        {
            TimeVSTemp timeVstemp = new TimeVSTemp(_tripInfo);
            SortedList dataList = timeVstemp.GetTimeVSTemp();

            if (itemNumber > dataList.Count)
            {
                return new TimeVSTempReportItem("", "");
            }
            // The entry's value becomes the time text and its key becomes the temperature text.
            return new TimeVSTempReportItem(dataList.GetByIndex(dataList.Count - itemNumber - 1).ToString(), dataList.GetKey(dataList.Count - itemNumber - 1).ToString());
        }
        
        private class ReportItem
        {
            public ReportItem(string date, string high, string low)
            {
                this.date = date;
                this.high = high;
                this.low = low;            
            }

            public string date = "";
            public string high = "";
            public string low = "";
        }
        private class TimeVSTempReportItem
        {
            public TimeVSTempReportItem(string time, string temp)
            {
                this.time = time;
                this.temp = temp;
            }

            public string time = "";
            public string temp = "";
        }
      
        private void CreateSamplesPage(ref Document document)
        {
            // One extra row is reserved for the header. AutoFillEmptyCells pads any row that gets
            // fewer cells than the column count.
            Table summaryTable = new Table( 3, ROWS_IN_PAGE + 1);
            summaryTable.AutoFillEmptyCells = true;
            // In this table type, Width is a percentage of the available page width.
            summaryTable.Width = 80;
            summaryTable.Cellpadding = 2f;

            for (int i = 0; i < COLUMNS3_COUNT; i++)
            {
                Cell dateCell = new Cell(Language.DATE);
                dateCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                dateCell.Header = true;
                summaryTable.AddCell(dateCell );

                Cell highCell = new Cell(Language.HIGH);
                highCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                highCell.Header = true;
                summaryTable.AddCell(highCell );

                Cell lowCell = new Cell(Language.LOW);
                lowCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                lowCell.Header = true;
                summaryTable.AddCell(lowCell);
            }


            // Runs once for each summary entry, because AddData set ROWS_IN_PAGE to the list
            // count. A larger value would add blank rows from GetReportItem.
            for (int i = 0; i < this.ROWS_IN_PAGE; i++)
            {
                ReportItem reportItem = GetReportItem(i);
                Cell dateCell = new Cell(reportItem.date);
                dateCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                dateCell.Header = true;
                summaryTable.AddCell(dateCell);

                Cell highCell = new Cell(reportItem.high);
                highCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                highCell.Header = true;
                summaryTable.AddCell(highCell);

                Cell lowCell = new Cell(reportItem.low);
                lowCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                lowCell.Header = true;
                summaryTable.AddCell(lowCell);
            }

            document.Add(summaryTable);
        }

        private void AddTimeVSTempToPage( ref Document document)
        {
            // Two columns, with temperature first and hours second. This matches the order in
            // which the cells are added below.
            Table timeVSTempTable = new Table(2, this.ROWS_IN_TVST+ 1);
            timeVSTempTable.AutoFillEmptyCells = true;
            timeVSTempTable.Width = 80;
            timeVSTempTable.Cellpadding = 2f;


            for (int i = 0; i < COLUMNS3_COUNT; i++)
            {

                Cell tempCell = new Cell(Language.TEMPERATURE);
                tempCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                tempCell.Header = true;
                timeVSTempTable.AddCell(tempCell);

                Cell timeCell = new Cell(Language.HOURS);
                timeCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                timeCell.Header = true;
                timeVSTempTable.AddCell(timeCell);

            }

            // The cells of each row are added temperature first, then time, to fill the two
            // columns in order.
            for (int i = 0; i < this.ROWS_IN_TVST; i++)
            {
                TimeVSTempReportItem timeVsTempReportItem = GetTimeVSTempReportItem(i);
                
                Cell tempCell = new Cell(timeVsTempReportItem.temp);
                tempCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                tempCell.Header = true;
                timeVSTempTable.AddCell(tempCell);

                Cell timeCell = new Cell(timeVsTempReportItem.time);
                timeCell.HorizontalAlignment = Cell.ALIGN_CENTER;
                timeCell.Header = true;
                timeVSTempTable.AddCell(timeCell);
 
            }
            document.Add(timeVSTempTable);
        }

        /// <summary>
        /// Appends every section in reading order and returns the same Document instance. The two
        /// tables depend on the row-count fields set just before each one is built.
        /// </summary>
        public Document AddData(Document document) 
        {
            this.AddHeaderParagraph(_tripInfo.GetRecorderTypeFullName() + Language._DIGITAL_RECORDER,
                "Center", ref document);

            this.AddHeaderParagraph(Language.TABULAR_DATA_SUMMARY, 
                                    "Center", ref document);
            this.AddHeaderParagraph(Language.SERIAL_NUMBER + this._tripInfo.serialNumber, 
                                "Left", ref document);

            this.AddHeaderParagraph(Language.REFERENCE_NUMBER + ": " + this._tripInfo.referenceNumber, 
                                "Left", ref document);

            this.AddHeaderParagraph(Language.SINGLE_WORK_NUMBER + ": " + this._tripInfo.singleWorkNumber,
                                "Left", ref document);

            // The location and name lines are shown for recorder types 6 and 7 and for reusable
            // recorders; otherwise they are left out.
            if (
                _tripInfo.typeOfRecorder == 6 ||
                _tripInfo.typeOfRecorder == 7 ||
                _tripInfo.IsReusable)
            {

                this.AddHeaderParagraph(Language.DL_LOCATION__ + this._tripInfo.dlCommentStr1,
                    "Left", ref document);

                this.AddHeaderParagraph(Language.DL_NAME__ + this._tripInfo.dlCommentStr2,
                    "Left", ref document);
            }

            this.AddHeaderParagraph(Language.DATE_STARTED + DateFormatter.ShortFormat(this._tripInfo.dateRange.startDate),
                                "Left", ref document);
                      
            this.AddHeaderParagraph(Language.TIME_STARTED + DateFormatter.HoursFormat(this._tripInfo.dateRange.startDate),
                                "Left", ref document);

            // When no end date is available, both the date and the time lines read UNAVAILABLE
            // instead of a formatted value.
            string str_d_endDate = this._tripInfo.isEndDateAvailable ? DateFormatter.ShortFormat(this._tripInfo.dateRange.endDate) : Language.UNAVAILABLE;

            this.AddHeaderParagraph(Language.DATE_DOWNLOADED + str_d_endDate,
                                "Left", ref document);

            string str_t_endDate = this._tripInfo.isEndDateAvailable ? DateFormatter.HoursFormat(this._tripInfo.dateRange.endDate) : Language.UNAVAILABLE;

            this.AddHeaderParagraph(Language.TIME_DOWNLOADED + str_t_endDate,
                                "Left", ref document);
             
            // An empty paragraph that separates the trip details from the temperature statistics.
            document.Add(new Paragraph(""));

            // The unit label follows the global temperature state. Any state other than Fahrenheit
            // is labelled Celsius.
            string unit = Temperature.state == TemperatureState.Fahrenheit ? "F" : "°C";
            // The statistic is a float when it becomes a decimal, so only float
            // precision reaches the formatter.
            string lowTemperature = String.Format("{0}{1} {2}", Language.LOW_TEMPERATURE, DecimalFormatter.Format((decimal)StdDeviation.LowTemperature(_tripInfo)), unit);
            string highTemperature = String.Format("{0}{1} {2}", Language.HIGH_TEMPERATURE, DecimalFormatter.Format((decimal)StdDeviation.HighTemperature(_tripInfo)), unit);
            string averageTemperature = String.Format("{0}{1} {2}", Language.AVERAGE_TEMPERATURE, DecimalFormatter.Format((decimal)StdDeviation.AverageTemperature(_tripInfo)), unit);
            this.AddHeaderParagraph(lowTemperature, "Left", ref document);
            this.AddHeaderParagraph(highTemperature, "Left", ref document);
            this.AddHeaderParagraph(averageTemperature, "Left", ref document);
                                      
            TabularSummary summaryData = new TabularSummary(_tripInfo, this._showSamplesAfterStop);
            ArrayList dataList = summaryData.GetSummaryAsArrayList();
            // Sets the daily table's row count to the number of summary entries before
            // CreateSamplesPage uses it.
            ROWS_IN_PAGE =  dataList.Count;

            this.AddHeaderParagraph(Language.SUMMARY_OF_DAILY_INFORMATION, "Center", ref document);

            CreateSamplesPage(ref document );
            // Indented note placed under the daily table, followed by a blank indented line as
            // spacing.
            this.AddHeaderParagraph(Language.COOLDOWN_EXCLUDED, "Left", 50, ref document);
            this.AddHeaderParagraph(" ", "Left", 50, ref document);

            TimeVSTemp timeVstemp = new TimeVSTemp(_tripInfo);
            SortedList listVSTemp = timeVstemp.GetTimeVSTemp();
            // Sets the second table's row count from the time-versus-temperature list before
            // AddTimeVSTempToPage builds it.
            ROWS_IN_TVST = listVSTemp.Count;
            this.AddHeaderParagraph(Language.ALL_TEMPERATURES_RECORDED_IN_HOURS, "Center", ref document);
            this.AddTimeVSTempToPage(ref document);
            // The chart page is added last, after both tables.
            AddImage(document);
            return document;
        }
        private string GetImageTMPFileName()
        {
            // A fixed file name under the application's Reports folder, so each export replaces
            // the previous chart image.
            return ApplicationFiles.GetApplicationPath() + @"\Reports\tmp.jpg";
        }
        public void AddImage(Document document)
        {
           
                  // The pie chart is written to a 500 by 400 JPEG at quality 100, then loaded back
                  // as a PDF image. The chart is only passed to the PDF through this file.
                  Xceed.Chart.Core.ImageExport imageExport = this._pieChart.chartControl1.ImageExport;
                System.Drawing.Size res = new System.Drawing.Size(500, 400);
                imageExport.SaveToImageFile(GetImageTMPFileName(), res, System.Drawing.Imaging.PixelFormat.Format32bppRgb, System.Drawing.Imaging.ImageFormat.Jpeg, 100, false);

                iTextSharp.text.Image chartImage = iTextSharp.text.Image.GetInstance(GetImageTMPFileName());
            
            
            // The chart starts on a new page. The identification lines are repeated there so that
            // page can be read on its own.
            document.NewPage();

            this.AddHeaderParagraph(Language.SERIAL_NUMBER + this._tripInfo.serialNumber,
                                "Left", ref document);

            this.AddHeaderParagraph(Language.REFERENCE_NUMBER + ": " + this._tripInfo.referenceNumber,
                                "Left", ref document);

            this.AddHeaderParagraph(Language.SINGLE_WORK_NUMBER + ": " + this._tripInfo.singleWorkNumber,
                                "Left", ref document);

            if (
                _tripInfo.typeOfRecorder == 6 ||
                _tripInfo.typeOfRecorder == 7 ||
                _tripInfo.IsReusable)
            {

                this.AddHeaderParagraph(Language.DL_LOCATION__ + this._tripInfo.dlCommentStr1,
                    "Left", ref document);

                this.AddHeaderParagraph(Language.DL_NAME__ + this._tripInfo.dlCommentStr2,
                    "Left", ref document);
            }


            document.Add(chartImage);
            
        }
        public void Create()
        {
            // Uses the default summary report file name.
            Create(GetReportFileName());
        }
        public void Create(string fileName)
        {
            Document document = new Document();
            document.SetPageSize(BaseReport.GetPageSize());
            // FileMode.Create overwrites any existing file of the same name. The document must be
            // tied to a writer and opened before content is added, and Close writes out the pages.
            // The writer leaves the stream open, so it is closed after the document.
            FileStream stream = new FileStream(fileName, FileMode.Create);
            PdfWriter writer = PdfWriter.GetInstance(document, stream);
            document.Open();

            try
            {
                // AddData returns the same document, so reassigning it keeps the instance that is
                // closed in the finally block.
                document = AddData(document);
            }
            finally
            {
                // Runs even if AddData throws, so the document and stream are still handed to
                // BaseReport.Close.
                BaseReport.Close(document, stream);
            }
        }
    }
}
