/*
 * Finds the addendum notices a user still has to accept and returns them in a GenericResponse as
 * one row of pipe-joined titles and ids. The caller sets GroupID and UserId before calling.
 */
using System;
using System.Configuration;

namespace FT.GenericBL
{
    public class AddedumNotice
    {
        public string GroupID;
        public string UserId;

        // The notices of the user's group, or of every group, that the user has not accepted; -1 for all of them.
        public GenericResponse GetAccepetdNoticeStatus(int noticeId)
        {
            GenericResponse resp = new GenericResponse();
            try
            {
                // group_concat without GROUP BY yields one row even when nothing matches, with
                // null lists in that case.
                resp.ResponseDataset = SqliteHelper.GetDataSet(ConfigurationManager.ConnectionStrings["OCProfileDB"].ConnectionString,
                    "SELECT group_concat(NoticeTitle, '|') AS \"Notice List\", group_concat(NoticeId, '|') AS \"Notice ID List\" FROM AddendumNotice n" +
                    " WHERE (GroupId = @p0 OR GroupId IS NULL) AND (@p1 = -1 OR NoticeId = @p1)" +
                    " AND NOT EXISTS (SELECT 1 FROM AddendumNoticeAccepted a WHERE a.NoticeId = n.NoticeId AND a.UserId = @p2)",
                    GroupID, noticeId, UserId);
                resp.ResponseStatus = true;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported only through ResponseStatus, and
                // ResponseDataset is left null.
                ErrorLog.WriteLog("AddedumNotice", "GetAccepetdNoticeStatus", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
                resp.ResponseStatus = false;
            }
            return resp;
        }
    }
}
