/*
 * Products are created, edited, deleted, bulk-updated and queried through an IProductService that
 * the factory creates and that every static method reads from one public field. Most writes,
 * including the bulk ones that take an id string, return true only when the service's integer
 * result is above zero. ModifyClicknum and ModifyProductUpdateFlag instead return that integer
 * unchanged. Queries forward their filter, ordering and count arguments as given.
 */
using System;
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class ProductManager
    {
        
          public static IProductService productService = JaldeniaAbstractFactory.ChooseFactory().CreateProductService();

          public static bool AddProduct(Product product)
          {
              return productService.AddProduct(product) > 0;
          }
           public static bool AddProduct(int categoryId,string type,string state,bool isShow,int clickNum,string price,string minOrder,bool updateFlag,DateTime updataTime, int brandId)
          { return productService.AddProduct(categoryId, type, state, isShow, clickNum, price, minOrder, updateFlag, updataTime,brandId) > 0; }
          
          public static bool ModifyProduct(Product product)
          { return productService.ModifyProduct(product) > 0; }

        /// <summary>
        /// The argument order differs from AddProduct: here id comes before brandId, both ints, so
        /// swapping them still compiles and sends each value into the other's place.
        /// </summary>
        public static bool ModifyProduct(int categoryId, string type, string state, bool isShow, int clickNum, string price, string minOrder, bool updateFlag, DateTime updataTime, int id, int brandId)
          { return productService.ModifyProduct(categoryId, type, state, isShow, clickNum, price, minOrder, updateFlag, updataTime, id, brandId) > 0; }           
          
          public static bool DeleteProduct(int id)
          { return productService.DeleteProduct(id) > 0; }

          public static IList<Product> GetProductByWhere(string strWhere)
          { return productService.GetProductByWhere(strWhere); }

          public static IList<Product> GetAllProduct()
          { return productService.GetAllProduct(); }

          public static Product GetProductById(string id)
          { return productService.GetProductById(id); }

          public static IList<Product> GetProductByCondition(string categoryId, string featured, string newProduct, string isShow, string order, string orderType)
          {
              return productService.GetProductByCondition(categoryId, featured, newProduct, isShow, order, orderType);
          }
          //产品操作
          public static bool DeleteAll(string ids)
          { return productService.DeleteAll(ids) > 0; }

          /// <summary>
          /// The bulk modifiers take one id string for all the products and pass it on; only
          /// ModifyUpdateFlag takes a bool, while the other three take their new value as text.
          /// </summary>
          public static bool ModifyUpdateFlag(string ids, bool flag)
          { return productService.ModifyUpdateFlag(ids, flag) > 0; }

          public static bool ModifyState(string ids, string isfeatured)
          { return productService.ModifyState(ids, isfeatured) > 0; }

          public static bool ModifyIsNew(string ids, string isnew)
          { return productService.ModifyIsNew(ids, isnew) > 0; }

          public static bool ModifyIsShow(string ids, string isshow)
          { return productService.ModifyIsShow(ids, isshow) > 0; }

          public static int GetMaxId()
          { return productService.GetMaxId(); }

          public static IList<Product> GetProductIsShowById(string ids)
          { return productService.GetProductIsShowById(ids); }

          /// <summary>
          /// The service's integer result is returned directly rather than compared with zero, so
          /// callers decide for themselves what a 0 means.
          /// </summary>
          public static int ModifyClicknum(string id)
          { return productService.ModifyClicknum(id); }

          public static int ModifyProductUpdateFlag()
          { return productService.ModifyProductUpdateFlag(); }

          /// <summary>
          /// count is forwarded along with the type, category, brand and ordering arguments and is
          /// not checked here.
          /// </summary>
          public static IList<Product> GetProductIds(string type, string categoryId, string brandId, string order, string orderValue,int count)
          { return productService.GetProductIds(type,categoryId,brandId, order, orderValue,count); }

   
        
          
    }
}
