/*
 * Static facade over the product brand service. Unlike most managers, adding a brand returns the
 * ProductBrand the service gives back instead of a bool. Modify and delete return true only for a
 * service result above zero. The lookups return the service's entity or list unchanged. One shared
 * IProductBrandService is created when the class is first used, from the factory chosen by
 * JaldeniaAbstractFactory.ChooseFactory.
 */
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;

namespace PelneTro
{
    public class ProductBrandManager
    {
        //获取操作对象
        public static IProductBrandService productBrandService = JaldeniaAbstractFactory.ChooseFactory().CreateProductBrandService();

        /// <summary>
        /// 通过ID获得实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ProductBrand GetProductBrandById(string id)
        {
            return productBrandService.GetProductBrandById(id);
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="productBrand"></param>
        /// <returns></returns>
        public static ProductBrand AddProductBrand(ProductBrand productBrand)
        {
            // Returns whatever the service returns, with no check on the result here.
            return productBrandService.AddProductBrand(productBrand);
        }

        public static ProductBrand AddProductBrand(string logo)
        {
            // Only the logo is supplied. Any other values of the new brand come from the service.
            return productBrandService.AddProductBrand(logo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="productBrand"></param>
        /// <returns></returns>
        public static bool ModifyProductBrand(ProductBrand productBrand)
        {
            // A result of 0 or less gives false.
            if (productBrandService.ModifyProductBrand(productBrand) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyProductBrand(string logo, int id)
        {
            // The logo is written to the brand whose id is given. Only a result above zero counts
            // as success.
            if (productBrandService.ModifyProductBrand(logo, id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteProductBrand(string id)
        {
            // Takes the id as a string and maps a result above zero to true.
            return productBrandService.DeleteProductBrand(id) > 0 ? true : false;
        }
        /// <summary>
        /// 查询创建静态数据
        /// </summary>
        /// <returns></returns>
        public static IList<ProductBrand> GetAllProductBrand()
        {
            return productBrandService.GetAllProductBrand();
        }

        /// <summary>
        /// 根据条件查找
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static IList<ProductBrand> GetProductBrandByWhere(string where)
        {
            // The where text is forwarded unchanged. No checking happens here.
            return productBrandService.GetProductBrandByWhere(where);
        }

        /// <summary>
        /// 更新列表
        /// </summary>
        /// <returns></returns>
        public static int ModifyProductBrandUpdateFlag()
        {
            // Returns the raw integer rather than a bool.
            return productBrandService.ModifyProductBrandUpdateFlag();
        }
    }
}
