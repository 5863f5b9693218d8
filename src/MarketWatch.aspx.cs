/*
 * Builds the market watch page for the logged-in user, with one path for desktop browsers and a
 * lighter one for mobile and tablet requests. Page_Load stores a database-to-server clock offset
 * in session when none is stored yet. It copies user rights and configuration switches into
 * protected fields and into MWUC, and on the first GET it picks a profile and calls
 * LoadMarketWatch. LoadMarketWatch loads that profile's template, builds and fills the data table
 * and hands it to MWUC. Failures set ErrorFlag and ErrorMsg, which the finally blocks pass to
 * MWUC, and an addendum-notice check runs on every request that reaches it.
 */
using System;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections.Specialized;
using System.Web.SessionState;
using FT;
using FT.GenericBL;
using FT.TradingBL;

public partial class MarketWatch : BasePage, IRequiresSessionState
{
    #region "Private variables"

    /// <summary>
    /// Holds a message text from MsgManager; together with ErrorFlag it is set by any method here
    /// that fails and copied to MWUC in the finally blocks of Page_Load and RefreshMarketWatch.
    /// </summary>
    private string ErrorMsg = "";
    /// <summary>
    /// Profile being shown, filled from the query string or from the first row of a profile list,
    /// then passed to LoadMarketWatch and into the edit-profile link.
    /// </summary>
    private string lsProfileId = "";
    private string lsProfileName = "";
    /// <summary>
    /// Set to "1" by LoadMarketWatch when the loaded template is the default one, otherwise "0";
    /// protected so the page markup can read it, like the other protected string fields below.
    /// </summary>
    protected string strIdTempDef = "0";
    protected string strNSEEQAllowed = string.Empty;
    protected string strBSEEQAllowed = string.Empty;
    protected string strSORAllowed = string.Empty;
    protected string strAlertAllowed = string.Empty;
    protected string strNewsAllowed = string.Empty;
    protected string strNewsGlobalIndicator = string.Empty;
    protected string strLanguage = string.Empty;
    protected string strCombinedDepthAllowed = string.Empty;
    protected string strNewsVendorId = string.Empty;
    protected string strNewsCategories = string.Empty;
    protected string strLoginAllowed = string.Empty;
    protected string strCSS = string.Empty;
    protected string strAddendumURL = string.Empty;
    protected string strAbbreviationAllowed = string.Empty;
    protected string strContentLinkStatus = string.Empty;

    /// <summary>
    /// Profile list whose first row picks the profile shown; filled by SetProfileNames on desktop,
    /// or by the mobile and tablet branches of Page_Load and RefreshMarketWatch.
    /// </summary>
    private DataTable _dtMWProfileList;
    /// <summary>
    /// Scratch state for one LoadMarketWatch call; its finally block sets all three back to null,
    /// so nothing from one load survives into a later call.
    /// </summary>
    private MWProcess mwp;
    private DataTable dtMktWatch;
    private Profile objProfTemplate;
    private bool IsMobileRequest;
    private bool IsTabletRequest;
    private bool ErrorFlag;
    private User luser;
    private DataRow ldr;
    protected int intGetLoginMode;
    private GenericResponse objResp;
    private AddedumNotice objAddendum;
    protected bool bOpenAddendum;

    private static char[] chPipeDelimiter = new char[] { '|' };
    private static char[] chRecordDelimiter = new char[] { '$' };
    #endregion

    #region "session Commondata"

    public const string strMktSegId = "MktSegId";
    public const string strRemove = "Remove";
    public const string strAction = "Action";

    #endregion

