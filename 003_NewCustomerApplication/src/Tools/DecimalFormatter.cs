/*
 * Converts between decimal values and text. Parse always reads a dot as the decimal separator,
 * whatever the machine's culture is, and Format writes values with one decimal place or with a
 * given format string.
 */
using System.Web;

namespace NewCustomerApplication.Tools
{
	public class DecimalFormatter
	{
        public static decimal Parse(string stringValue) {
            System.Globalization.NumberFormatInfo format = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            format.NumberDecimalSeparator = ".";

            return decimal.Parse(stringValue, format);
        }

        public static string Format(decimal decimalValue) {
            // Writes at least one integer digit and one decimal place, so 3.14 gives 3.1. The
            // separator comes from the current culture.
            return decimalValue.ToString("#0.0");
        }

        public static string Format(decimal decimalValue, string format) {
            // A new NumberFormatInfo has culture-independent defaults, so the output uses a dot
            // whatever the machine's culture is.
            return decimalValue.ToString(format, new System.Globalization.NumberFormatInfo());
        }
	}
}
