/*
 * Hands DBHelper.Provider to LinkManServiceBase, which holds all of this class's logic.
 */
namespace ValdeVio.Mssql
{
    /// <summary>
    /// 联系人表（SQL Server，实现见 ValdeVio.LinkManServiceBase）
    /// </summary>
    public class LinkManService : LinkManServiceBase
    {
        public LinkManService()
            : base(DBHelper.Provider)
        {
        }
    }
}
