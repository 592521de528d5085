using System;
using System.Globalization;

namespace Module.Classes.Utils
{
    /// <summary>
    /// Dates travel between the module and the practice systems as text in the system format
    /// (month first, SYSTEM_DATE_FORMAT); the user sees them in the short date format of the
    /// current culture.
    /// </summary>
    public class DateHelper
    {
        public const String SYSTEM_DATE_FORMAT = "MM/dd/yyyy";

        /// <summary>
        /// Dates before this are Noah's "not set" (DateTime.MinValue and the like).
        /// </summary>
        private static readonly DateTime MIN_VALID_DATE = new DateTime(1850, 1, 1);

        public static String convertToUserDateFormat(DateTime pDate)
        {
            return pDate.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
        }

        /// <summary>
        /// A system format date as the user sees it; text that is no such date is returned as is.
        /// </summary>
        public static String convertToUserDateFormat(String pSystemDate)
        {
            return convertToUserDateFormat(pSystemDate, SYSTEM_DATE_FORMAT);
        }

        /// <summary>
        /// A date written in pDateFormat as the user sees it; text that is no such date is
        /// returned as is.
        /// </summary>
        public static String convertToUserDateFormat(String pDate, String pDateFormat)
        {
            DateTime date;
            if (DateTime.TryParseExact(pDate, pDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return convertToUserDateFormat(date);
            }
            return pDate;
        }

        public static String convertToFullUserDateFormat(DateTime pDate)
        {
            return convertToUserDateFormat(pDate) + " " + pDate.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
        }

        public static String convertToSystemDateFormat(DateTime pDate)
        {
            return pDate.ToString(SYSTEM_DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date the user typed or the system showed (current culture) in the system format;
        /// empty text stays empty.
        /// </summary>
        public static String convertToSystemDateFormat(String pUserDate)
        {
            if (String.IsNullOrEmpty(pUserDate))
            {
                return String.Empty;
            }
            return convertToSystemDateFormat(getUserDate(pUserDate));
        }

        public static Boolean isValidDate(DateTime pDate)
        {
            return pDate >= MIN_VALID_DATE;
        }

        public static Boolean isValidDate(String pSystemDate)
        {
            DateTime date;
            return DateTime.TryParseExact(pSystemDate, SYSTEM_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                && isValidDate(date);
        }

        public static DateTime getSystemDate(String pSystemDate)
        {
            return DateTime.ParseExact(pSystemDate, SYSTEM_DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        public static DateTime getUserDate(String pUserDate)
        {
            return DateTime.Parse(pUserDate.Trim(), CultureInfo.CurrentCulture);
        }
    }
}
