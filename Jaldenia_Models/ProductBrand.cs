/*
 * Plain brand record: Id, a Logo string and an UpdateFlag; per-language names sit in
 * ProductBrandDesc.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// ProductBrand 实体类
    /// </summary>
    public class ProductBrand
    {
        public int Id { get; set; }
        public string Logo { get; set; }
        public bool UpdateFlag { get; set; }
    }
}
