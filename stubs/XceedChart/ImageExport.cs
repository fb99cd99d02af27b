// Stand-in for the unavailable Xceed chart component (Xceed.Chart.Core): the image export of a
// ChartControl, with only the call the summary report makes.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Xceed.Chart.Core
{
	public class ImageExport
	{
		private readonly ChartControl _chart;

		internal ImageExport(ChartControl chart)
		{
			_chart = chart;
		}

		/// <summary>
		/// Renders the chart at the given size into the file. Quality applies to JPEG. The last
		/// argument is passed as false by the only caller and its meaning is not shown; it is ignored.
		/// The file is written through a managed stream, so that Mono maps backslash paths.
		/// </summary>
		public void SaveToImageFile(string fileName, Size size, PixelFormat pixelFormat, ImageFormat format, int quality, bool flag)
		{
			using (Bitmap image = new Bitmap(size.Width, size.Height, pixelFormat))
			using (FileStream stream = new FileStream(fileName, FileMode.Create))
			{
				using (Graphics graphics = Graphics.FromImage(image))
					_chart.Render(graphics, size);
				ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == format.Guid);
				if (format.Guid == ImageFormat.Jpeg.Guid && codec != null)
				{
					using (EncoderParameters parameters = new EncoderParameters(1))
					{
						parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
						image.Save(stream, codec, parameters);
					}
				}
				else
					image.Save(stream, format);
			}
		}
	}
}
