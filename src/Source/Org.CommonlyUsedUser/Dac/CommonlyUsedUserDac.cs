/*
 * Runs each group and contact statement as parameterized MySQL on a new connection of its own.
 * Deletes only set IS_DEL, and each change to a group or contact stamps CHG_TIME. So the list
 * queries keep only IS_DEL = 0 rows, while GetChange finds rows by CHG_TIME, deleted ones
 * included.
 */
using System.Configuration;
using System.Data;
using MySqlConnector;

using VALRELIO.Org.CommonlyUsedUser.BusinessEntity;

namespace VALRELIO.Org.CommonlyUsedUser.Dac
{
    /// <summary>
    /// 常用联系人数据访问，参数依次为 @p0, @p1 …
    /// </summary>
    public class CommonlyUsedUserDac
    {
        /// <summary>
        /// 新增分组，取得新组ID和排序号（同一父节点下最大排序号加一）
        /// </summary>
        public void AddGroup(CommonlyUsedUserGroup group)
        {
            // The aggregate SELECT yields one row even with no live siblings: MAX is NULL, IFNULL
            // turns it into 0, and the sort number is 1. After live sort numbers 1 and 2 and a
            // deleted 3, the next is 3. The INSERT gives no result set, so the follow-up SELECT is
            // Tables[0].
            DataRow row = Query(@"INSERT INTO CUU_GROUP (USER_ID, APP_ID, GROUP_NAME, PARENT_ID, NODE_TYPE, SORT_NO, CHG_TIME)
                SELECT @p0, @p1, @p2, @p3, @p4, IFNULL(MAX(SORT_NO), 0) + 1, NOW(6) FROM CUU_GROUP
                WHERE USER_ID = @p0 AND APP_ID = @p1 AND PARENT_ID = @p3 AND IS_DEL = 0;
                SELECT GROUP_ID, SORT_NO FROM CUU_GROUP WHERE GROUP_ID = LAST_INSERT_ID();",
                group.UserId, group.AppId, group.GroupName, group.ParentId, group.NodeType).Tables[0].Rows[0];
            group.GroupId = (long)row["GROUP_ID"];
            group.SortNo = (long)row["SORT_NO"];
        }

        /// <summary>
        /// 修改分组，返回修改的行数
        /// </summary>
        public int ModGroup(CommonlyUsedUserGroup group)
        {
            // The sort number is stored as given and is not recomputed among the new parent's
            // siblings. A deleted group answers 0.
            return Execute("UPDATE CUU_GROUP SET GROUP_NAME = @p1, PARENT_ID = @p2, SORT_NO = @p3, CHG_TIME = NOW(6) WHERE GROUP_ID = @p0 AND IS_DEL = 0",
                group.GroupId, group.GroupName, group.ParentId, group.SortNo);
        }

        /// <summary>
        /// 删除分组（标记删除），返回删除的行数
        /// </summary>
        public int DelGroup(long groupId)
        {
            // Matching only live rows makes a second delete answer 0. The group's contacts stay
            // live; GetAllContact hides them through its join on the group.
            return Execute("UPDATE CUU_GROUP SET IS_DEL = 1, CHG_TIME = NOW(6) WHERE GROUP_ID = @p0 AND IS_DEL = 0", groupId);
        }

