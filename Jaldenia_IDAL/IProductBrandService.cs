/*
 * ProductBrand records have flat add and modify overloads that take only a logo, alongside the
 * entity forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IProductBrandService
    {
        ProductBrand GetProductBrandById(string id);
        /// <summary>
        /// Returns a ProductBrand, while ModifyProductBrand and DeleteProductBrand return int.
        /// </summary>
        ProductBrand AddProductBrand(ProductBrand productBrand);
        ProductBrand AddProductBrand(string logo);
        int ModifyProductBrand(ProductBrand productBrand);
        int ModifyProductBrand(string logo, int id);
        int DeleteProductBrand(string id);
        IList<ProductBrand> GetAllProductBrand();
        IList<ProductBrand> GetProductBrandByWhere(string where);
        int ModifyProductBrandUpdateFlag();
    }
}
