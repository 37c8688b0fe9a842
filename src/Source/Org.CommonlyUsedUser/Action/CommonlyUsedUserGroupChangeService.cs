/*
 * Returns, as DataSet XML, the group rows of one user and application changed since that pair's
 * previous group-change call. Each call moves its mark forward.
 */
using VALRELIO.Org.CommonlyUsedUser.Dac;

namespace VALRELIO.Org.CommonlyUsedUser.Action
{
    /// <summary>
    /// 常用联系人分组变动
    /// </summary>
    public class CommonlyUsedUserGroupChangeService
    {
        /// <summary>
        /// 上次调用以来某用户某应用的分组变动
        /// </summary>
        public string GetGroupChg(long userId, string appId)
        {
            return new CommonlyUsedUserDac().GetChange(userId, appId, 1).GetXml();
        }
    }
}
