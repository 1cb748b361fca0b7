/*
 * Holds one Advert as plain settable properties, the type that IAdvertService takes and returns.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Advert 实体类
    /// </summary>
    public class Advert
    {
        /// <summary>
        /// Defaults to 0 in a new instance. The flat AddAdvert takes no id, and ModifyAdvert takes
        /// it last.
        /// </summary>
        public int Id { get; set; }
        public int LanguageId { get; set; }
        public string Link { get; set; }
        public string Name { get; set; }
        public int Ordernumber { get; set; }
        public bool State { get; set; }
        public int Type { get; set; }
        public string Location { get; set; }
        public DateTime UpdataTime { get; set; }
        public string FilePath { get; set; }
    }
}
