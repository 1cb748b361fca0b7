/*
 * Holds one ColumnCategoryDesc for IColumnCategoryDescService, linked by ColumnCategoryId and
 * LanguageId.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// ColumnCategoryDesc 实体类
    /// </summary>
    public class ColumnCategoryDesc
    {
        public int ColumnCategoryId { get; set; }
        public string Description { get; set; }
        public string DescriptionMark { get; set; }
        public string ExternalLinks { get; set; }
        public int Id { get; set; }
        public string KeyWordsMark { get; set; }
        public int LanguageId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// A double, unlike the int OrderNumber on CategoryDesc and ColumnCategoryInfDesc; the
        /// service's GetMaxOrderNumber returns a string.
        /// </summary>
        public double OrderNumber { get; set; }
        public string TitleMark { get; set; }
        public DateTime UpdataTime { get; set; }
    }
}
