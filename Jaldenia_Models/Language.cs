/*
 * Plain record describing one site language: its Directory, LanguageName, Image, ExternalLink,
 * OrderNumber and State flag. It carries both a bool _Default and an int DefaultValue, and these
 * are two separate properties set independently.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Language 实体类
    /// </summary>
    public class Language
    {
        public string Directory { get; set; }
        public string ExternalLink { get; set; }
        public int Id { get; set; }
        public string Image { get; set; }
        public string LanguageName { get; set; }
        public int OrderNumber { get; set; }
        public bool State { get; set; }
        public DateTime UpdataTime { get; set; }
        public bool _Default { get; set; }
        public int DefaultValue { get; set; }
    }
}