    /// <summary>
    /// Runs on every request, and before btnRefresh_Click on a postback, so luser and the device
    /// flags it sets are ready when RefreshMarketWatch uses them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            // The clock offset is computed once per session; later requests only read the stored
            // value back.
            if (HttpContext.Current.Session["ManagerDateTime"] == "" || HttpContext.Current.Session["ManagerDateTime"] == null)
            {
                string sLastUpdatedDateTime;
                string sDBString = string.Empty;
                string sUserFirmNo = string.Empty;
                DataSet dtResult = new DataSet();

                sLastUpdatedDateTime = string.Empty;
                sDBString = SessionManager.GetLoggedinUser.UserInfo.OCProfileDBConString;
                sUserFirmNo = SessionManager.GetLoggedinUser.UserCode.ToString();
                // Reads the firm's last update time from the profile database; with no rows
                // DateTime.Now is used instead, so the stored offset is close to zero.
                dtResult = CommonMethods.GetLBSOCDateTime(sDBString, sUserFirmNo);
                if (dtResult.Tables[0].Rows.Count > 0)
                {
                    sLastUpdatedDateTime = dtResult.Tables[0].Rows[0]["FinalDateTime"].ToString();
                }

                DateTime recentDateTime;

                recentDateTime = sLastUpdatedDateTime == string.Empty ? DateTime.Now : Convert.ToDateTime(sLastUpdatedDateTime);

                // Offset in seconds from the server clock to the database time: a database time of
                // 10:00:05 against a server time of 10:00:00 stores 5, so a later request at
                // 10:30:00 shows 10:30:05.
                TimeSpan ts = recentDateTime - DateTime.Now;
                HttpContext.Current.Session["ManagerDateTime"] = ts.TotalSeconds;
            }
            Double lastupdatetime = Convert.ToDouble(HttpContext.Current.Session["ManagerDateTime"]);


            // The hh and tt pattern gives 12-hour time with an AM/PM marker.
            lblLastUTime.Text = DateTime.Now.AddSeconds(lastupdatetime).ToString("hh:mm:ss tt");


            IsMobileRequest = Utility.IsMobileDevice();

            IsTabletRequest = Utility.IsTabletDevice();

            strCSS = Utility.IncludeCSS("MarketWatch");


            MWUC.IsMobileDevice = IsMobileRequest;
            MWUC.IsTabletDevice = IsTabletRequest;

            // Only mobile and tablet requests build the page menu and index data; desktop skips
            // them.
            if (IsMobileRequest || IsTabletRequest)
            {

                PMUC.CreatePageMenu("MarketWatch");
                IUC.IsMobileDevice = IsMobileRequest;
                IUC.IsTabletDevice = IsTabletRequest;

                IUC.GetIndexData();
                if (Request["LOGINALLOWEDERROR"] != null)
                {
                    // The query-string text is HTML-encoded before it goes into the label, so it
                    // is shown as text rather than as markup.
                    lblErrorTxt.Text = HttpUtility.HtmlEncode(Request.QueryString["LOGINALLOWEDERROR"].ToString());
                }

            }

            luser = SessionManager.GetLoggedinUser;
            intGetLoginMode = luser.LoginMode;

            // ExchangesAllowed is read by the keys "1" and "8", and the values are kept in fields
            // for the page markup.
            strNSEEQAllowed = luser.ExchangesAllowed["1"];
            strBSEEQAllowed = luser.ExchangesAllowed["8"];
            strSORAllowed = ConfigManager.CONST_SOR_ALLOWED;
            strAlertAllowed = ConfigManager.CONST_ALERT_ALLOWED;
            strContentLinkStatus = ConfigManager.CONST_NETNET_CONTENT_STATUS;
            lblContentLinkTitle.Text = ConfigManager.CONST_NETNET_CONTENT_TITLE;
            strNewsAllowed = ConfigManager.CONST_NEWS_ALLOWED;
            strNewsGlobalIndicator = ConfigManager.CONST_NEWS_GLOBAL_INDICATOR;

            strCombinedDepthAllowed = ConfigManager.COMBINEDDEPTH_STATUS;

