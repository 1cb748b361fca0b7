/*
 * Product record with no LanguageId, holding brand and category ids, a click count, price and
 * minimum-order text, and display and update flags. Per-language text sits in ProductDesc, which
 * carries a ProductId.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Product 实体类
    /// </summary>
    public class Product
    {
        /// <summary>新产品默认显示（与 product.isshow 的默认值一致）</summary>
        public Product()
        {
            IsShow = true;
        }

        public int BrandId { get; set; }
        public int CategoryId { get; set; }
        public int ClickNum { get; set; }
        public int Id { get; set; }
        public bool IsShow { get; set; }
        public string Minorder { get; set; }
        /// <summary>
        /// Price is a string, so it is stored as entered with no numeric parsing.
        /// </summary>
        public string Price { get; set; }
        public string State { get; set; }
        public string Type { get; set; }
        public DateTime UpdataTime { get; set; }
        public bool UpdateFlag { get; set; }
    }
}
