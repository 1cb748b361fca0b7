/*
 * Plain tag record tied to a LanguageId, with a Name, a Url and an integer OrderNumber.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// TagList 实体类
    /// </summary>
    public class TagList
    {
        public int Id { get; set; }
        public int LanguageId { get; set; }
        public string Name { get; set; }
        public int OrderNumber { get; set; }
        public string Url { get; set; }
    }
}