            strNewsVendorId = luser.NewsVendorId;
            strNewsCategories = luser.NewsCategories;
            strLoginAllowed = CommonMethods.ReturnLoginAllowedArray(luser.LoginAllowed);
            strAbbreviationAllowed = ConfigManager.ABBREVIATION_FLAG;
            // MWUC gets the user and the chart, SOR and alert switches on every request, postbacks
            // included.
            MWUC.SetUserObject(luser);
            MWUC.SetOCXFlag(ConfigManager.CHART_ACTIVE_STATUS);
            MWUC.SetSORFlag(ConfigManager.CONST_SOR_ALLOWED);
            MWUC.SetAlertFlag(ConfigManager.CONST_ALERT_ALLOWED);

            // Tablets pass IsTabletRequest and others pass IsMobileRequest, so the width method's
            // flag is true for any mobile or tablet request and false only on desktop.
            if (IsTabletRequest)
            {
                MWUC.MarketWatchColumnsWidth(getMarketWatchColumnWidth(IsTabletRequest));
            }
            else
            {
                MWUC.MarketWatchColumnsWidth(getMarketWatchColumnWidth(IsMobileRequest));
            }
            // SetProfileNames must run before the first-GET block below, because the desktop
            // branch there reads Rows[0] of the _dtMWProfileList it fills; if it fails, ErrorFlag
            // skips that whole block.
            if (!IsMobileRequest && !IsTabletRequest)
            {
                SetProfileNames();
            }
            if (!ErrorFlag)
            {
                if (!IsMobileRequest && !IsTabletRequest)
                {
                    // The list box is filled from luser.ProfileList, a different source from the
                    // five profile anchors.
                    LoadProfileList(luser.ProfileList);
                }


                // Profile selection, hidden fields and the initial data load run only on the first
                // GET, not on postbacks.
                if (!Page.IsPostBack)
                {
                    if (!ErrorFlag)
                    {
                        // Hidden fields carry the per-profile scrip limit and the chart, SOR and
                        // alert switches into the rendered page.
                        hidMaxScrips.Value = ConfigManager.SCRIPS_PERPROFILE_COUNT.ToString();
                        hidOCXFlag.Value = ConfigManager.CHART_ACTIVE_STATUS.ToString();
                        hidSORAllowed.Value = ConfigManager.CONST_SOR_ALLOWED.ToString();
                        hidAlertAllowed.Value = ConfigManager.CONST_ALERT_ALLOWED.ToString();

                        // The wnd value, when present, is passed unchanged to MWUC.SetWindowMode.
                        if (Request.QueryString.Count > 0 && Request.QueryString["wnd"] != null)
                        {
                            MWUC.SetWindowMode(Request.QueryString["wnd"].ToString());
                        }

                        if (IsMobileRequest || IsTabletRequest)
                        {
                            // With no interval list configured, the auto-refresh block is hidden
                            // and no refresh links are built.
                            if (ConfigManager.MKT_TIME_INTERVAL_LBS_STRING == "" || ConfigManager.MKT_TIME_INTERVAL_LBS_STRING == null)
                            {
                                divAutoRefresh.Attributes.Add("style", "display:none");

                            }
                            else
                            {
                                // Configured intervals are pipe-separated, and each of up to four
                                // values becomes a link back to MarketWatchM.aspx carrying that
                                // value as RefreshTime; "5|10|30" fills the first three links and
                                // leaves Hlktsec4 unset.
                                string[] refreshTimeArray = ConfigManager.MKT_TIME_INTERVAL_LBS_STRING.Split('|');
                                if (refreshTimeArray.Length >= 0)
                                {
                                    Hlktsec1.Text = refreshTimeArray[0].ToString();
                                    Hlktsec1.NavigateUrl = "~/LBS/MarketWatchM.aspx?RefreshTime=" + Hlktsec1.Text;
                                }
                                if (refreshTimeArray.Length > 1)
                                {
                                    Hlktsec2.Text = refreshTimeArray[1].ToString();
                                    Hlktsec2.NavigateUrl = "~/LBS/MarketWatchM.aspx?RefreshTime=" + Hlktsec2.Text;
                                }
                                if (refreshTimeArray.Length > 2)
                                {
                                    Hlktsec3.Text = refreshTimeArray[2].ToString();
                                    Hlktsec3.NavigateUrl = "~/LBS/MarketWatchM.aspx?RefreshTime=" + Hlktsec3.Text;
                                }
                                if (refreshTimeArray.Length > 3)
                                {
                                    Hlktsec4.Text = refreshTimeArray[3].ToString();
                                    Hlktsec4.NavigateUrl = "~/LBS/MarketWatchM.aspx?RefreshTime=" + Hlktsec4.Text;
                                }
                                // The Stop link sends RefreshTime=url, which fails int.TryParse
                                // below, so that request adds no refresh period.
                                HlkStop.Text = "Stop";
                                HlkStop.NavigateUrl = "~/LBS/MarketWatchM.aspx?RefreshTime=url";

                            }
                            // A numeric RefreshTime sets the refresh meta content; a non-numeric
                            // one adds nothing; with no RefreshTime the first configured interval
                            // is used.
                            if (Request.QueryString.Count > 0 && Request.QueryString["RefreshTime"] != null)
                            {
                                string refreshTime = Request.QueryString["RefreshTime"].ToString();
                                int refreshSeconds;
                                if (int.TryParse(refreshTime, out refreshSeconds))
                                {
                                    RefreshPeriod.Attributes.Add("content", refreshSeconds.ToString());
                                }
                            }
                            else
                            {
                                string[] refreshTimeArray = ConfigManager.MKT_TIME_INTERVAL_LBS_STRING.Split('|');
                                RefreshPeriod.Attributes.Add("content", refreshTimeArray[0].ToString());
                            }

                            // An explicit PId and PName pick the profile and are recorded as the
                            // user's last viewed mobile profile, id at index 0 and name at index
                            // 1; otherwise the first profile of the mobile or tablet list is
                            // shown.
                            if (Request.QueryString.Count > 0 && Request.QueryString["PId"] != null && Request.QueryString["PName"] != null)
                            {
                                lsProfileId = Request.QueryString["PId"].ToString();
                                lsProfileName = Request.QueryString["PName"].ToString();

                                luser.LastViewedMobileProfile()[0] = lsProfileId;
                                luser.LastViewedMobileProfile()[1] = lsProfileName;
                            }
                            else
                            {
                                if (IsMobileRequest)
                                {
                                    _dtMWProfileList = MWProcess.getMarketWatchProfiles(luser, IsMobileRequest);
                                }
                                else
                                {
                                    _dtMWProfileList = MWProcess.getMarketWatchProfiles(luser, IsTabletRequest);
                                }
                                ldr = _dtMWProfileList.Rows[0];
                                lsProfileId = ldr["ProfileId"].ToString();
                                lsProfileName = ldr["ProfileName"].ToString();
                            }
                            // The profile name is URL-encoded in the edit link, while the id is
                            // appended as it is.
                            hlkEditProf.NavigateUrl = "~/LBS/CreateProfileM.aspx?PId=" + lsProfileId + "&PName=" + HttpUtility.UrlEncode(lsProfileName);
                            hlkChangeProf.NavigateUrl = "~/LBS/ProfileMainM.aspx";
                            hlkCreateProfile.NavigateUrl = "~/LBS/CreateProfileM.aspx?Mode=N";
                        }

                        else
                        {
                            // Desktop shows the first profile from the list SetProfileNames loaded
                            // earlier in this request.
                            ldr = _dtMWProfileList.Rows[0];
                            lsProfileId = ldr["ProfileId"].ToString();
                            lsProfileName = ldr["ProfileName"].ToString();
                        }
                        LoadMarketWatch(lsProfileId, lsProfileName);

                        if (!IsMobileRequest && !IsTabletRequest)
                        {
                            // The news panel shows only when news is ON, the user has a non-blank
                            // news vendor id and the global indicator is ON; any other combination
                            // hides it.
                            if (strNewsAllowed == "ON" && strNewsVendorId.Trim() != string.Empty && strNewsGlobalIndicator == "ON")
                            {
                                divMktWatchNews.Visible = true;
                            }
                            else
                            {
                                divMktWatchNews.Visible = false;
                            }
                        }

                    }
                    else
                    {
                        ErrorFlag = true;
                        ErrorMsg = MsgManager.GetMsgCodeValue("MW4");
                    }
                    // Each news icon takes a colour name from configuration, which
                    // setIndicatorColor maps to an image file.
                    imgGlNews.ImageUrl = IMAGESFolder + setIndicatorColor(ConfigManager.CONST_NEWS_DEFAULT_INDICATOR_COLOUR);
                    imgGlNewsIndUnread.ImageUrl = IMAGESFolder + setIndicatorColor(ConfigManager.CONST_NEWS_UNREAD_INDICATOR_COLOUR);
                    imgGlNewsRead.ImageUrl = IMAGESFolder + setIndicatorColor(ConfigManager.CONST_NEWS_READ_INDICATOR_COLOUR);

                }
            }

