/*
 * Exposes the contact group and group member operations as SOAP web methods, each forwarding to
 * exactly one action service call. Every method builds its own logger and service instance, so
 * calls share no state through this class. Data goes back to the caller through ref parameters,
 * while the int return is only a status. The status starts at 0 and stays 0 whenever the action
 * throws, because each method logs the exception and swallows it instead of letting it reach the
 * SOAP caller. A debug trace with the inputs and outcome is written only after the action has
 * returned.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;

using VALRELIO.Org.CommonlyUsedUser.Action;
using VALRELIO.Org.CommonlyUsedUser.Dac;
using VALRELIO.Org.CommonlyUsedUser.BusinessEntity;
using System.Security.Cryptography;
using System.Web.Security;

using VALRELIO.Runtime.Common.Logging;

namespace VALRELIO.Org.CommonlyUsedUser
{
    /// <summary>
    /// CUUService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://services.example/valrelio/services/commonlyuseduser/webservices")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]

    public class CUUService : System.Web.Services.WebService
    {


        /// <summary>
        /// 添加一条常用联系人分组
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="appId">应用ID</param>
        /// <param name="groupName">分组名称</param>
        /// <param name="parentId">父节点ID，用于维护树形目录结构</param>
        /// <param name="nodeType">节点类型，文件夹，叶子节点</param>
        /// <param name="NewRecID">返回新增组ID</param>
        /// <param name="sortNo">新增组的排序号</param>
        /// <returns>0 失败，1成功 </returns>


        [WebMethod(Description = "添加一条常用联系人分组")]
        public int AddCommonlyUsedUserGroup(long userId, string appId, string groupName, long parentId, long nodeType,
                                                    ref long NewRecID, ref long sortNo)
        {

            // The logger is obtained with the action service's type rather than this class's type,
            // so entries are keyed by the group service.
            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserGroupService));
            CommonlyUsedUserGroupService actionService = new CommonlyUsedUserGroupService();
            int ret = 0;

            try
            {
                // NewRecID is assigned only if AddGroup returns, so on an exception the caller
                // gets back the id it sent along with status 0. sortNo is handed on by ref, so
                // whatever AddGroup writes into it goes back to the caller too.
                NewRecID = actionService.AddGroup(userId, appId, groupName, parentId, nodeType, ref sortNo);
                // C# forbids using a ref parameter inside a lambda, so the new id is copied into a
                // local for the trace callback, where it fills the placeholder labelled ret.
                long mNewRecID = NewRecID;
                // Success here is 1 whenever AddGroup returns, whatever id it produced.
                ret = 1;
                // The trace text is supplied through a callback that receives a format function m,
                // and the arguments fill {0} to {5} in order.
                logger.WriteTraceLog(LogLevel.Debug, m =>
                {
                    m("常用联系人分组，添加常用联系人分组 :userId={0},appId={1},groupName={2}, parentId = {3},nodeType={4},ret={5}", userId, appId, groupName, parentId, nodeType, mNewRecID);
                });

            }
            catch (Exception ex)
            {
                // The exception ends here, so the caller sees only status 0 with no error detail.
                logger.WriteExceptionLog(ex, "常用联系人分组，添加常用联系人分组 exception");
            }

            return ret;

        }

        /// <summary>
        /// 修改一条常用联系人分组
        /// </summary>        
        /// <param name="groupId">常用联系人分组ID</param>
        /// <param name="groupName">分组名称</param>
        /// <param name="parentId">父节点ID</param>
        /// <param name="sortNo">排序号</param>
        /// <returns>0 失败，1成功 </returns>

        [WebMethod(Description = "修改一条常用联系人分组")]
        public int ModifyCommonlyUsedUserGroup(long groupId, string groupName, long parentId, long sortNo)
        {


            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserGroupService));
            CommonlyUsedUserGroupService actionService = new CommonlyUsedUserGroupService();
            int ret = 0;

            try
            {
                // Unlike the add method, the status is passed through unchanged from ModGroup, and
                // 0 can mean either an exception or whatever ModGroup itself returns for a failed
                // update.
                ret = actionService.ModGroup(groupId, groupName, parentId, sortNo);
                logger.WriteTraceLog(LogLevel.Debug, m =>
                {
                    m("常用联系人分组，修改常用联系人分组 :groupId={0},groupName={1},parentId={2}, sortNo = {3},ret={4}", groupId, groupName, parentId, sortNo, ret);
                });

            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex, "常用联系人分组，修改常用联系人分组 exception");
            }

            return ret;

        }

        /// <summary>
        /// 删除一条常用联系人分组
        /// </summary>        
        /// <param name="groupId">常用联系人分组ID</param>
        /// <returns>0 失败，1成功 </returns>

        [WebMethod(Description = "删除一条常用联系人分组")]
        public int DeleteCommonlyUsedUserGroup(long groupId)
        {


            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserGroupService));
            CommonlyUsedUserGroupService actionService = new CommonlyUsedUserGroupService();
            int ret = 0;

            try
            {
                // The status comes straight from DelGroup, and an exception leaves it at 0.
                ret = actionService.DelGroup(groupId);
                logger.WriteTraceLog(LogLevel.Debug, m =>
                {
                    m("常用联系人分组，删除常用联系人分组 :groupId={0},ret={1}", groupId, ret);
                });
            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex, "常用联系人分组，删除常用联系人分组 exception");
            }

            return ret;

        }

        /// <summary>
        /// 根据用户ID，应用ID 返回常用联系人分组信息
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="appId">应用ID</param>
        /// <param name="Ret">返回认创建的常用联系人分组信息</param>

        [WebMethod(Description = "根据用户ID，应用ID 返回常用联系人分组信息")]
        public int GetCommonlyUsedUserGroupInfo(long userId, string appId, ref string Ret)
        {


            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserGroupService));
            CommonlyUsedUserGroupService actionService = new CommonlyUsedUserGroupService();
            int ret = 0;

            try
            {
                // Ret is written only when GetGroupInfo completes, so if it throws the caller's
                // string comes back as sent, with status 0.
                Ret = actionService.GetGroupInfo(userId, appId);
                // Ret is a ref parameter that the trace lambda cannot capture, so the returned
                // text is copied first and logged in full as ret.
                string mret = Ret;
                ret = 1;
                 logger.WriteTraceLog(LogLevel.Debug, m =>
                  {
                      m("常用联系人分组，获取常用联系人分组信息 :userId={0},appId={1},ret={2}", userId, appId, mret);
                  });                                            
            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex, "常用联系人分组，获取常用联系人分组信息 exception");
            }


            return ret;
        }

        /// <summary>
        /// 根据用户ID，应用ID 返回常用联系人分组变动信息
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="appId">应用ID</param>
        /// <param name="Ret">当前调用该服务之前和上次调用该服务之间 的常用联系人分组变动信息</param>

        [WebMethod(Description = "根据用户ID，应用ID 返回常用联系人分组变动信息")]
        public int GetCommonlyUsedUserGroupChg(long userId, string appId, ref string Ret)
        {


            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserGroupChangeService));
            CommonlyUsedUserGroupChangeService actionService = new CommonlyUsedUserGroupChangeService();
            int ret = 0;

            try
            {
                // This follows the same pattern as the group info call but goes to the group
                // change service; its returned text is also copied for the trace.
                Ret = actionService.GetGroupChg(userId, appId);
                string mret = Ret;
                ret = 1;
                logger.WriteTraceLog(LogLevel.Debug, m =>
                {
                    m("常用联系人分组，获取常用联系人分组变动信息 :userId={0},appId={1},ret={2}", userId, appId, mret);
                });
            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex, "常用联系人分组，获取常用联系人分组变动信息 exception");
            }


            return ret;
        }




        /// <summary>
        /// 添加一条常用联系人分组人员
        /// </summary>        
        /// <param name="groupId">常用联系人分组ID</param>
        /// <param name="userId">被加用户ID</param>
        /// <param name="platForm">平台</param>

        [WebMethod(Description = "添加一条常用联系人分组人员")]
        public int AddCommonlyUsedUser(long groupId, long userId, long platForm)
        {


            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserService));
            CommonlyUsedUserService actionService = new CommonlyUsedUserService();
            int ret = 0;

            try
            {
                // The status is AddGroupUser's own return value, with platForm passed alongside
                // groupId and userId.
                ret = actionService.AddGroupUser(groupId, userId, platForm);
                logger.WriteTraceLog(LogLevel.Debug, m =>
                {
                    m("常用联系人分组，添加常用联系人分组人员 :groupId={0},userId={1},platForm={2},ret={3}", groupId, userId, platForm, ret);
                });
            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex, "常用联系人分组，添加一条常用联系人分组人员 exception");
            }

            return ret;

        }


        /// <summary>
        /// 删除一条常用联系人分组人员
        /// </summary>        
        /// <param name="groupId">常用联系人分组ID</param>
        /// <param name="userId">被加用户ID</param>
        /// <param name="platForm">平台</param>

        [WebMethod(Description = "删除一条常用联系人分组人员")]
        public int DeleteCommonlyUsedUser(long groupId, long userId, long platForm)
        {


            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserService));
            CommonlyUsedUserService actionService = new CommonlyUsedUserService();
            int ret = 0;

            try
            {
                // Removal is keyed on the same three values used for adding: groupId, userId and
                // platForm.
                ret = actionService.DelGroupUser(groupId, userId, platForm);
                logger.WriteTraceLog(LogLevel.Debug, m =>
                {
                    m("常用联系人分组，删除一条常用联系人分组人员 :groupId={0},userId={1},platForm={2},ret={3}", groupId, userId, platForm, ret);
                });
            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex, "常用联系人分组，删除一条常用联系人分组人员 exception");
            }

            return ret;

        }

        /// <summary>
        /// 根据分组ID 返回常用联系人分组人员
        /// </summary>
        /// <param name="groupId">常用联系人分组ID</param>
        /// <param name="Ret">分组ID 下面的常用联系人</param>

        [WebMethod(Description = "根据分组ID 返回常用联系人分组人员")]
        public int GetCommonlyUsedUser(long groupId, ref string Ret)
        {

            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserService));
            CommonlyUsedUserService actionService = new CommonlyUsedUserService();
            int ret = 0;

            try
            {
                // No local copy of Ret is needed because the trace records only the status, not
                // the returned member list.
                Ret = actionService.GetGroupUser(groupId);
                // The status is set to 1 only after GetGroupUser returns, so the trace always
                // shows 1.
                ret = 1;
                logger.WriteTraceLog(LogLevel.Debug, m =>
                {
                    m("常用联系人分组，获取常用联系人分组人员 :groupId={0},ret={1}", groupId, ret);
                });
            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex, "常用联系人分组，获取常用联系人分组人员 exception");
            }

            return ret;




        }


        /// <summary>
        /// 返回某个人员某个应用下面的所有常用联系人
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="appId">应用ID</param>
        /// <param name="Ret">某个人员某个应用下面的所有常用联系人</param>
        [WebMethod(Description = "返回某个人员某个应用下面的所有常用联系人")]
        public int GetAllCommonlyUsedUser(long userId, string appId, ref string Ret)
        {


            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserService));
            CommonlyUsedUserService actionService = new CommonlyUsedUserService();
            int ret = 0;

            try
            {
                // Ret holds the contacts for the user and app pair only if GetAllContact returns;
                // on an exception it keeps the caller's value.
                Ret = actionService.GetAllContact(userId, appId);
                // As in GetCommonlyUsedUser, the trace logs the status 1 rather than the contact
                // text, so the lambda captures no ref parameter.
                ret = 1;
                logger.WriteTraceLog(LogLevel.Debug, m =>
                {
                    m("常用联系人分组，获取某个人员某个应用下面的所有常用联系人 :userId={0},appId={1},ret={2}", userId, appId, ret);
                });
            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex, "常用联系人分组，获取某个人员某个应用下面的所有常用联系人 exception");
            }

            return ret;

        }

        /// <summary>
        /// 返回某个人员某个应用下面的常用联系人变化
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="appId">应用ID</param>
        /// <param name="Ret">当前调用该服务之前和上次调用该服务之间某个人员某个应用下面的所有常用联系人</param>

        [WebMethod(Description = " 根据用户ID，应用ID 返回常用联系人分组人员变动信息")]
        public int GetCommonlyUsedUserChg(long userId, string appId, ref string Ret)
        {

            IGTPLog logger = VALRELIOLogManager.GetLogger(typeof(CommonlyUsedUserChangeService));
            CommonlyUsedUserChangeService actionService = new CommonlyUsedUserChangeService();
            int ret = 0;

            try
            {
                // Member changes come from a separate change service from the one used for group
                // changes in GetCommonlyUsedUserGroupChg, and Ret is left as sent if the call
                // throws.
                Ret = actionService.GetGroupUsrChg(userId, appId);
                ret = 1;
                logger.WriteTraceLog(LogLevel.Debug, m =>
                {
                    // Only the status is logged here, so the change data itself never appears in
                    // the trace.
                    m("常用联系人分组，获取返回常用联系人分组人员变动信息 :userId={0},appId={1},ret={2}", userId, appId, ret);
                });
            }
            catch (Exception ex)
            {
                logger.WriteExceptionLog(ex, "常用联系人分组，获取返回常用联系人分组人员变动信息 exception");
            }

            return ret;

        }



    }
}
