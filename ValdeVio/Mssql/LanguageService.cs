/*
 * Hands DBHelper.Provider to LanguageServiceBase, which holds all of this class's logic.
 */
namespace ValdeVio.Mssql
{
    /// <summary>
    /// 语言表（SQL Server，实现见 ValdeVio.LanguageServiceBase）
    /// </summary>
    public class LanguageService : LanguageServiceBase
    {
        public LanguageService()
            : base(DBHelper.Provider)
        {
        }
    }
}
