/*
 * Plain link record tied to a LanguageId, with Name, Url, Logo, an integer OrderNumber and an
 * UpdataTime timestamp.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// FriendlyLink 实体类
    /// </summary>
    public class FriendlyLink
    {
        public int LanguageId { get; set; }
        public string Logo { get; set; }
        public string Name { get; set; }
        public int OrderNumber { get; set; }
        public DateTime UpdataTime { get; set; }
        public string Url { get; set; }
        public int Id { get; set; }
    }
}
