/*
 * Holds one CategoryDesc, the row type of ICategoryDescService, linked to a Category by CategoryId
 * and to a language by LanguageId.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// CategoryDesc 实体类
    /// </summary>
    public class CategoryDesc
    {
        public int Id { get; set; }
        /// <summary>
        /// Spelled KeyWordsMark, while the flat AddCategoryDesc parameter is keywordsMark and
        /// ColumnCategoryInfDesc uses KeywordsMark.
        /// </summary>
        public string KeyWordsMark { get; set; }
        public int LanguageId { get; set; }
        public string Name { get; set; }
        public int OrderNumber { get; set; }
        public string Summary { get; set; }
        public string TitleMark { get; set; }
        public DateTime UpdataTime { get; set; }
        public int CategoryId { get; set; }
        public string Description { get; set; }
        public string DescriptionMark { get; set; }
        public string Pagename { get; set; }
    }
}
