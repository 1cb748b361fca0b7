/*
 * ConsultProduct rows hold a productId and an inquiryId, and are listed either by an inquiry id
 * string or by an sqlStr argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IConsultProductService
    {
        int AddConsultProduct(ConsultProduct consultProduct);
        /// <summary>
        /// The flat ModifyConsultProduct repeats this parameter order and appends id.
        /// </summary>
        int AddConsultProduct(int productId, int inquiryId, string number, DateTime updataTime);
        int ModifyConsultProduct(ConsultProduct consultProduct);
        int ModifyConsultProduct(int productId, int inquiryId, string number, DateTime updataTime, int id);
        int DeleteConsultProduct(int id);
        IList<ConsultProduct> GetConsultProductByInquiryid(string inquiryid);
        IList<ConsultProduct> GetConsultProductBySql(string sqlStr);
    }
}
