/*
 * Plain record of per-language page marks: TitleMark, KeywordsMark and DescriptionMark strings
 * keyed by LanguageId, with an UpdataTime timestamp.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// HomeMark 实体类
    /// </summary>
    public class HomeMark
    {
        public string DescriptionMark { get; set; }
        public string KeywordsMark { get; set; }
        public string TitleMark { get; set; }
        public DateTime UpdataTime { get; set; }
        public int LanguageId { get; set; }
        public int Id { get; set; }
    }
}
