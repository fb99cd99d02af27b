/*
 * Format with no pattern gives one decimal place in the current culture, so 3.14 becomes "3.1".
 * The pattern overload uses a new NumberFormatInfo, which is culture-invariant.
 */
using System.Globalization;

namespace CustomerClasses.Domain.Tools.Formatters
{
    public class DecimalFormatter
    {
        public static decimal Parse(string stringValue)
        {
            return decimal.Parse(stringValue);
        }

        public static string Format(decimal decimalValue)
        {
            return decimalValue.ToString("#0.0");
        }

        public static string Format(decimal decimalValue, string format)
        {
            return decimalValue.ToString(format, new NumberFormatInfo());
        }
    }
}
