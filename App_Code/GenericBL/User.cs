/*
 * Loads a user's Users row into a User object and splits its pipe-joined exchange list into
 * name/value pairs. The user's market watch profiles are fetched through MWProcess. UserInfo
 * supplies the two connection strings, read from configuration when each instance is created.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using FT.TradingBL;

namespace FT.GenericBL
{
    public class UserInfo
    {
        public string OCProfileDBConString = ConfigurationManager.ConnectionStrings["OCProfileDB"].ConnectionString;
        public string OFConString = ConfigurationManager.ConnectionStrings["OF"].ConnectionString;
    }

    public class User
    {
        public string UserId;
        public string GroupId;
        public int UserCode;
        public int LoginMode;
        public string NewsVendorId;
        public string NewsCategories;
        public string LoginAllowed;
        public NameValueCollection ExchangesAllowed = new NameValueCollection();
        public UserInfo UserInfo = new UserInfo();
        private string[] lastViewedMobileProfile = new string[2];

        /// <summary>
        /// Throws ArgumentException when no Users row matches; if several rows match, only the
        /// first is used.
        /// </summary>
        public User(string userId)
        {
            DataTable dt = SqliteHelper.GetDataSet(UserInfo.OCProfileDBConString, "SELECT * FROM Users WHERE UserId = @p0", userId).Tables[0];
            if (dt.Rows.Count == 0)
            {
                throw new ArgumentException("Unknown user " + userId);
            }
            DataRow dr = dt.Rows[0];
            UserId = dr["UserId"].ToString();
            GroupId = dr["GroupId"].ToString();
            // Convert.ToInt32 throws on a DBNull UserCode or LoginMode, so those columns must be
            // filled.
            UserCode = Convert.ToInt32(dr["UserCode"]);
            LoginMode = Convert.ToInt32(dr["LoginMode"]);
            NewsVendorId = dr["NewsVendorId"].ToString();
            NewsCategories = dr["NewsCategories"].ToString();
            LoginAllowed = dr["LoginAllowed"].ToString();
            // "A=1|B=0" adds A with 1 and B with 0. Pairs without exactly one = are skipped, and a
            // repeated name keeps both values under one key.
            foreach (string pair in dr["ExchangesAllowed"].ToString().Split('|'))
            {
                string[] kv = pair.Split('=');
                if (kv.Length == 2)
                {
                    ExchangesAllowed.Add(kv[0], kv[1]);
                }
            }
        }

        public DataTable ProfileList
        {
            // Queries the database on every read; nothing is cached.
            get { return MWProcess.getMarketWatchProfiles(this); }
        }

        public string[] LastViewedMobileProfile()
        {
            return lastViewedMobileProfile;
        }
    }
}
