/*
 * Loads a market watch profile: its template's settings and ordered columns into TemplateHnd, and
 * its scrips into ScripList. Shared profiles are matched with a null UserCode and personal ones
 * with the user's code. The queries use IS, so a null compares equal.
 */
using System;
using System.Data;
using FT.GenericBL;

namespace FT.TradingBL
{
    public class Profile
    {
        public Template TemplateHnd = new Template();
        public DataTable ScripList;

        // The shared profile of that id, such as "100".
        public Profile(string conString, string profileId, string profileName)
        {
            Load(conString, profileId, null);
        }

        public Profile(string conString, string profileId, string profileName, int userCode)
        {
            Load(conString, profileId, userCode);
        }

        private void Load(string conString, string profileId, object userCode)
        {
            // Rows[0] throws when no profile has that id and owner, or when its template row is
            // missing.
            DataRow dr = SqliteHelper.GetDataSet(conString,
                "SELECT t.* FROM MWProfile p JOIN MWTemplate t ON t.TemplateId = p.TemplateId WHERE p.ProfileId = @p0 AND p.UserCode IS @p1",
                profileId, userCode).Tables[0].Rows[0];
            TemplateHnd.TemplateName = dr["TemplateName"].ToString();
            TemplateHnd.SortColumnId = dr["SortColumnId"].ToString();
            // Only an IsDefault of 1 counts as default, and a DBNull value makes Convert throw.
            TemplateHnd.IsDefault = Convert.ToInt32(dr["IsDefault"]) == 1;
            TemplateHnd.Columns = SqliteHelper.GetDataSet(conString,
                "SELECT ColumnId, ColumnName FROM MWTemplateColumn WHERE TemplateId = @p0 ORDER BY SeqNo", dr["TemplateId"]).Tables[0];
            ScripList = SqliteHelper.GetDataSet(conString,
                "SELECT MktSegId, Token, Symbol FROM MWProfileScrip WHERE ProfileId = @p0 AND UserCode IS @p1 ORDER BY SeqNo",
                profileId, userCode).Tables[0];
        }
    }
}
