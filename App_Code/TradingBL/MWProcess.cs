/*
 * Builds the market watch grid table in steps. CreateMktWatchTable lays out the columns from a
 * profile's template and records their ids and names for ColsArr and ColNameArr. PopulateMktWatch
 * adds one row per scrip, and GetMWDataSetWithTochLineData then fills the cells from touch-line
 * rows. The fill matches grid rows to scrips by position, so it must run on the same scrip list,
 * in the same order, after an empty table was populated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FT.GenericBL;

namespace FT.TradingBL
{
    /// <summary>
    /// Meant as one instance per grid table: it carries the column ids, the names and the action
    /// flag from CreateMktWatchTable to the array methods.
    /// </summary>
    public class MWProcess
    {
        public string ActionFlag = "N";
        private List<string> colIds = new List<string>();
        private List<string> colNames = new List<string>();

        public static DataTable getMarketWatchProfiles(User user)
        {
            return getMarketWatchProfiles(user, false);
        }

        // On a mobile request the profile last chosen there comes first.
        public static DataTable getMarketWatchProfiles(User user, bool isMobile)
        {
            // ORDER BY ProfileId = @p1 DESC puts the matching profile first. Off mobile @p1 is
            // null, the comparison is null for every row, and the order falls back to ProfileId.
            // Shared profiles with a null UserCode are always included.
            return SqliteHelper.GetDataSet(user.UserInfo.OCProfileDBConString,
                "SELECT ProfileId, ProfileName FROM MWProfile WHERE UserCode = @p0 OR UserCode IS NULL ORDER BY ProfileId = @p1 DESC, ProfileId",
                user.UserCode, isMobile ? user.LastViewedMobileProfile()[0] : null).Tables[0];
        }

        public DataTable CreateMktWatchTable(Template template, bool isMobile, bool isTablet)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("MktSegId");
            dt.Columns.Add("Token");
            dt.Columns.Add("Symbol");
            foreach (DataRow dr in template.Columns.Rows)
            {
                string id = dr["ColumnId"].ToString();
                if ((isMobile || isTablet) && (id == "Remove" || id == "TrendIndicator"))
                {
                    continue;
                }
                dt.Columns.Add(id).Caption = dr["ColumnName"].ToString();
                // A second call on the same instance appends the ids again, so ColsArr would
                // repeat them.
                colIds.Add(id);
                colNames.Add(dr["ColumnName"].ToString());
            }
            ActionFlag = dt.Columns.Contains("Action") ? "Y" : "N";
            return dt;
        }

        public string ColsArr()
        {
            // Template columns "Bid" and "Ask" give ['Bid','Ask']; with no template columns the
            // result is [].
            return CommonMethods.ReturnLoginAllowedArray(string.Join("|", colIds));
        }

        public string ColNameArr()
        {
            return CommonMethods.ReturnLoginAllowedArray(string.Join("|", colNames));
        }

        // 0 when the scrips were added, 1 when the profile holds none, -1 when adding failed.
        public int PopulateMktWatch(Profile profile, DataTable dtMktWatch)
        {
            if (profile.ScripList.Rows.Count == 0)
            {
                // An empty scrip list is reported before any row work, so it never reaches the
                // error path.
                return 1;
            }
            try
            {
                foreach (DataRow dr in profile.ScripList.Rows)
                {
                    // The values fill the first three columns, MktSegId, Token and Symbol, in that
                    // order.
                    dtMktWatch.Rows.Add(dr["MktSegId"], dr["Token"], dr["Symbol"]);
                }
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("MWProcess", "PopulateMktWatch", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
                return -1;
            }
        }

        public static void GetMWDataSetWithTochLineData(DataTable scripList, DataTable dtMktWatch, string ofConString)
        {
            for (int i = 0; i < scripList.Rows.Count; i++)
            {
                DataRow scrip = scripList.Rows[i];
                // Runs one query per scrip, and touch-line ColumnIds missing from the grid are
                // ignored.
                DataTable dtTouchLine = SqliteHelper.GetDataSet(ofConString,
                    "SELECT ColumnId, Value FROM TouchLine WHERE MktSegId = @p0 AND Token = @p1", scrip["MktSegId"], scrip["Token"]).Tables[0];
                foreach (DataRow tl in dtTouchLine.Rows)
                {
                    if (dtMktWatch.Columns.Contains(tl["ColumnId"].ToString()))
                    {
                        // Assumes grid row i is scrip i; a grid with fewer rows than the scrip
                        // list makes this indexer throw.
                        dtMktWatch.Rows[i][tl["ColumnId"].ToString()] = tl["Value"];
                    }
                }
            }
        }
    }
}