            #region"Adendum Link"
            // Runs on postbacks as well as the first GET and does not check ErrorFlag, but it is
            // skipped if an earlier line threw.
            DataTable ldtStatus = new DataTable();
            string lsUserID = SessionManager.GetLoggedinUser.UserId;
            string lsGroupId = SessionManager.GetLoggedinUser.GroupId;
            objResp = new GenericResponse();
            objAddendum = new AddedumNotice();
            // Requires the addendum display flag to be ON and the pop-display app setting to be
            // either absent or ON.
            if ((ConfigManager.ADDENDUM_NOTICE_DISPLAY_FLAG == "ON") && (ConfigurationManager.AppSettings["ADDENDUM_NOTICE_POPDISPLAY_FLAG"] == null | Convert.ToString(ConfigurationManager.AppSettings["ADDENDUM_NOTICE_POPDISPLAY_FLAG"]) == "ON"))
            {
                objAddendum.GroupID = lsGroupId.Trim();
                objAddendum.UserId = lsUserID.Trim();
                objResp = objAddendum.GetAccepetdNoticeStatus(-1);
                if (objResp.ResponseStatus)
                {
                    ldtStatus = objResp.ResponseDataset.Tables[0];
                    DataRow ldrStatus = ldtStatus.Rows.Count > 0 ? ldtStatus.Rows[0] : null;
                    // The popup is armed only when the first row has both a non-empty Notice List
                    // and a non-empty Notice ID List; otherwise hidAddendum keeps whatever value
                    // it already had.
                    if (ldtStatus.Rows.Count > 0 && ldrStatus["Notice List"].ToString() != "" && ldrStatus["Notice ID List"].ToString() != "")
                    {
                        hidAddendum.Value = "Y";
                        NameValueCollection nvc = new NameValueCollection();
                        // User and group ids are trimmed and URL-encoded with the system default
                        // encoding, then encrypted together into one query string that is appended
                        // to the configured addendum URL.
                        nvc.Add("UserId", HttpUtility.UrlEncode(lsUserID.Trim(), Encoding.Default));
                        nvc.Add("GroupId", HttpUtility.UrlEncode(lsGroupId.Trim(), Encoding.Default));
                        string EncryptedStr = CryptoQueryStringHandler.EncryptQueryStrings(nvc, "<QUERYSTRING_ENCRYPTION_KEY>");
                        strAddendumURL = ConfigManager.ADDENDUM_NOTICE_DISPLAY_URL + "?" + EncryptedStr;
                        hidURL.Value = strAddendumURL;
                        hidWindowName.Value = "AddendumsAndNotices";

                    }
                }
            }
            // The script call is emitted on every request that reaches this line, whether or not
            // hidAddendum was set above.
            lblOpenNotice.Text = "<script>OpenNoticeDisplay();</script>";
            #endregion
        }
        catch (Exception ex)
        {
            // Any exception is logged with the configured stack-trace setting and reported with
            // the generic MW6 message.
            ErrorLog.WriteLog("MarketWatch", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            ErrorFlag = true;
            ErrorMsg = MsgManager.GetMsgCodeValue("MW6");
        }
        finally
        {
            // Passes the error to MWUC whether it came from a caught exception here or from a
            // called method such as SetProfileNames or LoadMarketWatch.
            if (ErrorFlag)
            {
                MWUC.ErrorFlag = true;
                MWUC.ErrorMsg = ErrorMsg;
            }
        }
    }

    /// <summary>
    /// Loads the template, builds the table layout from it, gives MWUC the action flag and column
    /// ids and names, then fills the rows; PopulateMktWatch returning 0 counts as success, and any
    /// other value reports MW5.
    /// </summary>
    private void LoadMarketWatch(string lsProfileId, string lsProfileName)
    {
        try
        {
            mwp = new MWProcess();
            // A null template from LoadProfileTemplate makes the next line throw, which ends in
            // the catch with MW6.
            objProfTemplate = LoadProfileTemplate(lsProfileId, lsProfileName);
            MWUC.SetInitialSortCol(objProfTemplate.TemplateHnd.SortColumnId);
            dtMktWatch = mwp.CreateMktWatchTable(objProfTemplate.TemplateHnd, IsMobileRequest, IsTabletRequest);
            MWUC.strActionFlag = mwp.ActionFlag;
            MWUC.strIdArr = mwp.ColsArr();
            MWUC.strNamesArr = mwp.ColNameArr();
            if (mwp.PopulateMktWatch(objProfTemplate, dtMktWatch) == 0)
            {
                if (IsMobileRequest || IsTabletRequest)
                {
                    if (luser == null)
                    {
                        luser = SessionManager.GetLoggedinUser;
                    }

                    // Mobile and tablet tables also get touchline data for the profile's scrips,
                    // using the user's OFConString.
                    MWProcess.GetMWDataSetWithTochLineData(objProfTemplate.ScripList, dtMktWatch, luser.UserInfo.OFConString);
                }
                // The last argument is IsMobileRequest for phones and IsTabletRequest otherwise,
                // so it is false on desktop.
                if (IsMobileRequest)
                {
                    MWUC.InitialiseMarketWatch(lsProfileId, lsProfileName, dtMktWatch, IsMobileRequest);
                }
                else
                {
                    MWUC.InitialiseMarketWatch(lsProfileId, lsProfileName, dtMktWatch, IsTabletRequest);
                }
                MWUC.strTemplateName = objProfTemplate.TemplateHnd.TemplateName.Trim();
                if (objProfTemplate.TemplateHnd.IsDefault)
                {
                    strIdTempDef = "1";
                }
                else
                {
                    strIdTempDef = "0";
                }
            }
            else
            {
                ErrorFlag = true;
                ErrorMsg = MsgManager.GetMsgCodeValue("MW5");
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("MarketWatch", "LoadMarketWatch", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            ErrorFlag = true;
            ErrorMsg = MsgManager.GetMsgCodeValue("MW6");
        }
        finally
        {
            mwp = null;
            dtMktWatch = null;
            objProfTemplate = null;
        }
    }

    /// <summary>
    /// Adds one list item per row, with the name as text and the id as value; an error is only
    /// logged and does not set ErrorFlag, so the page still loads.
    /// </summary>
    private void LoadProfileList(DataTable dtProfileList)
    {
        try
        {
            DataRowCollection dtRows = dtProfileList.Rows;
            foreach (DataRow dr in dtRows)
            {
                lbProfile.Items.Add(new ListItem(dr["ProfileName"].ToString(), dr["ProfileId"].ToString()));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("MarketWatch.aspx", "LodProfileList", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Fills up to five profile anchors in row order, with the name as text and the id in Name;
    /// rows after the fifth are ignored, and unused anchors keep their markup values. It also
    /// leaves _dtMWProfileList set for the desktop branch of Page_Load, and on failure sets
    /// ErrorFlag with MW3.
    /// </summary>
    public void SetProfileNames()
    {
        DataRowCollection dtResult = null;

        try
        {
            _dtMWProfileList = MWProcess.getMarketWatchProfiles(luser);
            dtResult = _dtMWProfileList.Rows;
            int i = 0;
            foreach (DataRow dr in dtResult)
            {
                switch (i)
                {
                    case 0:
                        aProf1.InnerText = dr["ProfileName"].ToString();
                        aProf1.Name = dr["ProfileId"].ToString();
                        break;

                    case 1:
                        aProf2.InnerText = dr["ProfileName"].ToString();
                        aProf2.Name = dr["ProfileId"].ToString();
                        break;

                    case 2:
                        aProf3.InnerText = dr["ProfileName"].ToString();
                        aProf3.Name = dr["ProfileId"].ToString();
                        break;

                    case 3:
                        aProf4.InnerText = dr["ProfileName"].ToString();
                        aProf4.Name = dr["ProfileId"].ToString();
                        break;

                    case 4:
                        aProf5.InnerText = dr["ProfileName"].ToString();
                        aProf5.Name = dr["ProfileId"].ToString();
                        break;
                }
                i++;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("MarketWatch.aspx", "SetProfileNames", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            ErrorFlag = true;
            ErrorMsg = MsgManager.GetMsgCodeValue("MW3");
        }
    }

    /// <summary>
    /// Profile id "100" builds the Profile without a user code, while any other id passes the
    /// logged-in user's code; on exception it logs and returns null, so callers must expect null.
    /// </summary>
    public Profile LoadProfileTemplate(string lsProfileId, string lsProfileName)
    {
        try
        {
            // Falls back to the session user when luser has not been set yet.
            if (luser == null)
            {
                luser = SessionManager.GetLoggedinUser;
            }
            Profile objProfTemp;

            if (lsProfileId == "100")
            {
                objProfTemp = new Profile(luser.UserInfo.OCProfileDBConString, lsProfileId, lsProfileName);
            }
            else
            {
                objProfTemp = new Profile(luser.UserInfo.OCProfileDBConString, lsProfileId, lsProfileName, SessionManager.GetLoggedinUser.UserCode);
            }
            return objProfTemp;
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("MarketWatch.aspx", "LoadProfileTemplate", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            return null;
        }
    }

    /// <summary>
    /// Returns pipe-separated key=width pairs for MWUC: device layouts when frmMobile is true,
    /// otherwise culture-specific desktop layouts. Each device set sums to 100, for example
    /// 20+55+15+10 for phones. Desktop gets an empty string when Session CULTURE is unset, and any
    /// exception also yields an empty string.
    /// </summary>
    private string getMarketWatchColumnWidth(bool frmMobile)
    {

        string mobileViewWithQty = ConfigManager.MOBILE_MARKETWATCH_COLUMN_INCREASE;
        string columnWidth = "";
        try
        {
            if (frmMobile)
            {
                // The configuration switch is checked before the device type, so when it is ON,
                // tablets and phones share the same fifteen-column layout.
                if (mobileViewWithQty.Equals("ON"))
                {
                    columnWidth = "Action=8|29=5|31=27|8=5|75=5|77=5|78=5|76=5|99=5|54=5|2=5|3=5|5=5|6=5|79=5";
                }
                else if (IsTabletRequest)
                {
                    columnWidth = "Action=8|31=35|8=17|99=10|3=15|6=15";
                }
                else
                {
                    columnWidth = "Action=20|31=55|8=15|99=10";
                }
            }
            else if (this.Session["CULTURE"] != null)
            {
                // en-GB has its own widths, and every other culture shares the second set;
                // strLanguage is set only here, on desktop requests that have a culture in
                // session.
                if (this.Session["CULTURE"].ToString() == "en-GB")
                {
                    columnWidth = "Remove=60|Action=180|TrendIndicator=60|1=45|43=60|32=50|31=130|34=65|33=75|35=70|2=70|3=70|5=70|6=70|8=70|9=75|73=80|74=80|75=65|77=65|78=65|76=65|79=80|88=45|99=75|80=65|81=110|82=110|380=150|393=110|1001=280|1003=75|40=45|499=160";
                }
                else
                {
                    columnWidth = "Remove=20|Action=140|TrendIndicator=40|1=55|43=60|32=55|31=135|34=70|33=90|35=95|2=75|3=75|5=75|6=75|8=75|9=80|73=85|74=85|75=70|77=70|78=70|76=70|79=85|88=50|99=105|80=70|81=115|82=115|380=120|393=115|1001=280|1003=80|40=50|499=160";

                }
                strLanguage = this.Session["CULTURE"].ToString();
            }
        }
        catch (Exception)
        {
            columnWidth = "";
        }
        return columnWidth;
    }


    /// <summary>
    /// Page_Load has already run for this postback, so luser and the device flags are set before
    /// RefreshMarketWatch runs.
    /// </summary>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        RefreshMarketWatch();
    }

    /// <summary>
    /// Clears the error label, then picks the profile the same way as the mobile first-GET path but
    /// without recording it as last viewed, and reloads only when both id and name are non-blank
    /// after trimming.
    /// </summary>
    public void RefreshMarketWatch()
    {
        try
        {
            lblErrorTxt.Text = string.Empty;
            if (Request.QueryString.Count > 0 && Request.QueryString["PId"] != null && Request.QueryString["PName"] != null)
            {
                lsProfileId = Request.QueryString["PId"].ToString();
                lsProfileName = Request.QueryString["PName"].ToString();
            }
            else
            {
                if (IsMobileRequest)
                {
                    _dtMWProfileList = MWProcess.getMarketWatchProfiles(luser, IsMobileRequest);
                }
                else
                {
                    _dtMWProfileList = MWProcess.getMarketWatchProfiles(luser, IsTabletRequest);
                }
                ldr = _dtMWProfileList.Rows[0];
                lsProfileId = ldr["ProfileId"].ToString();
                lsProfileName = ldr["ProfileName"].ToString();
            }

            if (lsProfileId.Trim().Length > 0 && lsProfileName.Trim().Length > 0)
                LoadMarketWatch(lsProfileId, lsProfileName);

            // The profile links are rebuilt even when no load happened above.
            hlkEditProf.NavigateUrl = "~/LBS/CreateProfileM.aspx?PId=" + lsProfileId + "&PName=" + HttpUtility.UrlEncode(lsProfileName);
            hlkChangeProf.NavigateUrl = "~/LBS/ProfileMainM.aspx";
            hlkCreateProfile.NavigateUrl = "~/LBS/CreateProfileM.aspx?Mode=N";
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("MarketWatch.aspx", "btnRefresh_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            ErrorFlag = true;
            ErrorMsg = MsgManager.GetMsgCodeValue("MW6");
        }
        finally
        {
            if (ErrorFlag)
            {
                MWUC.ErrorFlag = true;
                MWUC.ErrorMsg = ErrorMsg;
            }
        }
    }

    /// <summary>
    /// Maps RED, BLUE, WHITE or GREEN to an icon file; any other value, including a different
    /// letter case, falls back to the white icon.
    /// </summary>
    private string setIndicatorColor(string strIndicator)
    {
        string lsIndicator = "iconNewsBigW.gif";
        switch (strIndicator)
        {
            case "RED": lsIndicator = "iconNewsBigR.gif"; break;
            case "BLUE": lsIndicator = "iconNewsBigB.gif"; break;
            case "WHITE": lsIndicator = "iconNewsBigW.gif"; break;
            case "GREEN": lsIndicator = "iconNewsBigG.gif"; break;
        }
        return lsIndicator;
    }
}
