/*
 * Brand descriptions are read and written through an IProductBrandDescService that the factory
 * creates and that every static method shares. Unlike the other managers, the string-based add and
 * modify build a ProductBrandDesc themselves, parsing the text arguments into numbers, and then
 * call the same service methods as the object overloads. All writes return true only when the
 * service's integer result is above zero.
 */
using System;
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class ProductBrandDescManager
    {

        public static IProductBrandDescService productBrandDescService = JaldeniaAbstractFactory.ChooseFactory().CreateProductBrandDescService();

        public static ProductBrandDesc GetProductBrandDescById(string id)
        { return productBrandDescService.GetProductBrandDescById(id); }

        public static bool AddProductBrandDesc(ProductBrandDesc productBrandDesc)
        {
            return productBrandDescService.AddProductBrandDesc(productBrandDesc) > 0;
        }

        

        public static bool AddProductBrandDesc(string brandId, string languageId, string name, string ordernumber)
        {
            ProductBrandDesc productBrandDesc = new ProductBrandDesc();
            // Convert.ToInt16 parses each text as a 16-bit number: a null string becomes 0, text
            // that is not a number throws FormatException, and a value outside -32768 to 32767,
            // such as "40000", throws OverflowException before anything is saved.
            productBrandDesc.BrandId = Convert.ToInt16(brandId);
            productBrandDesc.LanguageId = Convert.ToInt16(languageId);
            productBrandDesc.Name = name;
            productBrandDesc.OrderNumber = Convert.ToInt16(ordernumber);
            return productBrandDescService.AddProductBrandDesc(productBrandDesc) > 0; 
        }

        public static bool ModifyProductBrandDesc(ProductBrandDesc productBrandDesc)
        { return productBrandDescService.ModifyProductBrandDesc(productBrandDesc) > 0; }

        public static bool ModifyProductBrandDesc(string brandId, string languageId, string name, string ordernumber,string id)
        {
            // Loading the stored record first keeps any fields not set below. If no record matches
            // id, the next line throws NullReferenceException, and id itself is parsed again for
            // the Id field under the same 16-bit limits.
            ProductBrandDesc productBrandDesc = GetProductBrandDescById(id);
            productBrandDesc.BrandId = Convert.ToInt16(brandId);
            productBrandDesc.LanguageId = Convert.ToInt16(languageId);
            productBrandDesc.Name = name;
            productBrandDesc.OrderNumber = Convert.ToInt16(ordernumber);
            productBrandDesc.Id = Convert.ToInt16(id);
            return productBrandDescService.ModifyProductBrandDesc(productBrandDesc) > 0; 
        }

        public static bool DeleteProductBrandDesc(string ids)
        { return productBrandDescService.DeleteProductBrandDesc(ids) > 0; }

        public static ProductBrandDesc GetBrandDescByBidAndLanguageId(string bid, string languageId)
        { return productBrandDescService.GetBrandDescByBidAndLanguageId(bid, languageId); }

        public static int GetMaxOrderNumber()
        { return productBrandDescService.GetMaxOrderNumber(); }

        public static IList<ProductBrandDesc> GetBrandDescByLanguageId(int languageId)
        {
            return productBrandDescService.GetBrandDescByLanguageId(languageId);
        }

        public static bool DeleteBrandDescByBrandId(string brandId)
        {
            return productBrandDescService.DeleteBrandDescByBrandId(brandId) > 0;
        }

    }
}
