/*
 * Static facade over the product description service, shared through one IProductDescService
 * created when the class is first used from JaldeniaAbstractFactory.ChooseFactory. The add, modify
 * and delete wrappers return true only for a result above zero. Query methods pass their filter,
 * sort and paging values through unchanged. GetProductDescByPagename is the one method that checks
 * its input before calling the service: an empty page name returns null without a query.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;

namespace PelneTro
{
    public class ProductDescManager
    {

         //获取操作对象
        public static IProductDescService productDescService = JaldeniaAbstractFactory.ChooseFactory().CreateProductDescService();

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="productDesc"></param>
        /// <returns></returns>
        public static bool AddProductDesc(ProductDesc productDesc)
        {
            // Zero or a negative result gives false. Exceptions from the service are not caught.
            if (productDescService.AddProductDesc(productDesc) > 0)
                return true;
            else
                return false;
        }

        public static bool AddProductDesc(int productId,
int languageId,
string name,
string summary,
string description,
int orderNumber,
string titleMark,
string keywordsMark,
string descriptionMark,
string pagename, DateTime updataTime, string filePath)
        {
            // Twelve values are passed by position. Seven of them are strings, so the order must
            // match the service's exactly, or text fields will land in the wrong columns without
            // any compile error.
            if (productDescService.AddProductDesc(productId, languageId, name, summary, description, orderNumber, titleMark, keywordsMark, descriptionMark, pagename, updataTime, filePath) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="productDesc"></param>
        /// <returns></returns>
        public static bool ModifyProductDesc(ProductDesc productDesc)
        {
            if (productDescService.ModifyProductDesc(productDesc) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyProductDesc(
int productId,
int languageId,
string name,
string summary,
string description,
int orderNumber,
string titleMark,
string keywordsMark,
string descriptionMark,
string pagename, DateTime updataTime, string filePath, int id)
        {
            // Same values as the add overload, with the record id added last after filePath.
            if (productDescService.ModifyProductDesc(productId,
 languageId,
 name,
 summary,
 description,
 orderNumber,
 titleMark,
 keywordsMark,
 descriptionMark,
 pagename, updataTime, filePath, id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteProductDesc(int id)
        {
            // Deletes by int id. Only a result above zero gives true.
            if (productDescService.DeleteProductDesc(id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 根据语言ID读取产品描述信息
        /// </summary>
        /// <param name="languageId"></param>
        /// <returns></returns>
        public static IList<ProductDesc> GetProductDescByLanguageId(string languageId)
        {
            // The language id is a string and is forwarded without parsing.
            return productDescService.GetProductDescByLanguageId(languageId);
        }
        /// <summary>
        /// 分页方法
        /// </summary>
        /// <param name="languageId"></param>
        /// <param name="pageRow"></param>
        /// <param name="currentPage"></param>
        /// <param name="name"></param>
        /// <param name="productIds"></param>
        /// <param name="order"></param>
        /// <param name="orderType"></param>
        /// <returns></returns>
        public static IList<ProductDesc> GetProductDescByPage(string languageId, int pageRow, int currentPage, string name, string productIds, string order, string orderType)
        {
            // All paging and sorting values are forwarded as they are. pageRow and currentPage are
            // not checked here, so zero or negative values reach the service unchanged.
            return productDescService.GetProductDescByPage(languageId, pageRow, currentPage, name, productIds, order, orderType);
        }
        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="languageId"></param>
        /// <param name="name"></param>
        /// <param name="productIds"></param>
        /// <param name="order"></param>
        /// <param name="orderType"></param>
        /// <returns></returns>
        public static IList<ProductDesc> GetProductDescByWhere(string languageId, string name, string productIds, string order, string orderType)
        {
            // Same filters as the paged method, but without pageRow and currentPage.
            return productDescService.GetProductDescByWhere(languageId, name, productIds, order, orderType);
        }
        /// <summary>
        /// 根据语言ID、产品ID读取产品描述信息
        /// </summary>
        /// <param name="languageId"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static ProductDesc GetProductDescByLanguageIdAndProductId(string languageId, string productId)
        {
            return productDescService.GetProductDescByLanguageIdAndProductId(languageId, productId);
        }

        /// <summary>
        /// 根据产品ID删除产品描述信息
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static bool DeleteProductDescByProductId(string productId)
        {
            // Deletes by product id rather than record id. Success means a result above zero.
            if (productDescService.DeleteProductDescByProductId(productId) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除选中
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        public static bool DeleteProductDescAll(string productIds)
        {
            // Takes a string of product ids. True if the service result is above zero.
            if (productDescService.DeleteProductDescAll(productIds) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获得最大排序数
        /// </summary>
        /// <returns></returns>
        public static int GetMaxOrderNumber() {
            // Returns the service's integer unchanged.
            return productDescService.GetMaxOrderNumber();
        }

        /// <summary>
        /// 静态页生成查询方式
        /// </summary>
        /// <returns></returns>
        public static IList<ProductDesc> GetProductDescWithoutSeo() {
            return productDescService.GetProductDescWithoutSeo();
        }

        /// <summary>
        /// 根据产品名称页面名称查询
        /// </summary>
        /// <param name="pagename"></param>
        /// <returns></returns>
        public static IList<ProductDesc> GetProductDescByPagename(string pagename) {
            // An empty string returns null without calling the service. A null pagename is not
            // equal to "", so it is still passed on.
            if (pagename == "")
                return null;
            else
                return productDescService.GetProductDescByPagename(pagename);
        }
        /// <summary>
        ///  搜索产品查询
        /// </summary>
        /// <param name="languageid"></param>
        /// <param name="words"></param>
        /// <returns></returns>
        public static IList<ProductDesc> GetProductDescByWords(string languageid, string words)
        {
            // The search words are forwarded as one string. No splitting or trimming is done here.
            return productDescService.GetProductDescByWords(languageid, words);
        }

        /// <summary>
        /// 根据产品获取描述
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="order"></param>
        /// <param name="order_value"></param>
        /// <param name="languageId"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IList<ProductDesc> GetProductDescByIdsAndLanguageId(string strWhere, string order, string order_value, string languageId, int count) {
            // strWhere, order and order_value are passed as given. count is the last argument.
            return productDescService.GetProductDescByIdsAndLanguageId(strWhere, order, order_value, languageId, count);
        }

        /// <summary>
        /// Paged variant: currentPage and rowPage choose the slice. The five-argument overload above
        /// takes a count instead.
        /// </summary>
        public static IList<ProductDesc> GetProductDescByIdsAndLanguageId(string strWhere, string order, string order_value, string languageId, int currentPage, int rowPage) {
            // Both paging values are forwarded without range checks.
            return productDescService.GetProductDescByIdsAndLanguageId(strWhere, order, order_value, languageId, currentPage, rowPage);
        }

        
    }
}
