/*
 * Plain record of one image tied to a ProductId, with OriginalImage, BigImage and SmallImage
 * strings and a DefultImage flag.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// ProductImage 实体类
    /// </summary>
    public class ProductImage
    {
        public string BigImage { get; set; }
        public bool DefultImage { get; set; }
        public int Id { get; set; }
        public string OriginalImage { get; set; }
        public int ProductId { get; set; }
        public string SmallImage { get; set; }
        public DateTime UpdataTime { get; set; }
    }
}
