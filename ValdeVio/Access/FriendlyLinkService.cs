/*
 * Connects the shared friendly-link data code to DBHelper's Access provider instance.
 */
namespace ValdeVio.Access
{
    /// <summary>
    /// 友情链接表（Access，实现见 ValdeVio.FriendlyLinkServiceBase）
    /// </summary>
    public class FriendlyLinkService : FriendlyLinkServiceBase
    {
        public FriendlyLinkService()
            : base(DBHelper.Provider)
        {
        }
    }
}
