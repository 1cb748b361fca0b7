/*
 * Binds CompanyServiceBase to the Access database by passing DBHelper.Provider to its constructor;
 * no members of its own.
 */
namespace ValdeVio.Access
{
    /// <summary>
    /// 公司信息表（Access，实现见 ValdeVio.CompanyServiceBase）
    /// </summary>
    public class CompanyService : CompanyServiceBase
    {
        public CompanyService()
            : base(DBHelper.Provider)
        {
        }
    }
}
