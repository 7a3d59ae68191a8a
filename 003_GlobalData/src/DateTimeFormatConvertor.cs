/*
 * Formats a DateTime as two-digit day, three-letter English month, year and 24-hour time. On any
 * exception it logs the message and returns the default ToString text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GlobalData
{
    public class DateTimeFormatConvertor
    {
        public static string ConvertDateTimeToString(DateTime Time)
        {
            try
            {
                CultureInfo culture = CultureInfo.GetCultureInfo("en-US");

                string d = Time.ToString("dd");
                string m = culture.DateTimeFormat.GetMonthName(Time.Month);

                // English month names are cut to three letters, so September becomes Sep, while
                // May stays May.
                if (m != null && m.Length > 3)
                    m = m.Remove(3);

                string y = Time.ToString("yyyy");
                // HH uses the 24-hour clock, so 2 PM prints as 14.
                string h = Time.ToString("HH");
                string mm = Time.ToString("mm");
                string s = Time.ToString("ss");

                return d + " " + m + "," + y + " " + h + ":" + mm + ":" + s;
            }
            catch (Exception ex)
            {
                LoggerIF.CErrorLog.writeError(String.Format("[DateTimeFormatConvertor -ConvertDateTimeToString] {0}", ex.Message));
                return Time.ToString();
            }
        }
    }
}
