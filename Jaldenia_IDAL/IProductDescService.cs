/*
 * Data access for ProductDesc rows, each tied to a productId and a languageId. Writes take the
 * entity or separate values, and reads filter by language, page, name, product ids, pagename,
 * words, or a strWhere with ordering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IProductDescService
    {
        int AddProductDesc(ProductDesc productDesc);
        /// <summary>
        /// Ends with filePath after updataTime. The flat ModifyProductDesc keeps that order and
        /// appends id.
        /// </summary>
        int AddProductDesc(int productId, int languageId, string name, string summary, string description, int orderNumber, string titleMark, string keywordsMark, string descriptionMark, string pagename, DateTime updataTime, string filePath);
        int ModifyProductDesc(ProductDesc productDesc);
        int ModifyProductDesc(int productId, int languageId, string name, string summary, string description, int orderNumber, string titleMark, string keywordsMark, string descriptionMark, string pagename, DateTime updataTime, string filePath, int id);
        int DeleteProductDesc(int id);
        IList<ProductDesc> GetProductDescByLanguageId(string languageId);
        /// <summary>
        /// Takes pageRow before currentPage, the reverse of IConsultService.GetConsultByPage. Both
        /// are int, so swapped arguments still compile without warning.
        /// </summary>
        IList<ProductDesc> GetProductDescByPage(string languageId, int pageRow, int currentPage, string name, string productIds, string order, string orderType);
        IList<ProductDesc> GetProductDescByWhere(string languageId, string name, string productIds, string order, string orderType);
        ProductDesc GetProductDescByLanguageIdAndProductId(string languageId, string productId);
        int DeleteProductDescByProductId(string productId);
        int DeleteProductDescAll(string productIds);
        int GetMaxOrderNumber();
        IList<ProductDesc> GetProductDescWithoutSeo();
        IList<ProductDesc> GetProductDescByPagename(string pagename);
        IList<ProductDesc> GetProductDescByWords(string languageid, string words);
        /// <summary>
        /// This overload ends with count, the next one with currentPage and rowPage; arity alone
        /// selects between them.
        /// </summary>
        IList<ProductDesc> GetProductDescByIdsAndLanguageId(string strWhere, string order, string order_value, string languageId, int count);
        IList<ProductDesc> GetProductDescByIdsAndLanguageId(string strWhere, string order, string order_value, string languageId, int currentPage, int rowPage);
    }
}
