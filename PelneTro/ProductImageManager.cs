/*
 * Static facade over the product image service, shared through one IProductImageService created
 * when the class is first used from JaldeniaAbstractFactory.ChooseFactory. Most methods forward to
 * the service. Those returning bool from a service integer report true only when it is above zero.
 * Two methods add logic of their own. CheckHaveImage reuses GetPImageByProductId and tests for a
 * non-empty list. GetProductImageByImagePath looks up only the first segment of a '|' separated
 * path string.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;


namespace PelneTro
{
    public class ProductImageManager
    {
        //获取操作对象
        public static IProductImageService productImageService = JaldeniaAbstractFactory.ChooseFactory().CreateProductImageService();

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="productImage"></param>
        /// <returns></returns>
        public static bool AddProductImage(ProductImage productImage)
        {
            // A result of 0 or less gives false. Service exceptions are not caught.
            if (productImageService.AddProductImage(productImage) > 0)
                return true;
            else
                return false;
        }

        public static bool AddProductImage(
int productId,
string smallImage,
string bigImage,
string originalImage,
bool defultImage, DateTime updataTime)
        {
            // smallImage, bigImage and originalImage are strings passed by position, so their
            // order must match the service's.
            if (productImageService.AddProductImage(
	productId,
	smallImage,
	bigImage,
	originalImage,
	defultImage, updataTime) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="productImage"></param>
        /// <returns></returns>
        public static bool ModifyProductImage(ProductImage productImage)
        {
            if (productImageService.ModifyProductImage(productImage) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyProductImage(
    int productId,
    string smallImage,
    string bigImage,
    string originalImage,
    bool defultImage, DateTime updataTime, int id)
        {
            // Same as the add overload, with the image record id passed last.
            if (productImageService.ModifyProductImage(
    	productId,
    	smallImage,
    	bigImage,
    	originalImage,
    	defultImage, updataTime, id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteProductImage(int id)
        {
            // Deletes one image by its int id.
            if (productImageService.DeleteProductImage(id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 通过产品Id查询产品图片
        /// </summary>
        /// <returns></returns>
        public static ProductImage GetProductImageByProductId(string productId)
        {
            // Returns a single ProductImage for the product, as produced by the service.
            return productImageService.GetProductImageByProductId(productId);
        }

        /// <summary>
        /// 通过productId删除
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static bool DeleteProductImageByProductId(string productId)
        {
            // Deletes by product id. Any result above zero gives true.
            return productImageService.DeleteProductImageByProductId(productId) > 0 ? true : false;
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <returns></returns>
        public static bool DeleteProductImageAll(string productIds) {
            // Takes a string of product ids. True if the service result is above zero.
            return productImageService.DeleteProductImageAll(productIds) > 0 ? true : false;
        }

        /// <summary>
        /// 依据productId与Id查询条件
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static IList<ProductImage> GetProductImageByProductIdOrId(string productId, string id) {
            // Returns a list for the pair of ids. The method below returns a single image for the
            // same kind of arguments.
            return productImageService.GetProductImageByProductIdOrId(productId, id);
        }

        /// <summary>
        /// 依据productId与Id查询
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ProductImage GetProductImageByProductIdAndId(string productId, string id)
        {
            return productImageService.GetProductImageByProductIdAndId(productId, id);
        }

        /// <summary>
        /// 依靠产品productId和Id删除相应图片
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="id"></param>
        public static bool DeleteProductImageByProductAndId(string productId, string id)
        {
            // Only a result above zero is reported as success.
            return productImageService.DeleteProductImageByProductAndId(productId, id) > 0 ? true : false;
        }

        /// <summary>
        /// 检查DefaultImage是否为空，为空则赋值
        /// </summary>
        /// <param name="productId"></param>
        public static bool CheckDefaultImage(string productId)
        {
            // Turns the service's integer into a bool using the same above-zero rule.
            return productImageService.CheckDefaultImage(productId) > 0 ? true : false;
        }

        /// <summary>
        /// 修改默认图片
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="id"></param>
        public static bool ModifyDefaultImage(string productId, string id) {
            // productId comes first and the image id second. True only for a result above zero.
            return productImageService.ModifyDefaultImage(productId, id) > 0 ? true : false;
        }

        /// <summary>
        /// 依据产品ID查找图片
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        public static IList<ProductImage> GetPImageByProductId(string productIds) {
            return productImageService.GetPImageByProductId(productIds);
        }

        /// <summary>
        /// 检测是否存在图片
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        public static bool CheckHaveImage(string productIds)
        {
            // Goes through the public wrapper rather than the service, so any replacement of
            // productImageService also affects this check.
            IList<ProductImage> images = GetPImageByProductId(productIds);
            // A null result and an empty list both give false. For example, a list holding one
            // image gives true.
            if (images != null && images.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 通过imagePath获取实体
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public static ProductImage GetProductImageByImagePath(string imagePath) { 
            string[] paths;
            // Both a null and an empty imagePath return null without calling the service.
            if (!string.IsNullOrEmpty(imagePath))
            {
                // Splitting a non-empty string gives at least one element. For example,
                // "a.jpg|b.jpg" gives ["a.jpg", "b.jpg"].
                paths = imagePath.Split('|');
                if (paths != null && paths.Length > 0)
                {
                    // Only the first segment is looked up. "a.jpg|b.jpg" queries "a.jpg", and
                    // "|b.jpg" queries an empty string.
                    return productImageService.GetProductImageByImagePath(paths[0]);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得产品所有图片
        /// </summary>
        /// <returns></returns>
        public static IList<ProductImage> GetAllProductImage(){
            // Returns the service's list unchanged.
            return productImageService.GetAllProductImage();
        }

        /// <summary>
        /// 获取所有不是默认图片的路径
        /// </summary>
        /// <returns></returns>
        public static IList<ProductImage> GetProductImageByNoDefault(string productId) {
            // Takes a single product id and returns the service's list for it.
            return productImageService.GetProductImageByNoDefault(productId);
        }
    }
}
