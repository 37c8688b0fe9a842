/*
 * Wraps adding, modifying, soft-deleting and listing the groups of one user and application over
 * the data access class. It turns the data access results into plain return values and DataSet
 * XML. Adding builds an entity that the data access fills back with the new id and sort number.
 */
using VALRELIO.Org.CommonlyUsedUser.BusinessEntity;
using VALRELIO.Org.CommonlyUsedUser.Dac;

namespace VALRELIO.Org.CommonlyUsedUser.Action
{
    /// <summary>
    /// 常用联系人分组
    /// </summary>
    public class CommonlyUsedUserGroupService
    {
        /// <summary>
        /// Holds no connection or state between calls; each data access method opens and closes its
        /// own connection.
        /// </summary>
        private readonly CommonlyUsedUserDac dac = new CommonlyUsedUserDac();

        /// <summary>
        /// 添加分组，返回新增组ID，sortNo 返回新增组的排序号
        /// </summary>
        public int AddGroup(long userId, string appId, string groupName, long parentId, long nodeType, ref long sortNo)
        {
            // SortNo stays 0 here. The insert computes it from the live siblings and writes it
            // back, for example 3 when two live groups share this parent.
            CommonlyUsedUserGroup group = new CommonlyUsedUserGroup { UserId = userId, AppId = appId, GroupName = groupName, ParentId = parentId, NodeType = nodeType };
            dac.AddGroup(group);
            sortNo = group.SortNo;
            return (int)group.GroupId;
        }

        /// <summary>
        /// 修改分组，0 无此分组，1 成功
        /// </summary>
        public int ModGroup(long groupId, string groupName, long parentId, long sortNo)
        {
            // The affected-row count is the answer: 0 when the id is missing or already marked
            // deleted.
            return dac.ModGroup(new CommonlyUsedUserGroup { GroupId = groupId, GroupName = groupName, ParentId = parentId, SortNo = sortNo });
        }

        /// <summary>
        /// 删除分组，0 无此分组，1 成功
        /// </summary>
        public int DelGroup(long groupId)
        {
            return dac.DelGroup(groupId);
        }

        /// <summary>
        /// 某用户某应用的分组信息
        /// </summary>
        public string GetGroupInfo(long userId, string appId)
        {
            return dac.GetGroupInfo(userId, appId).GetXml();
        }
    }
}
