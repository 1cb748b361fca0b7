/*
 * Plain visit-log record with IP, Domain, PageUrl, Referer, SearchText and TimeZone strings.
 * FirstTime and LastTime are strings while DateAdded is a DateTime, so only DateAdded carries a
 * typed time.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Statistics 实体类
    /// </summary>
    public class Statistics
    {
        public DateTime DateAdded { get; set; }
        public string Domain { get; set; }
        public string FirstTime { get; set; }
        public string IP { get; set; }
        public int Id { get; set; }
        public string LastTime { get; set; }
        public string PageUrl { get; set; }
        public string Referer { get; set; }
        public string SearchText { get; set; }
        public string TimeZone { get; set; }
    }
}
