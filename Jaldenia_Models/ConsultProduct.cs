/*
 * Plain link record pairing an InquiryId with a ProductId, plus a string Number and an UpdataTime
 * timestamp.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// ConsultProduct 实体类
    /// </summary>
    public class ConsultProduct
    {
        public int Id { get; set; }
        public int InquiryId { get; set; }
        public string Number { get; set; }
        public int ProductId { get; set; }
        public DateTime UpdataTime { get; set; }
    }
}
