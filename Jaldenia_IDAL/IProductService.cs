/*
 * Product records each carry a categoryId and a brandId. Writes take the entity or separate
 * values, batch changes take an ids string, and reads filter by conditions, where text, ids or
 * sqlStr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IProductService
    {
        int AddProduct(Product product);
        int AddProduct(int categoryId, string type, string state, bool isShow, int clickNum, string price, string minOrder, bool updateFlag, DateTime updataTime, int brandId);
        int ModifyProduct(Product product);
        /// <summary>
        /// Puts id before brandId, unlike the other flat Modify methods, which end with id. Both
        /// are int, so swapping them still compiles.
        /// </summary>
        int ModifyProduct(int categoryId, string type, string state, bool isShow, int clickNum, string price, string minOrder, bool updateFlag, DateTime updataTime, int id, int brandId);
        int DeleteProduct(int id);
        IList<Product> GetProductByWhere(string strWhere);
        IList<Product> GetAllProduct();
        Product GetProductById(string id);
        IList<Product> GetProductByCondition(string categoryId, string featured, string newProduct, string isShow, string order, string orderType);
        int DeleteAll(string ids);
        /// <summary>
        /// Sets the flag for the given ids string, while ModifyProductUpdateFlag takes no
        /// arguments.
        /// </summary>
        int ModifyUpdateFlag(string ids, bool flag);
        int ModifyState(string ids, string isfeatured);
        int ModifyIsNew(string ids, string isnew);
        int ModifyIsShow(string ids, string isshow);
        int GetMaxId();
        IList<Product> GetProductIsShowById(string ids);
        int ModifyClicknum(string id);
        int ModifyProductUpdateFlag();
        IList<Product> GetProductIds(string type, string categoryId, string brandId, string order, string orderValue, int count);
        IList<Product> GetProductBySql(string sqlStr);
    }
}
