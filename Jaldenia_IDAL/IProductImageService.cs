/*
 * ProductImage rows are each tied to a productId, and the flat add takes small, big and original
 * image strings plus a defultImage flag. Reads and deletes key on product id, image id, image path
 * or a productIds string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IProductImageService
    {
        int AddProductImage(ProductImage productImage);
        int AddProductImage(int productId, string smallImage, string bigImage, string originalImage, bool defultImage, DateTime updataTime);
        int ModifyProductImage(ProductImage productImage);
        int ModifyProductImage(int productId, string smallImage, string bigImage, string originalImage, bool defultImage, DateTime updataTime, int id);
        int DeleteProductImage(int id);
        /// <summary>
        /// Returns one ProductImage for a product id, while GetPImageByProductId returns a list for
        /// productIds.
        /// </summary>
        ProductImage GetProductImageByProductId(string productId);
        int DeleteProductImageByProductId(string productId);
        int DeleteProductImageAll(string productIds);
        IList<ProductImage> GetProductImageByProductIdOrId(string productId, string id);
        ProductImage GetProductImageByProductIdAndId(string productId, string id);
        int DeleteProductImageByProductAndId(string productId, string id);
        /// <summary>
        /// Returns an int for a product id. ModifyDefaultImage takes that same product id plus an
        /// image id.
        /// </summary>
        int CheckDefaultImage(string productId);
        int ModifyDefaultImage(string productId, string id);
        IList<ProductImage> GetPImageByProductId(string productIds);
        ProductImage GetProductImageByImagePath(string imagePath);
        IList<ProductImage> GetAllProductImage();
        IList<ProductImage> GetProductImageByNoDefault(string productId);
    }
}
