/*
 * Data-access contract for CategoryDesc rows, each tied to a CategoryId and a LanguageId. Writes
 * take either the entity or separate values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface ICategoryDescService
    {
        int AddCategoryDesc(CategoryDesc categoryDesc);
        int AddCategoryDesc(int categoryId, int languageId, string name, string summary, string description, int orderNumber, string titleMark, string keywordsMark, string descriptionMark, string pagename, DateTime updataTime);
        int ModifyCategoryDesc(CategoryDesc categoryDesc);
        int ModifyCategoryDesc(int categoryId, int languageId, string name, string summary, string description, int orderNumber, string titleMark, string keywordsMark, string descriptionMark, string pagename, DateTime updataTime, int id);
        int DeleteCategoryDesc(CategoryDesc categoryDesc);
        int DeleteCategoryDesc(int id);
        CategoryDesc GetCategoryDescByLanguageIdAndCategoryId(string languageId, string categoryId);
        /// <summary>
        /// An int argument binds to DeleteCategoryDesc(int id), so category ids must be passed as a
        /// string to reach this overload. A bare null is ambiguous against the CategoryDesc
        /// overload and won't compile.
        /// </summary>
        int DeleteCategoryDesc(string categoryIds);
        int GetMaxOrderNumber();
        IList<CategoryDesc> GetCategoryDescWithoutSeo();
        IList<CategoryDesc> GetCategoryDescByPagename(string pagename);
        IList<CategoryDesc> GetCategoryDescBySql(string sqlStr);
    }
}
