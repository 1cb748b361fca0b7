/*
 * Binds CompanyDescServiceBase to the Access database by handing DBHelper.Provider to the base
 * constructor; it adds no members.
 */
namespace ValdeVio.Access
{
    /// <summary>
    /// 公司信息多语言表（Access，实现见 ValdeVio.CompanyDescServiceBase）
    /// </summary>
    public class CompanyDescService : CompanyDescServiceBase
    {
        public CompanyDescService()
            : base(DBHelper.Provider)
        {
        }
    }
}
