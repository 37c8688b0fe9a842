/*
 * Runs a fixed sequence of calls against the contact group services when the page loads. It
 * creates one group for a hard-coded user and app, adds four members to it, and reads back the
 * group info, its members and all contacts. It then asks for group changes and member changes.
 * Every result is either kept in an unused local or discarded, so nothing reaches the page output.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VALRELIO.Org.CommonlyUsedUser.BusinessEntity;
using VALRELIO.Org.CommonlyUsedUser.Dac;
using VALRELIO.Org.CommonlyUsedUser.Action;
using VALRELIO.Runtime.Common.Logging;

namespace VALRELIO.Org.CommonlyUsedUser
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            //////////分组类
            CommonlyUsedUserGroupService GroupClass = new CommonlyUsedUserGroupService();

            // sortNo must hold a value before it can be passed by ref, and AddGroup may overwrite
            // it.
            long sortNo = 1;

            int groupId = GroupClass.AddGroup(100008, "ContactGroupService-D", "ContactGroupService-N-", 1000, 1, ref sortNo);
            string groupInfo = GroupClass.GetGroupInfo(100008, "ContactGroupService-D");



            ////////人员类
            CommonlyUsedUserService UserClass = new CommonlyUsedUserService();

            // Each member insert uses the id returned by AddGroup above, so the group has to be
            // created before any user is added.
            UserClass.AddGroupUser(groupId, 100008, 100);
            UserClass.AddGroupUser(groupId, 100004, 100);
            UserClass.AddGroupUser(groupId, 100005, 100);
            UserClass.AddGroupUser(groupId, 100006, 100);

            string groupUsers = UserClass.GetGroupUser(groupId);

            string allContacts = UserClass.GetAllContact(100008, "ContactGroupService-D");

            ////////返回变动类
            CommonlyUsedUserGroupChangeService GroupChangeClass = new CommonlyUsedUserGroupChangeService();

            GroupChangeClass.GetGroupChg(100008, "ContactGroupService-D");

            CommonlyUsedUserChangeService UserChange = new CommonlyUsedUserChangeService();

            UserChange.GetGroupUsrChg(100008, "ContactGroupService-D");
        }
    }
}
