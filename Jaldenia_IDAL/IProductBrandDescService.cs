/*
 * ProductBrandDesc rows are fetched by id, by a brand id and language id pair, or by language, and
 * can be deleted by an ids string or by brand id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IProductBrandDescService
    {
        ProductBrandDesc GetProductBrandDescById(string id);
        int AddProductBrandDesc(ProductBrandDesc productBrandDesc);
        int ModifyProductBrandDesc(ProductBrandDesc productBrandDesc);
        int DeleteProductBrandDesc(string ids);
        ProductBrandDesc GetBrandDescByBidAndLanguageId(string bid, string languageId);
        int GetMaxOrderNumber();
        /// <summary>
        /// Takes languageId as an int, while GetBrandDescByBidAndLanguageId takes it as a string.
        /// </summary>
        IList<ProductBrandDesc> GetBrandDescByLanguageId(int languageId);
        int DeleteBrandDescByBrandId(string brandId);
        IList<ProductBrandDesc> GetProductBrandDescBySql(string sqlStr);
    }
}
