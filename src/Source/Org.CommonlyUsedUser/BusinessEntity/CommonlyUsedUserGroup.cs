/*
 * Carries one group row between the services and the data access. AddGroup reads UserId through
 * NodeType and fills GroupId and SortNo back in.
 */
namespace VALRELIO.Org.CommonlyUsedUser.BusinessEntity
{
    /// <summary>
    /// 常用联系人分组
    /// </summary>
    public class CommonlyUsedUserGroup
    {
        public long GroupId { get; set; }
        public long UserId { get; set; }
        public string AppId { get; set; }
        public string GroupName { get; set; }
        public long ParentId { get; set; }
        public long NodeType { get; set; }
        public long SortNo { get; set; }
    }
}
