/*
 * Looks up a message text by code, loading App_Data/Messages.xml again on each call.
 */
using System.IO;
using System.Web;
using System.Xml;

namespace FT.GenericBL
{
    public class MsgManager
    {
        public static string GetMsgCodeValue(string code)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data/Messages.xml"));
            // An unknown code gives a null node, so reading InnerText throws.
            return doc.SelectSingleNode("/Messages/Msg[@Code='" + code + "']").InnerText;
        }
    }
}
