/*
 * Binds the shared friendly-link base class to SQL Server by passing DBHelper.Provider into its
 * constructor.
 */
namespace ValdeVio.Mssql
{
    /// <summary>
    /// 友情链接表（SQL Server，实现见 ValdeVio.FriendlyLinkServiceBase）
    /// </summary>
    public class FriendlyLinkService : FriendlyLinkServiceBase
    {
        public FriendlyLinkService()
            : base(DBHelper.Provider)
        {
        }
    }
}
