/*
 * Per-language brand name: BrandId and LanguageId pair a Name with a brand, with an integer
 * OrderNumber.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// ProductBrandDesc 实体类
    /// </summary>
    public class ProductBrandDesc
    {
        public int BrandId { get; set; }
        public int Id { get; set; }
        public int LanguageId { get; set; }
        public string Name { get; set; }
        public int OrderNumber { get; set; }
    }
}
