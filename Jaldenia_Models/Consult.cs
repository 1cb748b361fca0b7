/*
 * Plain record of one submitted consultation: sender details, a Theme and Content, the IpAddress
 * and WebSite it came from, and a State flag. ProductId is a string here, unlike the integer
 * ProductId in ConsultProduct.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Consult 实体类
    /// </summary>
    public class Consult
    {
        public string Address { get; set; }
        public string Company { get; set; }
        public string Content { get; set; }
        public int CountryId { get; set; }
        public string Email { get; set; }
        public string Fox { get; set; }
        public int Id { get; set; }
        public string IpAddress { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string ProductId { get; set; }
        public int Sex { get; set; }
        public bool State { get; set; }
        public string Theme { get; set; }
        public DateTime UpdataTime { get; set; }
        public string WebSite { get; set; }
    }
}
