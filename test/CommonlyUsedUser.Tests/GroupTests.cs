/*
 * Checks adding, modifying, soft-deleting and listing groups through the SOAP calls. Each test
 * works under its own fresh app id, so its sort numbers and listings start empty.
 */
using Xunit;
using static VALRELIO.Org.CommonlyUsedUser.Tests.Soap;

namespace VALRELIO.Org.CommonlyUsedUser.Tests
{
    public class GroupTests
    {
        private readonly string app = Guid.NewGuid().ToString("N");

        [Fact]
        public void AddGroupReturnsItsIdAndSortNo()
        {
            var answer = AddGroup(app, 0, "朋友");
            // The answer holds the result, the new id in NewRecID and the sort number in sortNo as
            // separate elements.
            Assert.Equal("1", answer["AddCommonlyUsedUserGroupResult"]);
            Assert.Equal("1", answer["sortNo"]);
            Assert.Equal(new[] { answer["NewRecID"] }, Groups(app));
            Assert.Equal(new[] { "朋友" }, Groups(app, "GROUP_NAME"));
        }

        [Fact]
        public void SortNoCountsUpAmongLiveSiblings()
        {
            // Trace: sort numbers 1, 2 and 3 go under parent 0. Deleting the third leaves a live
            // maximum of 2, so the next is 3 again. Parent 7 has no siblings, so it starts at 1.
            AddGroup(app, 0);
            Assert.Equal("2", AddGroup(app, 0)["sortNo"]);
            string third = AddGroup(app, 0)["NewRecID"];
            Call("DeleteCommonlyUsedUserGroup", "groupId", third);
            Assert.Equal("3", AddGroup(app, 0)["sortNo"]);
            Assert.Equal("1", AddGroup(app, 7)["sortNo"]);
        }

        [Fact]
        public void ModifyGroupChangesIt()
        {
            string id = AddGroup(app, 0)["NewRecID"];
            // Parent 3 and sort number 9 are stored as given, with no check that parent 3 exists.
            var answer = Call("ModifyCommonlyUsedUserGroup", "groupId", id, "groupName", "同事", "parentId", 3, "sortNo", 9);
            Assert.Equal("1", answer["ModifyCommonlyUsedUserGroupResult"]);
            Assert.Equal(new[] { "同事" }, Groups(app, "GROUP_NAME"));
            Assert.Equal(new[] { "3" }, Groups(app, "PARENT_ID"));
            Assert.Equal(new[] { "9" }, Groups(app, "SORT_NO"));
        }

        [Fact]
        public void DeletedGroupIsGoneFromGroupInfo()
        {
            string id = AddGroup(app, 0)["NewRecID"];
            string other = AddGroup(app, 0)["NewRecID"];
            Assert.Equal("1", Call("DeleteCommonlyUsedUserGroup", "groupId", id)["DeleteCommonlyUsedUserGroupResult"]);
            Assert.Equal(new[] { other }, Groups(app));
        }

        [Fact]
        public void GroupInfoIsOrderedByParentThenSortNo()
        {
            string a = AddGroup(app, 5)["NewRecID"];
            string b = AddGroup(app, 2)["NewRecID"];
            string c = AddGroup(app, 2)["NewRecID"];
            AddGroup(Guid.NewGuid().ToString("N"), 2);
            // Ordered by parent, then sort number: b (2, 1), c (2, 2), then a (5, 1). The other
            // app's group is left out.
            Assert.Equal(new[] { b, c, a }, Groups(app));
        }

        [Fact]
        public void ModifyOrDeleteOfMissingGroupAnswersZero()
        {
            string id = AddGroup(app, 0)["NewRecID"];
            Call("DeleteCommonlyUsedUserGroup", "groupId", id);
            // Both calls match only live groups, so after the delete each answers 0.
            Assert.Equal("0", Call("DeleteCommonlyUsedUserGroup", "groupId", id)["DeleteCommonlyUsedUserGroupResult"]);
            Assert.Equal("0", Call("ModifyCommonlyUsedUserGroup", "groupId", id, "groupName", "x", "parentId", 0, "sortNo", 1)["ModifyCommonlyUsedUserGroupResult"]);
        }
    }
}
