/*
 * Connects the shared language data code to DBHelper's Access provider instance.
 */
namespace ValdeVio.Access
{
    /// <summary>
    /// 语言表（Access，实现见 ValdeVio.LanguageServiceBase）
    /// </summary>
    public class LanguageService : LanguageServiceBase
    {
        public LanguageService()
            : base(DBHelper.Provider)
        {
        }
    }
}