        /// <summary>
        /// 某用户某应用的分组
        /// </summary>
        public DataSet GetGroupInfo(long userId, string appId)
        {
            return Query(@"SELECT GROUP_ID, GROUP_NAME, PARENT_ID, NODE_TYPE, SORT_NO FROM CUU_GROUP
                WHERE USER_ID = @p0 AND APP_ID = @p1 AND IS_DEL = 0 ORDER BY PARENT_ID, SORT_NO", userId, appId);
        }

        /// <summary>
        /// 添加分组人员，已删除的恢复
        /// </summary>
        public void AddGroupUser(long groupId, long userId, long platForm)
        {
            // On a key clash, such as a repeat add or an add after a soft delete, the existing row
            // is revived with IS_DEL 0 and a new CHG_TIME instead of a row being added.
            Execute(@"INSERT INTO CUU_USER (GROUP_ID, USER_ID, PLAT_FORM, CHG_TIME) VALUES (@p0, @p1, @p2, NOW(6))
                ON DUPLICATE KEY UPDATE IS_DEL = 0, CHG_TIME = NOW(6)", groupId, userId, platForm);
        }

        /// <summary>
        /// 删除分组人员（标记删除），返回删除的行数
        /// </summary>
        public int DelGroupUser(long groupId, long userId, long platForm)
        {
            return Execute(@"UPDATE CUU_USER SET IS_DEL = 1, CHG_TIME = NOW(6)
                WHERE GROUP_ID = @p0 AND USER_ID = @p1 AND PLAT_FORM = @p2 AND IS_DEL = 0", groupId, userId, platForm);
        }

        /// <summary>
        /// 分组下的人员
        /// </summary>
        public DataSet GetGroupUser(long groupId)
        {
            return Query("SELECT GROUP_ID, USER_ID, PLAT_FORM FROM CUU_USER WHERE GROUP_ID = @p0 AND IS_DEL = 0", groupId);
        }

        /// <summary>
        /// 某用户某应用所有分组下的人员
        /// </summary>
        public DataSet GetAllContact(long userId, string appId)
        {
            return Query(@"SELECT u.GROUP_ID, u.USER_ID, u.PLAT_FORM FROM CUU_USER u JOIN CUU_GROUP g ON g.GROUP_ID = u.GROUP_ID
                WHERE g.USER_ID = @p0 AND g.APP_ID = @p1 AND g.IS_DEL = 0 AND u.IS_DEL = 0", userId, appId);
        }

        /// <summary>
        /// 上次调用以来的变动（chgType 1 分组，2 分组人员），并记下本次调用的时间
        /// </summary>
        public DataSet GetChange(long userId, string appId, int chgType)
        {
            string table = chgType == 1 ? "CUU_GROUP" : "CUU_USER";
            // @now is read once, so the SELECT covers the window from the mark, exclusive, to now,
            // inclusive, and the next mark is exactly that upper end. With no mark yet, every row
            // up to now is returned. IS_DEL is not filtered, so deletions arrive as IS_DEL 1.
            // MySqlConnector accepts the user variables @now and @mark only when the connection
            // string allows user variables.
            return Query(@"SET @now = NOW(6);
                SET @mark = (SELECT MARK_TIME FROM CUU_CHG_MARK WHERE USER_ID = @p0 AND APP_ID = @p1 AND CHG_TYPE = @p2);
                SELECT c.* FROM " + table + @" c JOIN CUU_GROUP g ON g.GROUP_ID = c.GROUP_ID WHERE g.USER_ID = @p0 AND g.APP_ID = @p1
                AND (@mark IS NULL OR c.CHG_TIME > @mark) AND c.CHG_TIME <= @now;
                REPLACE INTO CUU_CHG_MARK VALUES (@p0, @p1, @p2, @now);", userId, appId, chgType);
        }

        /// <summary>
        /// Fill adds one table per result set, named Table, Table1 and so on. It opens and closes
        /// the connection itself.
        /// </summary>
        private static DataSet Query(string sql, params object[] args)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                new MySqlDataAdapter(Command(conn, sql, args)).Fill(ds);
            }
            return ds;
        }

        private static int Execute(string sql, params object[] args)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        private static MySqlCommand Command(MySqlConnection conn, string sql, object[] args)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
            {
                // Each name is @p plus the argument's index, so args must follow placeholder
                // order. A reused placeholder, such as @p0 in AddGroup, is bound once.
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return cmd;
        }

        private static string ConnectionString
        {
            // Read on every access. A missing CommonlyUsedUser entry makes the indexer give null,
            // so this throws NullReferenceException.
            get { return ConfigurationManager.ConnectionStrings["CommonlyUsedUser"].ConnectionString; }
        }
    }
}
