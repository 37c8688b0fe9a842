/*
 * Checks adding, deleting and listing contacts through the SOAP calls, each test using groups
 * under its own fresh app id for user 1. Add and Delete always use platform 100 and return the raw
 * answer text.
 */
using Xunit;
using static VALRELIO.Org.CommonlyUsedUser.Tests.Soap;

namespace VALRELIO.Org.CommonlyUsedUser.Tests
{
    public class ContactTests
    {
        private readonly string app = Guid.NewGuid().ToString("N");

        private static string Add(string groupId, long userId)
        {
            return Call("AddCommonlyUsedUser", "groupId", groupId, "userId", userId, "platForm", 100)["AddCommonlyUsedUserResult"];
        }

        private static string Delete(string groupId, long userId)
        {
            return Call("DeleteCommonlyUsedUser", "groupId", groupId, "userId", userId, "platForm", 100)["DeleteCommonlyUsedUserResult"];
        }

        private static List<string> Users(string groupId)
        {
            return Column(Call("GetCommonlyUsedUser", "groupId", groupId, "Ret", "")["Ret"], "USER_ID");
        }

        private List<string> All()
        {
            return Column(Call("GetAllCommonlyUsedUser", "userId", 1, "appId", app, "Ret", "")["Ret"], "USER_ID");
        }

        [Fact]
        public void AddContactPutsItInTheGroup()
        {
            string group = AddGroup(app, 0)["NewRecID"];
            Assert.Equal("1", Add(group, 200));
            // A second add of the same contact still answers 1 and leaves a single row, because
            // the insert revives the row on a key clash.
            Assert.Equal("1", Add(group, 200));
            Assert.Equal(new[] { "200" }, Users(group));
        }

        [Fact]
        public void GetContactsListsOnlyThatGroup()
        {
            string group = AddGroup(app, 0)["NewRecID"];
            string other = AddGroup(app, 0)["NewRecID"];
            Add(group, 201);
            Add(group, 202);
            Add(other, 203);
            // Sorted before comparing because the contact query has no ORDER BY.
            Assert.Equal(new[] { "201", "202" }, Users(group).Order());
        }

        [Fact]
        public void GetAllContactsListsEveryGroupOfThatApplication()
        {
            Add(AddGroup(app, 0)["NewRecID"], 204);
            Add(AddGroup(app, 1)["NewRecID"], 205);
            // A group under another app id must not show up.
            Add(AddGroup(Guid.NewGuid().ToString("N"), 0)["NewRecID"], 206);
            Assert.Equal(new[] { "204", "205" }, All().Order());
        }

        [Fact]
        public void DeletedContactIsGoneUntilAddedAgain()
        {
            string group = AddGroup(app, 0)["NewRecID"];
            Add(group, 207);
            Assert.Equal("1", Delete(group, 207));
            Assert.Empty(Users(group));
            Assert.Empty(All());
            // Re-adding sets IS_DEL back to 0, so both lists show the contact again.
            Add(group, 207);
            Assert.Equal(new[] { "207" }, Users(group));
            Assert.Equal(new[] { "207" }, All());
        }

        [Fact]
        public void MissingGroupOrContactAnswersZero()
        {
            string group = AddGroup(app, 0)["NewRecID"];
            // Expects 0 for a group id assumed not to exist and for deleting a contact that was
            // never added.
            Assert.Equal("0", Add("999999999999", 208));
            Assert.Equal("0", Delete(group, 208));
        }

        [Fact]
        public void ContactsOfDeletedGroupAreGoneFromAllContacts()
        {
            string group = AddGroup(app, 0)["NewRecID"];
            Add(group, 209);
            Call("DeleteCommonlyUsedUserGroup", "groupId", group);
            // The contact row stays live; only the join's filter on the group's IS_DEL hides it.
            Assert.Empty(All());
        }
    }
}
