/*
 * Static facade over the company description service. Insert, update and delete map the service's
 * integer result to true only when it is above zero. The lookups return the service's object or
 * list unchanged. The service is built once, when the class is first used, from the factory chosen
 * by JaldeniaAbstractFactory.ChooseFactory, and all callers share it.
 */
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;


namespace PelneTro
{
    public class CompanyDescManager
    {
        //获取操作对象
        public static ICompanyDescService companyDescService =  JaldeniaAbstractFactory.ChooseFactory().CreateCompanyDescService();

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="companyDesc"></param>
        /// <returns></returns>
        public static bool AddCompanyDesc(CompanyDesc companyDesc)
        {
            // A result of 0 or a negative value gives false. Exceptions from the service are not
            // caught.
            if (companyDescService.AddCompanyDesc(companyDesc) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="companyDesc"></param>
        /// <returns></returns>
        public static bool ModifyCompanyDesc(CompanyDesc companyDesc)
        {
            if (companyDescService.ModifyCompanyDesc(companyDesc) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteCompanyDesc(int id)
        {
            // Deletes by int id. Only a result above zero counts as success.
            if (companyDescService.DeleteCompanyDesc(id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 根据语言ID、公司ID读取公司描述信息
        /// </summary>
        /// <param name="languageId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public static CompanyDesc GetCompanyDescByLanguageIdAndCompanyId(string languageId, string companyId)
        {
            // Both keys are passed as strings and are not parsed or checked here.
            return companyDescService.GetCompanyDescByLanguageIdAndCompanyId(languageId, companyId);
        }

        /// <summary>
        /// 静态页生成查询方式
        /// </summary>
        /// <returns></returns>
        public static IList<CompanyDesc> GetCompanyDescWithoutSeo() {
            return companyDescService.GetCompanyDescWithoutSeo();
        }

        public static CompanyDesc GetCompanyByLanguageId(string languageId)
        {
            // Takes only a language id, unlike the two-key lookup above.
            return companyDescService.GetCompanyByLanguageId(languageId);
        }
    }
}
