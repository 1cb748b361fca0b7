/*
 * Supplies DBHelper.Provider to CompanyDescServiceBase, so all behaviour comes from that shared
 * base class.
 */
namespace ValdeVio.Mssql
{
    /// <summary>
    /// 公司信息多语言表（SQL Server，实现见 ValdeVio.CompanyDescServiceBase）
    /// </summary>
    public class CompanyDescService : CompanyDescServiceBase
    {
        public CompanyDescService()
            : base(DBHelper.Provider)
        {
        }
    }
}
