/*
 * Read-only static accessors for named appSettings entries. Each one reads the configuration on
 * every call and returns the raw string, or null when the key is absent. No parsing, trimming or
 * defaults happen here, so callers compare or convert the text themselves.
 */
using System.Configuration;

namespace FT
{
    /// <summary>
    /// Holds no state, and each property reads the AppSettings key spelled like its own name, so
    /// renaming a property does not rename the key it reads.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// Flags like this one come back as whatever text the config holds, so a caller testing for
        /// a value must match its exact spelling and case.
        /// </summary>
        public static string CONST_SOR_ALLOWED { get { return ConfigurationManager.AppSettings["CONST_SOR_ALLOWED"]; } }
        public static string CONST_ALERT_ALLOWED { get { return ConfigurationManager.AppSettings["CONST_ALERT_ALLOWED"]; } }
        public static string CONST_NETNET_CONTENT_STATUS { get { return ConfigurationManager.AppSettings["CONST_NETNET_CONTENT_STATUS"]; } }
        public static string CONST_NETNET_CONTENT_TITLE { get { return ConfigurationManager.AppSettings["CONST_NETNET_CONTENT_TITLE"]; } }
        public static string CONST_NEWS_ALLOWED { get { return ConfigurationManager.AppSettings["CONST_NEWS_ALLOWED"]; } }
        public static string CONST_NEWS_GLOBAL_INDICATOR { get { return ConfigurationManager.AppSettings["CONST_NEWS_GLOBAL_INDICATOR"]; } }
        public static string COMBINEDDEPTH_STATUS { get { return ConfigurationManager.AppSettings["COMBINEDDEPTH_STATUS"]; } }
        public static string ABBREVIATION_FLAG { get { return ConfigurationManager.AppSettings["ABBREVIATION_FLAG"]; } }
        public static string CHART_ACTIVE_STATUS { get { return ConfigurationManager.AppSettings["CHART_ACTIVE_STATUS"]; } }
        /// <summary>
        /// A count kept as text: converting it is left to the caller, which must cope with null or
        /// non-numeric values.
        /// </summary>
        public static string SCRIPS_PERPROFILE_COUNT { get { return ConfigurationManager.AppSettings["SCRIPS_PERPROFILE_COUNT"]; } }
        public static string MKT_TIME_INTERVAL_LBS_STRING { get { return ConfigurationManager.AppSettings["MKT_TIME_INTERVAL_LBS_STRING"]; } }
        /// <summary>
        /// The three indicator colours are returned as configured, with no check on their format.
        /// </summary>
        public static string CONST_NEWS_DEFAULT_INDICATOR_COLOUR { get { return ConfigurationManager.AppSettings["CONST_NEWS_DEFAULT_INDICATOR_COLOUR"]; } }
        public static string CONST_NEWS_UNREAD_INDICATOR_COLOUR { get { return ConfigurationManager.AppSettings["CONST_NEWS_UNREAD_INDICATOR_COLOUR"]; } }
        public static string CONST_NEWS_READ_INDICATOR_COLOUR { get { return ConfigurationManager.AppSettings["CONST_NEWS_READ_INDICATOR_COLOUR"]; } }
        public static string ADDENDUM_NOTICE_DISPLAY_FLAG { get { return ConfigurationManager.AppSettings["ADDENDUM_NOTICE_DISPLAY_FLAG"]; } }
        public static string ADDENDUM_NOTICE_DISPLAY_URL { get { return ConfigurationManager.AppSettings["ADDENDUM_NOTICE_DISPLAY_URL"]; } }
        public static string MOBILE_MARKETWATCH_COLUMN_INCREASE { get { return ConfigurationManager.AppSettings["MOBILE_MARKETWATCH_COLUMN_INCREASE"]; } }
    }
}
