/*
 * Per-language descriptive data for a company, held as plain auto-properties with no logic.
 * CompanyId and LanguageId are plain integers that pair this text with a company and a language,
 * and nothing here checks them.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// CompanyDesc 实体类
    /// </summary>
    public class CompanyDesc
    {
        public string Address { get; set; }
        /// <summary>
        /// Kept as a string like the other size and scale fields, so values are stored as entered
        /// with no numeric validation.
        /// </summary>
        public string AnnualSales { get; set; }
        public string Brand { get; set; }
        public string Certificate { get; set; }
        public string ExportScale { get; set; }
        public string Introduce { get; set; }
        public string Logo { get; set; }
        public string Marketplace { get; set; }
        public string MillAddress { get; set; }
        public string MillSize { get; set; }
        public string Name { get; set; }
        public string Peoples { get; set; }
        public string Products { get; set; }
        public string Summary { get; set; }
        public string Type { get; set; }
        public DateTime UpdataTime { get; set; }
        public string WebSite { get; set; }
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int LanguageId { get; set; }
    }
}
