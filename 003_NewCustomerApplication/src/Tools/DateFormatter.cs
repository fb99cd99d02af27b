/*
 * Formats DateTime values as date text, time text, or both joined by a space, using patterns
 * picked from the application's Settings date and hour preferences. The pattern properties re-read
 * Settings on every access, so a changed preference applies to the next call. Each ToString call
 * gets a new DateTimeFormatInfo, so AM/PM designators and the "/" separator come from invariant
 * data rather than the current thread culture.
 */
using System;
using NewCustomerApplication.Tools.Settings;
using System.Globalization;
using NewCustomerApplication.Tools.DateTimeFormats;

namespace NewCustomerApplication.Tools
{
    public class DateFormatter
    {
        public static string DateFormatString
        {
            get
            {
                // Any state other than DayFirst falls back to the month-first pattern with slash
                // separators.
                if (dateTimeState == NewCustomerApplication.Tools.DateTimeFormats.DateTimeState.DayFirst)
                    return "dd.MM.yyyy";
                else return "MM/dd/yyyy";
            }
        }



        public static string HoursFormatString
        {
            get
            {
                // With AM_PM, 14:07 becomes "02:07 PM"; any other state gives the 24-hour "14:07".
                if (timeState == NewCustomerApplication.Tools.DateTimeFormats.HourState.AM_PM)
                    return "hh:mm tt";
                else return "HH:mm";
            }
        }

        public static DateTimeState dateTimeState
        {
            get
            {
                return NewCustomerApplication.Tools.Settings.Settings.DateTimeFormat;
            }
        }
        public static HourState timeState
        {
            get
            {
                return NewCustomerApplication.Tools.Settings.Settings.TimeFormat;
            }
        }

        public static string HoursFormat(DateTime dateTimeValue)
        {
            return dateTimeValue.ToString(HoursFormatString, new DateTimeFormatInfo());
        }
        public static string ShortFormat(DateTime dateTimeValue)
        {
            return dateTimeValue.ToString(DateFormatString, new DateTimeFormatInfo());
        }
        public static string Format(DateTime dateTimeValue)
        {
            // Joins the Settings-driven date and time parts, e.g. patterns "dd.MM.yyyy" and
            // "HH:mm" give "05.03.yyyy-style date, space, 14:07".
            string result;
            result = "";
            result += ShortFormat(dateTimeValue);
            result += " ";
            result += HoursFormat(dateTimeValue);
            return result;
        }
        public static string Format(DateTime dateTimeValue, string date_format, string time_format)
        {
            // Caller-supplied patterns bypass Settings entirely; a single-letter pattern is read
            // as a standard format specifier, not a custom one.
            string result;
            result = "";
            result += ShortFormat(dateTimeValue, date_format);
            result += " ";
            result += HoursFormat(dateTimeValue, time_format);
            return result;
        }
        public static string ShortFormat(DateTime dateTimeValue, string format)
        {
            return dateTimeValue.ToString(format, new DateTimeFormatInfo());
        }
        public static string HoursFormat(DateTime dateTimeValue, string format)
        {
            return dateTimeValue.ToString(format, new DateTimeFormatInfo());
        }
    }
}
