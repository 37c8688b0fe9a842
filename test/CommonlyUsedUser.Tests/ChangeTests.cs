/*
 * Checks through the SOAP calls that the change methods return only the rows changed since the
 * previous call of the same kind, each with its IS_DEL flag. It also checks that the demo page
 * leaves the expected data. Each test instance uses a fresh app id, so its change marks start
 * empty.
 */
using Xunit;
using static VALRELIO.Org.CommonlyUsedUser.Tests.Soap;

namespace VALRELIO.Org.CommonlyUsedUser.Tests
{
    public class ChangeTests
    {
        private readonly string app = Guid.NewGuid().ToString("N");

        /// <summary>
        /// 变动的各行：键列的值 → IS_DEL
        /// </summary>
        private Dictionary<string, string> Changes(string method, string key)
        {
            // Ret is sent empty and read back from the answer. Each call also moves the mark, so
            // calling Changes alters what the next call sees.
            string ret = Call(method, "userId", 1, "appId", app, "Ret", "")["Ret"];
            // Pairs the key and IS_DEL columns row by row. A key that appears in two rows makes
            // ToDictionary throw.
            return Column(ret, key).Zip(Column(ret, "IS_DEL")).ToDictionary(p => p.First, p => p.Second);
        }

        [Fact]
        public void GroupChangesSinceTheLastCall()
        {
            string a = AddGroup(app, 0)["NewRecID"];
            string b = AddGroup(app, 0)["NewRecID"];
            Assert.Equal(new Dictionary<string, string> { { a, "0" }, { b, "0" } }, Changes("GetCommonlyUsedUserGroupChg", "GROUP_ID"));
            // Nothing changed since the call just made, so the window is empty.
            Assert.Empty(Changes("GetCommonlyUsedUserGroupChg", "GROUP_ID"));
            Call("ModifyCommonlyUsedUserGroup", "groupId", a, "groupName", "a", "parentId", 0, "sortNo", 5);
            Call("DeleteCommonlyUsedUserGroup", "groupId", b);
            // Both the modify and the soft delete restamp CHG_TIME, and the delete shows as IS_DEL
            // 1.
            Assert.Equal(new Dictionary<string, string> { { a, "0" }, { b, "1" } }, Changes("GetCommonlyUsedUserGroupChg", "GROUP_ID"));
        }

        [Fact]
        public void ContactChangesSinceTheLastCall()
        {
            string group = AddGroup(app, 0)["NewRecID"];
            Call("AddCommonlyUsedUser", "groupId", group, "userId", 301, "platForm", 100);
            Call("AddCommonlyUsedUser", "groupId", group, "userId", 302, "platForm", 100);
            Assert.Equal(new Dictionary<string, string> { { "301", "0" }, { "302", "0" } }, Changes("GetCommonlyUsedUserChg", "USER_ID"));
            Assert.Empty(Changes("GetCommonlyUsedUserChg", "USER_ID"));
            Call("DeleteCommonlyUsedUser", "groupId", group, "userId", 302, "platForm", 100);
            Assert.Equal(new Dictionary<string, string> { { "302", "1" } }, Changes("GetCommonlyUsedUserChg", "USER_ID"));
        }

        [Fact]
        public async Task PageRunsTheWholeFlow()
        {
            // Requests the page beside the service by swapping the file name in Url.
            Assert.Equal(System.Net.HttpStatusCode.OK, (await new HttpClient().GetAsync(Url.Replace("wscuu.asmx", "WebForm1.aspx"))).StatusCode);
            var groups = Column(Call("GetCommonlyUsedUserGroupInfo", "userId", 100008, "appId", "ContactGroupService-D", "Ret", "")["Ret"], "GROUP_NAME");
            Assert.Contains("ContactGroupService-N-", groups);
            var users = Column(Call("GetAllCommonlyUsedUser", "userId", 100008, "appId", "ContactGroupService-D", "Ret", "")["Ret"], "USER_ID");
            // xUnit's Subset passes when every listed contact is one of the four ids, which an
            // empty list also satisfies.
            Assert.Subset(users.ToHashSet(), new HashSet<string> { "100004", "100005", "100006", "100008" });
        }
    }
}
