/*
 * Posts SOAP 1.1 envelopes to the running service and flattens each answer into a dictionary from
 * element name to text. Column then reads the rows of DataSet XML, and AddGroup and Groups wrap
 * the group calls for user 1.
 */
using System.Text;
using System.Xml.Linq;

namespace VALRELIO.Org.CommonlyUsedUser.Tests
{
    /// <summary>
    /// 以 SOAP 1.1 调用运行中的服务（地址取环境变量 CUU_URL）
    /// </summary>
    public static class Soap
    {
        private const string Ns = "http://services.example/valrelio/services/commonlyuseduser/webservices";
        private static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// One client shared by every test and call.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();
        public static readonly string Url = Environment.GetEnvironmentVariable("CUU_URL") ?? "http://127.0.0.1:8080/Web/wscuu.asmx";

        /// <summary>
        /// 调用 web 方法，参数按 名, 值 成对给出；返回应答各元素的值（按名）
        /// </summary>
        public static Dictionary<string, string> Call(string method, params object[] args)
        {
            XElement body = new XElement(XName.Get(method, Ns));
            // Arguments come as name and value pairs; an odd count throws at args[i + 1].
            for (int i = 0; i < args.Length; i += 2)
            {
                body.Add(new XElement(XName.Get((string)args[i], Ns), args[i + 1]));
            }
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, Url)
            {
                Content = new StringContent(new XElement(Envelope + "Envelope", new XElement(Envelope + "Body", body)).ToString(), Encoding.UTF8, "text/xml")
            };
            // SOAP 1.1 expects the action quoted, made of the namespace plus the method name.
            request.Headers.Add("SOAPAction", "\"" + Ns + "/" + method + "\"");
            // Blocks on the send and the read. A fault answer has no Response element, so the
            // dictionary comes back empty.
            string answer = Client.Send(request).Content.ReadAsStringAsync().Result;
            // Reference values such as NewRecID and sortNo come back as siblings of the Result
            // element.
            return XDocument.Parse(answer).Descendants(XName.Get(method + "Response", Ns)).Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
        }

        /// <summary>
        /// DataSet XML 中各行某列的值
        /// </summary>
        public static List<string> Column(string xml, string column)
        {
            // Each row is a Table element; a row lacking the column gives null.
            return XElement.Parse(xml).Elements("Table").Select(t => (string)t.Element(column)).ToList();
        }

        /// <summary>
        /// 新增一个分组，返回应答
        /// </summary>
        public static Dictionary<string, string> AddGroup(string appId, long parentId, string groupName = "g")
        {
            // NewRecID and sortNo are sent as 0 and come back filled in the answer.
            return Call("AddCommonlyUsedUserGroup", "userId", 1, "appId", appId, "groupName", groupName, "parentId", parentId, "nodeType", 1, "NewRecID", 0, "sortNo", 0);
        }

        public static List<string> Groups(string appId, string column = "GROUP_ID")
        {
            return Column(Call("GetCommonlyUsedUserGroupInfo", "userId", 1, "appId", appId, "Ret", "")["Ret"], column);
        }
    }
}
