/*
 * Static facade over the consult product service. Each add, modify and delete method calls the one
 * shared IConsultProductService and reports true only when the service returns a number above
 * zero. The single lookup returns the service's list unchanged. The service instance is created
 * once, when the class is first used, from the factory that JaldeniaAbstractFactory.ChooseFactory
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;


namespace PelneTro
{
    public class ConsultProductManager
    {

        //获取操作对象
        public static IConsultProductService consultProductService = JaldeniaAbstractFactory.ChooseFactory().CreateConsultProductService();


        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="consultProduct"></param>
        /// <returns></returns>
        public static bool AddConsultProduct(ConsultProduct consultProduct)
        {
            // Zero or a negative result gives false. Service exceptions reach the caller.
            if (consultProductService.AddConsultProduct(consultProduct) > 0)
                return true;
            else
                return false;
        }

        public static bool AddConsultProduct(
int productId,
int inquiryId,
string number, DateTime updataTime)
        {
            // productId and inquiryId are both int and passed by position, so swapping them would
            // compile but send each value to the other parameter.
            if (consultProductService.AddConsultProduct(
	productId,
	inquiryId,
	number, updataTime) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="consultProduct"></param>
        /// <returns></returns>
        public static bool ModifyConsultProduct(ConsultProduct consultProduct)
        {
            if (consultProductService.ModifyConsultProduct(consultProduct) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyConsultProduct(
        int productId,
        int inquiryId,
        string number, DateTime updataTime, int id)
        {
            // Same arguments as the add overload, plus the id of the record to change, given last.
            if (consultProductService.ModifyConsultProduct(
    	productId,
    	inquiryId,
    	number, updataTime, id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteConsultProduct(int id)
        {
            if (consultProductService.DeleteConsultProduct(id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 根据询盘ID读取关联产品
        /// </summary>
        /// <param name="inquiryid"></param>
        /// <returns></returns>
        public static IList<ConsultProduct> GetConsultProductByInquiryid(string inquiryid) {
            // The inquiry id is given as a string and forwarded without parsing.
            return consultProductService.GetConsultProductByInquiryid(inquiryid);
        }
    }
}
