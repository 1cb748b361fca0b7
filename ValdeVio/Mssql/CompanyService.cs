/*
 * Hands DBHelper.Provider to CompanyServiceBase, which holds all of this class's logic.
 */
namespace ValdeVio.Mssql
{
    /// <summary>
    /// 公司信息表（SQL Server，实现见 ValdeVio.CompanyServiceBase）
    /// </summary>
    public class CompanyService : CompanyServiceBase
    {
        public CompanyService()
            : base(DBHelper.Provider)
        {
        }
    }
}
