/*
 * Plain data holder for a company record: an integer Id, three string fields and an UpdataTime
 * timestamp, with no behaviour.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Company 实体类
    /// </summary>
    public class Company
    {
        public int Id { get; set; }
        public string Postcode { get; set; }
        public string Googlemapname { get; set; }
        public string Googlemapkey { get; set; }
        public DateTime UpdataTime { get; set; }
    }
}
