/*
 * Builds an iTextSharp table from the samples that ZoomedTripInfo selects for the stored trip,
 * zoom and mode, and adds it to the caller's document. The constructors only store their
 * arguments, and AddData does all the work on each call. It adds the header cells, then
 * EndHeaders, then one row per sample. Each row's point number comes from ZoomedTripInfo by row
 * index and, with showRI, its RIC value is computed over the same sample list.
 */
using System.Collections;
using iTextSharp.text;
using CustomerClasses.Domain;
using NewCustomerApplication.Tools;
using NewCustomerApplication.Tools.Language;
using NewCustomerApplication.Tools.ZoomedTripInfo;
using NewCustomerApplication.RIC;

namespace NewCustomerApplication.PDFs
{
	/// <summary>
	/// A table of the samples the mode selects (by default the zoomed range of the chart): point
	/// number, date, time, temperature and, with showRI, the RIC value. The heading row repeats on
	/// every page.
	/// </summary>
	public class TabularReport
	{
		private TripInfo _tripInfo;
		private CurZoom _zoom;
		private bool _showRI;
		private TabularMode _mode;

		public TabularReport(TripInfo tripInfo, CurZoom zoom, bool showRI, TabularMode mode)
		{
			_tripInfo = tripInfo;
			_zoom = zoom;
			_showRI = showRI;
			_mode = mode;
		}

		public TabularReport(TripInfo tripInfo, CurZoom zoom, bool showRI)
			: this(tripInfo, zoom, showRI, TabularMode.ZoomedIN)
		{
		}

		public Document AddData(Document document)
		{
			ZoomedTripInfo zoomedTripInfo = new ZoomedTripInfo(_tripInfo, _zoom, _mode);
			ArrayList samples = zoomedTripInfo.GetZoomedSamples();

			// The column count must equal the cells each row fills: 5 with the RIC column, else 4,
			// so the header and row code below must change together.
			Table table = new Table(_showRI ? 5 : 4);
			table.Width = 80;
			table.Cellpadding = 1;
			FillHeaderCell(table, "Point");
			FillHeaderCell(table, Language.DATE);
			FillHeaderCell(table, "Time");
			FillHeaderCell(table, Language.TEMPERATURE);
			if (_showRI)
				FillHeaderCell(table, "RIC");
			// Must come after the last header cell, so that the cells added later form the body
			// rows.
			table.EndHeaders();

			// The Ric is built only when its column is shown; otherwise ric stays null and the
			// loop never reaches it.
			Ric ric = _showRI ? Ric.GetRic(_tripInfo) : null;
			for (int i = 0; i < samples.Count; i++)
			{
				SampleWithDate sample = samples[i] as SampleWithDate;
				// The number shown is whatever ZoomedTripInfo maps row i to, not i itself.
				FillCell(table, zoomedTripInfo.GetPointNumber(i).ToString());
				FillCell(table, DateFormatter.ShortFormat(sample.date));
				FillCell(table, DateFormatter.HoursFormat(sample.date));
				FillCell(table, sample.temperature.GetAsString(true));
				if (_showRI)
					FillCell(table, ric.GetRicValue(i, samples));
			}

			document.Add(table);
			return document;
		}

		private void FillHeaderCell(Table table, string text)
		{
			Cell cell = new Cell(new Phrase(text, new Font(Font.HELVETICA, 8, Font.BOLD)));
			cell.Header = true;
			cell.HorizontalAlignment = Element.ALIGN_CENTER;
			cell.BackgroundColor = BaseColor.LightGray;
			table.AddCell(cell);
		}

		private void FillCell(Table table, string text)
		{
			Cell cell = new Cell(new Phrase(text, new Font(Font.HELVETICA, 8, Font.NORMAL)));
			cell.HorizontalAlignment = Element.ALIGN_CENTER;
			table.AddCell(cell);
		}
	}
}
