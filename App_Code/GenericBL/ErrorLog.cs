/*
 * Appends timestamped exception messages to App_Data/ErrorLog.txt under the application root.
 */
using System;
using System.IO;
using System.Web;

namespace FT.GenericBL
{
    public class ErrorLog
    {
        public static void WriteLog(string source, string method, string stackTraceStatus, Exception ex)
        {
            string entry = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + source + "." + method + ": " + ex.Message + Environment.NewLine;
            // Only the exact text ON adds the stack trace; null, lower-case on or any other value
            // leaves it out.
            if (stackTraceStatus == "ON")
            {
                entry += ex.StackTrace + Environment.NewLine;
            }
            File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data/ErrorLog.txt"), entry);
        }
    }
}
