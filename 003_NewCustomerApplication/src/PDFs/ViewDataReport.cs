/*
 * Builds a landscape PDF report of the trips picked by a RecordersFilter. The constructor loads
 * the dictionary and every trip whose description passes the filter. Create then writes three
 * parts in order: a criteria grid, a summary table and a data table with one row per trip. The
 * summary and data tables are written only when at least one trip loaded. GetHeaderColumnsCount
 * fills _filterDraw and _filterElements, which FillPair then reads and updates cell by cell.
 * GetColumnsCount trims _dataWidths, which FillData has just rebuilt, so the widths line up with
 * the columns that are left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

using iTextSharp.text.pdf;
using iTextSharp.text;
using log4net;

using CustomerClasses;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Ranges;
using CustomerClasses.Domain.Deviation;
using CustomerClasses.Domain.Dictionaries;
using CustomerClasses.Domain.Temperatures;

using NewCustomerApplication.Tools;
using NewCustomerApplication.Tools.Language;

namespace NewCustomerApplication.PDFs
{
    /// <summary>
    /// Implements IReport. The only public entry points are GetReportFileName and the two Create
    /// overloads.
    /// </summary>
    public class ViewDataReport : IReport
    {
        static private readonly log4net.ILog _logger =
            log4net.LogManager.GetLogger(typeof(ViewDataReport));

        private Dictionary _dictionary;
        private String _filename;
        private RecordersFilter _filter;
        private TripInfo[] _recorders;
        /// <summary>
        /// Width fractions for the data table, one per column. FillData refills all sixteen before
        /// each build, and GetColumnsCount removes the entries for dropped columns.
        /// </summary>
        private ArrayList _dataWidths = new ArrayList();

        /// <summary>
        /// Draw flags for the criteria grid: five rows by three groups. True means the cell is
        /// skipped, either because it has no value or because FillPair has already drawn it. Row 4
        /// starts true in groups 0 and 2 because only the middle group has a fifth criterion
        /// (Carrier).
        /// </summary>
        private bool[,] _filterDraw = {{false, false, false}, {false, false, false}, 
                                       {false, false, false}, {false, false, false},
                                       {true, false, true}};

        /// <summary>
        /// Label/value pairs matching _filterDraw, as DictionaryEntry. Slots that
        /// GetHeaderColumnsCount never assigns keep a null Key, which FillPair turns into a blank
        /// cell.
        /// </summary>
        private DictionaryEntry[,] _filterElements = new DictionaryEntry[5,3];
        /// <summary>
        /// Rebuilt by FillHeader and trimmed by GetHeaderColumnsCount when a criteria group is
        /// dropped.
        /// </summary>
        private ArrayList _headerWidths = new ArrayList();
        /// <summary>
        /// Set to false by GetHeaderColumnsCount when the middle or right criteria group has no
        /// values. FillHeader then skips that group and narrows the table.
        /// </summary>
        private bool _column2Exist = true;
        private bool _column3Exist = true;

        /// <summary>
        /// The filter is stored before FilterDevices runs, because FilterDevices reads it. The
        /// dictionary is loaded and optimized here, so the company and commodity lookups done later
        /// in FillRow can use it.
        /// </summary>
        public ViewDataReport(RecordersFilter filter)
        {
            _filter = filter;
            _dictionary = Dictionary.LoadFromFile(
                                        Path.Combine(
                                            ApplicationFiles.GetDataFolder(), 
                                            "dictionary.dic"));
            _dictionary.OptimizeDictionary();
            FilterDevices();
        }

        /// <summary>
        /// Reads the file list from the data folder and opens every trip whose description passes
        /// both CheckFilter and InSelectedRecords. The loaded trips become _recorders, in list
        /// order.
        /// </summary>
        private void FilterDevices()
        {
            string path = Path.Combine(ApplicationFiles.GetDataFolder(),
                                "list.lst");
            PELVAVIOFiles.PELVAVIOFileList list = PELVAVIOFiles.PELVAVIOFileList.LoadFilesDescription(path);
            ArrayList recorders = new ArrayList();
            CommonActions actions = new CommonActions();

            string tmpPath;
            foreach (PELVAVIOFiles.PELVAVIOFileDescription descr in list.fileListArr)
            {
                if (_filter.CheckFilter(descr)
                    && _filter.InSelectedRecords(descr))
                {
                    try
                    {
                        // Only the file name of the description is kept, so the trip is always
                        // opened from the data folder, whatever directory the list entry names.
                        tmpPath = Path.Combine(
                                    ApplicationFiles.GetDataFolder(),
                                    Path.GetFileName(descr.fileName));
                        recorders.Add(actions.OpenDataFromFile(tmpPath));
                    }
                    catch (Exception ex)
                    {
                        // A trip that fails to open is logged and left out, so _recorders can hold
                        // fewer trips than passed the filter. The report is still produced.
                        _logger.Error(String.Empty, ex);
                    }
                }
            }

            this._recorders = recorders.ToArray(typeof(TripInfo)) as TripInfo[];
        }

        /// <summary>
        /// A borderless blank cell spanning colspan columns, used to keep the table grid aligned.
        /// </summary>
        private void AddEmptyCell(Table table, int colspan)
        {
            Cell cell = new Cell(String.Empty);
            cell.Border = 0;
            cell.Colspan = colspan;

            table.AddCell(cell);
        }

        /// <summary>
        /// Adds two borderless cells, a bold label and a plain value. Each pair therefore takes two
        /// table columns.
        /// </summary>
        private void AddPair(Table table, String name, String value)
        {

            Phrase nameFormat = new Phrase(name, 
                new Font(Font.HELVETICA, 8, Font.BOLD)); 
            Cell cell = new Cell(nameFormat);
            cell.Border = 0;
            cell.VerticalAlignment = Element.ALIGN_TOP;

            table.AddCell(cell);

            Phrase valueFormat = new Phrase(value, 
                new Font(Font.HELVETICA, 8));
            cell = new Cell(valueFormat);
            cell.Border = 0;
            cell.VerticalAlignment = Element.ALIGN_TOP;

            table.AddCell(cell);
        }

        private void AddGroupTitle(Table table, String title, int colspan)
        {
            Phrase format = new Phrase(title, 
                new Font(Font.HELVETICA, 8, Font.BOLD | Font.ITALIC | Font.UNDERLINE)); 
            Cell cell = new Cell(format);
            cell.Colspan = colspan;
            cell.Border = 0;
            cell.VerticalAlignment = Element.ALIGN_TOP;

            table.AddCell(cell);
        }

        /// <summary>
        /// Fills the grid state from the filter and returns the header table's column count. It
        /// starts at 6 (three groups of label and value) and drops by 2 for each empty group. For
        /// example, if only Serial number is set, the middle and right groups are empty and the
        /// result is 2.
        /// </summary>
        private int GetHeaderColumnsCount()
        {
            int columnNumber = 6;

            _filterDraw[0, 0] = _filter.SerialNumber.Length == 0;
            _filterElements[0, 0] = new DictionaryEntry(Language.SERIAL_N_, _filter.SerialNumber);
            _filterDraw[1, 0] = _filter.DeviceType.Length == 0;
            _filterElements[1, 0] = new DictionaryEntry("Device Type:", _filter.DeviceType);
            _filterDraw[2, 0] = _filter.PORefference.Length == 0;
            _filterElements[2, 0] = new DictionaryEntry(Language.REFERENCE_, _filter.PORefference);
            // The temperature unit is always printed; its cell is cleared again because FillPair
            // marks it drawn, and a second Create would leave it out.
            _filterDraw[3, 0] = false;
            _filterElements[3, 0] = new DictionaryEntry("Temps.:", Temperature.state ==
                TemperatureState.Fahrenheit ? "F" : "C");

            // Starts true and is cleared by any criterion in the middle group that has a value.
            // The group is therefore dropped only when all five are empty.
            bool flagColumn2Empty = true;
            _filterDraw[0, 1] = _filter.ShippingLocation.Length == 0;
            flagColumn2Empty &= _filterDraw[0, 1];
            _filterElements[0, 1] = new DictionaryEntry("Shipping Location:", _filter.ShippingLocation);
            _filterDraw[1, 1] = _filter.Shipper.Length == 0;
            flagColumn2Empty &= _filterDraw[1, 1];
            _filterElements[1, 1] = new DictionaryEntry("Shipper:", _filter.Shipper);
            _filterDraw[2, 1] = _filter.DestinationDC.Length == 0;
            flagColumn2Empty &= _filterDraw[2, 1];
            _filterElements[2, 1] = new DictionaryEntry("Destination DC:", _filter.DestinationDC);
            _filterDraw[3, 1] = _filter.Customer.Length == 0;
            flagColumn2Empty &= _filterDraw[3, 1];
            _filterElements[3, 1] = new DictionaryEntry("Customer:", _filter.Customer);
            _filterDraw[4, 1] = _filter.Carrier.Length == 0;
            flagColumn2Empty &= _filterDraw[4, 1];
            _filterElements[4, 1] = new DictionaryEntry("Carrier:", _filter.Carrier);

            if (flagColumn2Empty)
            {
                _headerWidths.RemoveAt(2);
                _headerWidths.RemoveAt(3);
                columnNumber -= 2;
                _column2Exist = false;
            }

            bool flagColumn3Empty = true;
            _filterDraw[0, 2] = _filter.Commodity.Length == 0;
            flagColumn3Empty &= _filterDraw[0, 2];
            _filterElements[0, 2] = new DictionaryEntry("Commodities:", _filter.Commodity);
            // Date ranges count as set when they are not empty, and the batch counts as set when
            // it is not default(DateTime).
            _filterDraw[1, 2] = _filter.DownloadedDate.IsEmpty();
            flagColumn3Empty &= _filterDraw[1, 2];
            _filterElements[1, 2] = new DictionaryEntry("Downloaded:",
                _filter.DownloadedDate.ToString(DateFormatter.DateFormatString));
            _filterDraw[2, 2] = _filter.TripStarted.IsEmpty();
            flagColumn3Empty &= _filterDraw[2, 2];
            _filterElements[2, 2] = new DictionaryEntry("Trip Started:",
                _filter.TripStarted.ToString(DateFormatter.DateFormatString));
            _filterDraw[3, 2] = _filter.ExpressBatch == default(DateTime);
            flagColumn3Empty &= _filterDraw[3, 2];
            _filterElements[3, 2] = new DictionaryEntry("Batch:", DateFormatter.Format(_filter.ExpressBatch));
            // When the right group is empty, two entries are removed at the same index, because
            // the second entry moves into the place of the first.
            if (flagColumn3Empty)
            {
                _headerWidths.RemoveAt(columnNumber - 2);
                _headerWidths.RemoveAt(columnNumber - 2);
                columnNumber -= 2;
                _column3Exist = false;
            }

            return columnNumber;
        }

        /// <summary>
        /// Draws the next criterion in a column that is still undrawn, starting at the given row.
        /// Values therefore move up past empty slots. For example, with Serial number empty and
        /// Device Type set, the call for row 0 skips row 0 and draws Device Type from row 1,
        /// marking it drawn. The call for row 1 then moves on to row 2.
        /// </summary>
        private void FillPair(int row, int column, Table table)
        {
            int i = row;
            while (_filterDraw[i, column])
            {
                ++i;

                // The column has nothing left at this row or below. A blank two-column placeholder
                // is added only if some cell in a later row, in any group, is still undrawn. That
                // keeps the later rows aligned; otherwise no cell is added.
                if (i == 5)
                {
                    bool isColumnEmpty = true;
                    for (int rowIndex = row + 1; rowIndex < 5 && isColumnEmpty != false; ++rowIndex)
                    {
                        for (int columnIndex = 0; columnIndex < 3  && isColumnEmpty != false; ++columnIndex)
                        {
                            isColumnEmpty &= _filterDraw[rowIndex, columnIndex];
                        }
                    }

                    if (!isColumnEmpty)
                    {
                        AddEmptyCell(table, 2);
                    }
                    return;
                }
            }

            // Marked drawn so that the calls for later rows in this column skip it.
            _filterDraw[i, column] = true;

            if (_filterElements[i, column].Key == null)
            {
                AddEmptyCell(table, 2);
                return;
            }

            AddPair(table, _filterElements[i, column].Key as String, _filterElements[i, column].Value as String);
        }

        /// <summary>
        /// Writes the criteria grid, followed by a Report Date pair. The width list is reset first
        /// because GetHeaderColumnsCount removes entries from it.
        /// </summary>
        private void FillHeader(Document document)
        {
            _headerWidths.Clear();
            _headerWidths.AddRange(new float[] { 0.16F, 
                                                 0.167F, 0.167F, 0.167F, 0.167F, 
                                                 0.167F });

            int columnCount = GetHeaderColumnsCount();
            // Percent width: 100 with all three groups, 67 with one group dropped and 34 with both
            // dropped.
            float width = 100;
            if (!_column2Exist) width -= 33;
            if (!_column3Exist) width -= 33;

            Table headerTable = new Table(columnCount);
            headerTable.Border = 0;
            headerTable.Width = width;
            headerTable.Alignment = Element.ALIGN_LEFT;

            AddGroupTitle(headerTable, "Criteria selected for report:", columnCount);

            // FillPair is called only for groups that still exist, so each row adds exactly one
            // pair or placeholder per group shown.
            for (int row = 0; row < 5; row++)
                for (int col = 0; col < 3; col++)
                    if (col != 1 || _column2Exist)
                        if (col != 2 || _column3Exist)
                        FillPair(row, col, headerTable);

            
            AddPair(headerTable, "Report Date:", 
                    DateFormatter.Format( DateTime.Now));

            

            document.Add(headerTable);
        }

        /// <summary>
        /// Shows whole days only when there is at least one, followed by hours. Minutes are
        /// dropped, so 1 day 5 hours 40 minutes becomes "1days 5hrs".
        /// </summary>
        private string FormatDurationString(TimeSpan duration)
        {
            StringBuilder formatedString = new StringBuilder();

            if (duration.Days > 0)
            {
                formatedString.Append(String.Format("{0}days ", duration.Days));
            }

            formatedString.Append(String.Format("{0}hrs", duration.Hours));

            return formatedString.ToString();
        }

        /// <summary>
        /// Averages the duration of every trip that has a start date. A trip with no end date runs
        /// until now.
        /// </summary>
        private TimeSpan GetAvgTransitTime()
        {
            TimeSpan summary = new TimeSpan();
            int tripsWithDate = 0;

            foreach (TripInfo tripInfo in _recorders)
            {
                if (tripInfo.isStartDateAvailable){
                    summary += (tripInfo.isEndDateAvailable ? tripInfo.dateRange.endDate : DateTime.Now) 
                            - tripInfo.dateRange.startDate;

                    tripsWithDate++;
                }
            }

            // With no dated trips, TotalMinutes is 0 and 0/0 gives NaN. TimeSpan.FromMinutes then
            // throws, and FillSummary catches this to print N/A.
            return TimeSpan.FromMinutes(summary.TotalMinutes / tripsWithDate);
        }

        /// <summary>
        /// Mean of the per-trip averages, not of all samples: each trip counts the same however
        /// many samples it holds. FillSummary calls this only when _recorders is not empty.
        /// </summary>
        private float GetAvgTemperature()
        {
            float ret = 0;

            foreach (TripInfo tripInfo in _recorders)
            {
                ret += StdDeviation.AverageTemperature(tripInfo);
            }
            return ret / _recorders.Length;
        }

        private float GetHighestTemperature()
        {
            // isFirst makes the first trip's value the seed, so negative maximums come out
            // correctly. With no trips the result stays 0.
            bool isFirst = true;
            float ret = 0;
            float temp;

            foreach (TripInfo tripInfo in _recorders)
            {
                temp = StdDeviation.HighTemperature(tripInfo);
                if (isFirst || ret < temp)
                {
                    ret = temp;
                    isFirst = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Mirrors GetHighestTemperature, keeping the smallest of the per-trip lows.
        /// </summary>
        private float GetLowestTemperature()
        {
            bool isFirst = true;
            float ret = 0;
            float temp;

            foreach (TripInfo tripInfo in _recorders)
            {
                temp = StdDeviation.LowTemperature(tripInfo);
                if (isFirst || ret > temp)
                {
                    ret = temp;
                    isFirst = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// default(DateTime) is the "not yet set" marker. It is also what a trip start date holds
        /// when no start is recorded, so such trips are skipped.
        /// </summary>
        private DateTime GetMinimalStartDate()
        {
            DateTime ret = new DateTime();

            foreach (TripInfo tripInfo in _recorders)
            {
                if (tripInfo.isStartDateAvailable && (ret == default(DateTime) || ret > tripInfo.dateRange.startDate))
                {
                    ret = tripInfo.dateRange.startDate;
                }
            }
            return ret;
        }

        /// <summary>
        /// Latest start date over all trips, seeded with default(DateTime). Unlike
        /// GetMinimalStartDate, it does not test isStartDateAvailable.
        /// </summary>
        private DateTime GetMaximumStartDate()
        {
            DateTime ret = new DateTime();

            foreach (TripInfo tripInfo in _recorders)
            {
                if (ret == default(DateTime) || ret < tripInfo.dateRange.startDate)
                {
                    ret = tripInfo.dateRange.startDate;
                }
            }

            return ret;
        }

        /// <summary>
        /// Eight columns hold four label/value pairs per row. The first row holds Trips, Avg.
        /// Transit Time, Highest Temperature and Min/Max Start Dates. The second row is padded with
        /// blank cells at both ends, so Avg. and Lowest Temperature sit under the transit time and
        /// the highest temperature.
        /// </summary>
        private void FillSummary(Document document)
        {
            if (_recorders.Length == 0)
            {
                return;
            }

            Table table = new Table(8);
            table.Width = 100;
            table.Alignment = Element.ALIGN_LEFT;
            table.BorderWidth = 0.5f;
            table.BorderColor = BaseColor.Blue;
            table.Cellpadding = 1;
            table.Widths = new float[] { 0.11f, 0.11f, 
                                         0.125f, 0.125f, 0.125f, 0.125f, 
                                         0.125f, 0.140f};

            AddGroupTitle(table, "Summary of selected data:", 8);

            AddPair(table, "Trips:",
                    _recorders.Length.ToString());

            // A failed average, such as when no trip has a start date, prints N/A instead of
            // stopping the report.
            try
            {
                AddPair(table, "Avg. Transit Time:",
                    FormatDurationString(GetAvgTransitTime()));
            }
            catch(Exception)
            {
                AddPair(table, "Avg. Transit Time:",
                    Language.NA);
            }

            AddPair(table, "Highest Temperature:",
                DecimalFormatter.Format((decimal)GetHighestTemperature()));

            AddPair(table, "Min/Max Start Dates:",
                new DateTimeRange(GetMinimalStartDate(),
                                  GetMaximumStartDate()).ToString(
                                      DateFormatter.DateFormatString));
            // The blank two-column cell starts the second row, pushing the next pair under Avg.
            // Transit Time.
            AddEmptyCell(table, 2);

            AddPair(table, "Avg. Temperature:",
                DecimalFormatter.Format((decimal)GetAvgTemperature()));

            AddPair(table, "Lowest Temperature:",
                DecimalFormatter.Format((decimal)GetLowestTemperature()));

            // The closing blank fills the last two columns of the second row.
            AddEmptyCell(table, 2);

            document.Add(table);
        }

        /// <summary>
        /// Starts from all sixteen columns: serial number, seven optional columns and eight fixed
        /// ones. Each filter field that is set drops its column and width. The index used is count
        /// minus a fixed offset, and each earlier removal also lowers the count, so the index
        /// always lands on that column's current position. For example, with Shipping Location set,
        /// index 1 is removed and the count falls to 15. Shipper is then at 15-14 = 1, its new
        /// position.
        /// </summary>
        private int GetColumnsCount()
        {
            int columnsCount = 16;

            if (_filter.ShippingLocation.Length > 0)
            {
                _dataWidths.RemoveAt(columnsCount - 15);
                --columnsCount;
            }

            if (_filter.Shipper.Length > 0)
            {
                _dataWidths.RemoveAt(columnsCount - 14);
                --columnsCount;
            }

            if (_filter.DestinationDC.Length > 0)
            {
                _dataWidths.RemoveAt(columnsCount - 13);
                --columnsCount;
            }

            if (_filter.Customer.Length > 0)
            {
                _dataWidths.RemoveAt(columnsCount - 12);
                --columnsCount;
            }

            if (_filter.Commodity.Length > 0)
            {
                _dataWidths.RemoveAt(columnsCount - 11);
                --columnsCount;
            }

            if (_filter.Carrier.Length > 0)
            {
                _dataWidths.RemoveAt(columnsCount - 10);
                --columnsCount;
            }

            if (_filter.PORefference.Length > 0)
            {
                _dataWidths.RemoveAt(columnsCount - 9);
                --columnsCount;
            }

            return columnsCount;
        }

        private void FillHeaderCell(Table table, String text)
        {
            FillHeaderCell(table, text, 8);
        }

        /// <summary>
        /// Header cells are marked as table headers. iTextSharp can then repeat them when the table
        /// continues on a new page.
        /// </summary>
        private void FillHeaderCell(Table table, String text, float fontSize)
        {
            Phrase format = new Phrase(text, 
                new Font(Font.HELVETICA, fontSize, Font.BOLD)); 
            Cell cell = new Cell(format);
            cell.Header = true;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.BackgroundColor = BaseColor.LightGray;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.AddCell(cell);
        }

        private void FillCell(Table table, String text)
        {
            FillCell(table, text, 8);
        }

        private void FillCell(Table table, String text, float fontSize)
        {
            Phrase format = new Phrase(text,
                new Font(Font.HELVETICA, fontSize, Font.NORMAL));
            Cell cell = new Cell(format);
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.AddCell(cell);
        }

        private CompanyItem GetCompany(SmallItem company)
        {
            return _dictionary.FindCompanyById(company);
        }

        private LocationItem GetLocation(SmallItem location, CompanyItem company)
        {
            return company.FindLocationById(location);
        }

        /// <summary>
        /// Joins the names of the commodities the dictionary resolves, separated by commas, and
        /// skips ids it cannot find. A trip with no commodities gives "N/A", but one whose ids all
        /// fail to resolve gives an empty string.
        /// </summary>
        private String GetCommodities(TripInfo recorder)
        {
            StringBuilder builder = new StringBuilder();

            if (recorder.Commodities.Length > 0)
            {
                bool isFirst = true;
                foreach (SmallCommodityItem smallCommodity in recorder.Commodities)
                {
                    CommodityItem commodity = _dictionary.FindCommodityById(smallCommodity);
                    if (commodity != null)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            builder.Append(", ");
                        }
                        builder.Append(commodity.CommodityName);
                    }
                }
            }
            else
            {
                builder.Append("N/A");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Writes one data row. Its cell order and its skip conditions must match the header cells
        /// in FillData, or values would land under the wrong headings.
        /// </summary>
        private void FillRow(TripInfo recorder, Table table)
        {
            // The user-selected range, when present, takes the place of the recorded range for
            // both the Range cell and the out-of-range count.
            TemperaturesRange tempRangeAlarm = (recorder.userSelectedRange != null) ? 
                                recorder.userSelectedRange : 
                                recorder.temperatureRange;

            FillCell(table, recorder.serialNumber);
            
            // The shipping location is looked up inside the shipper company, and the destination
            // DC inside the customer company. When the company cannot be found, the location shows
            // N/A too.
            CompanyItem company = GetCompany(recorder.Shipper);
            LocationItem location = company != null ? 
                        GetLocation(recorder.ShippingLocation, company) : null;
            if (_filter.ShippingLocation.Length == 0) 
                FillCell(table, (location != null) ? location.LocationName : Language.NA);
            if (_filter.Shipper.Length == 0) 
                FillCell(table, (company != null) ? company.CompanyName : Language.NA);

            company = GetCompany(recorder.Customer);
            location = (company != null) ?
                        GetLocation(recorder.DestinationDC, company) : null;
            if (_filter.DestinationDC.Length == 0) 
                FillCell(table, (location != null) ? location.LocationName : Language.NA);
            if (_filter.Customer.Length == 0) 
                FillCell(table, (company != null) ? company.CompanyName : Language.NA);

            if (_filter.Commodity.Length == 0)
                FillCell(table, GetCommodities(recorder));

            company = GetCompany(recorder.Carrier);
            if (_filter.Carrier.Length == 0) 
                FillCell(table, (company != null) ? company.CompanyName : Language.NA);

            if (_filter.PORefference.Length == 0) 
                FillCell(table, recorder.referenceNumber);

            FillCell(table, (recorder.isStartDateAvailable) ? 
                        DateFormatter.Format(recorder.dateRange.startDate) :
                        Language.NA);

            // Same rule as GetAvgTransitTime: an open trip is measured up to the current time.
            FillCell(table, (recorder.isStartDateAvailable) ?
                            FormatDurationString((recorder.isEndDateAvailable ? recorder.dateRange.endDate :
                                                DateTime.Now) - recorder.dateRange.startDate) :
                            Language.NA);

            FillCell(table, tempRangeAlarm.GetAsString(false));
            // Percentage of samples outside the range, rounded to a whole number. For example, 4
            // above plus 2 below out of 200 samples is 3 percent and prints "3".
            FillCell(table, ((((float)(StdDeviation.NumberOfSamplesAboveRange(recorder, tempRangeAlarm) +
                                    StdDeviation.NumberOfSamplesBelowRange(recorder, tempRangeAlarm)))
                            / (float)recorder.countOfSamples) * 100.0f).ToString("0"));

            FillCell(table, DecimalFormatter.Format((decimal)StdDeviation.AverageTemperature(recorder)));
            FillCell(table, DecimalFormatter.Format((decimal)StdDeviation.HighTemperature(recorder)));
            FillCell(table, DecimalFormatter.Format((decimal)StdDeviation.LowTemperature(recorder)));
            FillCell(table, recorder.comment);
        }

        /// <summary>
        /// Builds the trip table. The sixteen widths are restored first because GetColumnsCount
        /// removes entries, so the widths array always has one entry per remaining column.
        /// </summary>
        private void FillData(Document document)
        {
            _dataWidths.Clear();
            _dataWidths.AddRange(new float[] { 0.05f, 
                                              0.067f,
                                              0.067f,
                                              0.067f,
                                              0.067f,
                                              0.084f,
                                              0.067f,
                                              0.067f,
                                              0.067f,
                                              0.067f,
                                              0.077f,
                                              0.087f,
                                              0.047f,
                                              0.057f,
                                              0.057f,
                                              0.070f});

            // Width 105 is a percentage, so the table extends slightly past the usable page width.
            Table table = new Table(GetColumnsCount());
            table.Width = 105;
            table.Cellpadding = 2;

            float[] widths = _dataWidths.ToArray(typeof(float)) as float[];
            table.Widths = widths;

            // The header label has its trailing colon removed for column use.
            FillHeaderCell(table, Language.SERIAL_N_.TrimEnd(':'));

            if (_filter.ShippingLocation.Length == 0)
                FillHeaderCell(table, "Shipping\nLoc.");

            if (_filter.Shipper.Length == 0)
                FillHeaderCell(table, "Shipper");

            if (_filter.DestinationDC.Length == 0)
                FillHeaderCell(table, "Dest. DC");

            if (_filter.Customer.Length == 0)
                FillHeaderCell(table, "Customer");

            if (_filter.Commodity.Length == 0)
                FillHeaderCell(table, "Commodities");

            if (_filter.Carrier.Length == 0)
                FillHeaderCell(table, "Carrier");

            if (_filter.PORefference.Length == 0)
                FillHeaderCell(table, Language.REFERENCE_NUMBER);

            FillHeaderCell(table, "Date Started");
            FillHeaderCell(table, "Transit Time");
            FillHeaderCell(table, "Range");
            FillHeaderCell(table, "% of Samples\nOut of Range", 6.5f);
            FillHeaderCell(table, "Avg.\nTemp.");
            FillHeaderCell(table, "Highest\nTemp.");
            FillHeaderCell(table, "Lowest\nTemp.");
            FillHeaderCell(table, "Comments");

            // One row per trip, in the order FilterDevices loaded them.
            foreach (TripInfo recorder in _recorders)
            {
                FillRow(recorder, table);
            }

            document.Add(table);
        }

        /// <summary>
        /// Creates a unique temporary path once and keeps it, so later calls and Create() all refer
        /// to the same file.
        /// </summary>
        public String GetReportFileName()
        {
            if (_filename != null)
            {
                return _filename;
            }

            _filename = Path.Combine(Environment.GetEnvironmentVariable("TEMP"),
                                     String.Format("{0}.pdf", Guid.NewGuid()));
            return _filename;
        }

        /// <summary>
        /// Writes the report to the path from GetReportFileName.
        /// </summary>
        public void Create()
        {
            Create(GetReportFileName());
        }

        /// <summary>
        /// The missing directory is created first, because the FileStream cannot create folders.
        /// The page size is set before Open, since it applies to the pages that follow. The writer
        /// leaves the stream open, so it is closed after document.Close.
        /// </summary>
        public void Create(String filename)
        {
            Document document = new Document();

            if (!Directory.Exists(Path.GetDirectoryName(filename)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
            }

            FileStream stream = new FileStream(filename, FileMode.Create);
            PdfWriter.GetInstance(document, stream);

            document.SetPageSize(BaseReport.GetPageSize().Rotate());
            document.Open();

            // The finally block closes the document and stream even if filling a table throws.
            try
            {
                FillHeader(document);

                // The empty paragraphs add spacing between the three tables. With no trips, only
                // the criteria grid is written.
                if (_recorders.Length > 0)
                {
                    document.Add(new Paragraph());
                    FillSummary(document);
                    document.Add(new Paragraph());
                    FillData(document);
                }
            }
            finally
            {
                BaseReport.Close(document, stream);
            }
        }
    }
}
