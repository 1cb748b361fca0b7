/*
 * Connects the shared contact data code to DBHelper's Access provider.
 */
namespace ValdeVio.Access
{
    /// <summary>
    /// 联系人表（Access，实现见 ValdeVio.LinkManServiceBase）
    /// </summary>
    public class LinkManService : LinkManServiceBase
    {
        public LinkManService()
            : base(DBHelper.Provider)
        {
        }
    }
}
