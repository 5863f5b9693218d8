/*
 * Reads a firm's LBSOCDateTime row, and turns pipe-separated lists into JavaScript array text.
 */
using System.Data;

namespace FT.GenericBL
{
    public class CommonMethods
    {
        public static DataSet GetLBSOCDateTime(string dbString, string firmNo)
        {
            return SqliteHelper.GetDataSet(dbString, "SELECT FinalDateTime FROM LBSOCDateTime WHERE FirmNo = @p0", firmNo);
        }

        // "1|8" gives the JavaScript array text ['1','8'].
        public static string ReturnLoginAllowedArray(string loginAllowed)
        {
            // Null or empty input gives an empty array rather than [''].
            if (string.IsNullOrEmpty(loginAllowed))
            {
                return "[]";
            }
            return "['" + loginAllowed.Replace("|", "','") + "']";
        }
    }
}
