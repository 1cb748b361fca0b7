/*
 * Per-language product text keyed by ProductId and LanguageId: Name, Summary, Description and the
 * three page marks TitleMark, KeywordsMark and DescriptionMark, plus Pagename, FilePath and an
 * OrderNumber. It holds data only and makes no checks.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// ProductDesc 实体类
    /// </summary>
    public class ProductDesc
    {
        public string Description { get; set; }
        public string DescriptionMark { get; set; }
        public string FilePath { get; set; }
        public int Id { get; set; }
        public string KeywordsMark { get; set; }
        public int LanguageId { get; set; }
        public string Name { get; set; }
        public int OrderNumber { get; set; }
        public string Pagename { get; set; }
        public int ProductId { get; set; }
        public string Summary { get; set; }
        public string TitleMark { get; set; }
        public DateTime UpdataTime { get; set; }
    }
}
