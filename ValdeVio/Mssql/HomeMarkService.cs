/*
 * Binds the shared home-page mark base class to SQL Server by passing DBHelper.Provider to its
 * constructor.
 */
namespace ValdeVio.Mssql
{
    /// <summary>
    /// 首页搜索引擎标识（标题、关键字、描述）表，每种语言一条（SQL Server，实现见 ValdeVio.HomeMarkServiceBase）
    /// </summary>
    public class HomeMarkService : HomeMarkServiceBase
    {
        public HomeMarkService()
            : base(DBHelper.Provider)
        {
        }
    }
}
