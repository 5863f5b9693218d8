/*
 * Exposes the appSettings switch that decides whether logged exceptions include their stack
 * traces.
 */
using System.Configuration;

namespace FT.GenericBL
{
    public class GenericConfigManager
    {
        public static string EXCEPTION_STACKTRACE_STATUS
        {
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]; }
        }
    }
}
