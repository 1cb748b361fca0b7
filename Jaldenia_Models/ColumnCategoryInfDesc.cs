/*
 * Holds one ColumnCategoryInfDesc for IColumnCategoryInfDescService, linked by ColumnCategoryInfId
 * and LanguageId.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// ColumnCategoryInfDesc 实体类
    /// </summary>
    public class ColumnCategoryInfDesc
    {
        public int ColumnCategoryInfId { get; set; }
        public string Description { get; set; }
        public string DescriptionMark { get; set; }
        public int Id { get; set; }
        public string KeywordsMark { get; set; }
        public int LanguageId { get; set; }
        public string Summary { get; set; }
        public string Title { get; set; }
        public string TitleMark { get; set; }
        public DateTime UpdataTime { get; set; }
        /// <summary>
        /// An int, passed last to the flat AddColumnCategoryInfDesc and just before id in the flat
        /// modify.
        /// </summary>
        public int OrderNumber { get; set; }
    }
}
