/*
 * Adds, soft-deletes and lists the contacts of groups through the data access class, returning
 * counts or DataSet XML. A contact is addressed by group, user and platform together.
 */
using VALRELIO.Org.CommonlyUsedUser.Dac;

namespace VALRELIO.Org.CommonlyUsedUser.Action
{
    /// <summary>
    /// 常用联系人分组人员
    /// </summary>
    public class CommonlyUsedUserService
    {
        private readonly CommonlyUsedUserDac dac = new CommonlyUsedUserDac();

        /// <summary>
        /// 添加分组人员，1 成功
        /// </summary>
        public int AddGroupUser(long groupId, long userId, long platForm)
        {
            // The data access result is discarded, so any call that does not throw answers 1,
            // including one that revives an existing or deleted contact.
            dac.AddGroupUser(groupId, userId, platForm);
            return 1;
        }

        /// <summary>
        /// 删除分组人员，0 无此人员，1 成功
        /// </summary>
        public int DelGroupUser(long groupId, long userId, long platForm)
        {
            return dac.DelGroupUser(groupId, userId, platForm);
        }

        /// <summary>
        /// 分组下的人员
        /// </summary>
        public string GetGroupUser(long groupId)
        {
            return dac.GetGroupUser(groupId).GetXml();
        }

        /// <summary>
        /// 某用户某应用下的所有常用联系人
        /// </summary>
        public string GetAllContact(long userId, string appId)
        {
            // Covers only groups and contacts that are not marked deleted.
            return dac.GetAllContact(userId, appId).GetXml();
        }
    }
}
