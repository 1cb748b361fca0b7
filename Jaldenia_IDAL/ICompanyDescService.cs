/*
 * CompanyDesc rows support entity add and modify and delete by int id. Reads are keyed by a
 * language id, or by a language id and a company id, all passed as strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface ICompanyDescService
    {
        int AddCompanyDesc(CompanyDesc companyDesc);
        int ModifyCompanyDesc(CompanyDesc companyDesc);
        int DeleteCompanyDesc(int id);
        CompanyDesc GetCompanyDescByLanguageIdAndCompanyId(string languageId, string companyId);
        IList<CompanyDesc> GetCompanyDescWithoutSeo();
        CompanyDesc GetCompanyByLanguageId(string languageId);
    }
}
