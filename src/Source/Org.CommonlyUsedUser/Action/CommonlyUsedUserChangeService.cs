/*
 * Returns, as DataSet XML, the contact rows of one user and application changed since that pair's
 * previous contact-change call. Each call moves its mark forward.
 */
using VALRELIO.Org.CommonlyUsedUser.Dac;

namespace VALRELIO.Org.CommonlyUsedUser.Action
{
    /// <summary>
    /// 常用联系人分组人员变动
    /// </summary>
    public class CommonlyUsedUserChangeService
    {
        /// <summary>
        /// 上次调用以来某用户某应用的分组人员变动
        /// </summary>
        public string GetGroupUsrChg(long userId, string appId)
        {
            return new CommonlyUsedUserDac().GetChange(userId, appId, 2).GetXml();
        }
    }
}
