/*
 * Plain contact-person record tied to a LanguageId, with name, company, department, address,
 * phone, Fox, email and several messenger handles, plus an OrderNumber. It has two separately set
 * timestamps, AddTime and UpdataTime, and an AutoTransPond flag, and it has no behaviour.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// LinkMan 实体类
    /// </summary>
    public class LinkMan
    {
        public DateTime AddTime { get; set; }
        public string Address { get; set; }
        public bool AutoTransPond { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string Email { get; set; }
        public string Fox { get; set; }
        public int LanguageId { get; set; }
        public string MSN { get; set; }
        public string Name { get; set; }
        public int OrderNumber { get; set; }
        public string Phone { get; set; }
        public string PostCode { get; set; }
        public string QQ { get; set; }
        public string Skype { get; set; }
        public DateTime UpdataTime { get; set; }
        public string WangWang { get; set; }
        public string Yahoo { get; set; }
        public int Id { get; set; }
    }
}
