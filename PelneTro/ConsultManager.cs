/*
 * Consultation records are saved, changed, deleted and queried through an IConsultService that the
 * factory provides and that every static method shares through one public field. The write methods
 * turn the service's integer result into true when it is above zero. The query methods, including
 * paging, counting, date-range and per-country lookups, return the service's lists or object
 * unchanged, and GetMaxId returns its integer as given.
 */
using System;
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class ConsultManager
    {
        
          public static IConsultService consultService = JaldeniaAbstractFactory.ChooseFactory().CreateConsultService();
      
          public static bool AddConsult(Consult consult){
             return consultService.AddConsult(consult)>0;
          
          } 
            /// <summary>
            /// The fifteen values are forwarded in declaration order; the modify overload takes the
            /// same fifteen followed by id, so the two calls line up position by position.
            /// </summary>
            public static bool AddConsult(string productId,string theme,string content, string company, string name, int sex, string email, string phone, string fox, int countryId, string address, string website, string ipAddress, bool state, DateTime updataTime)
            { return consultService.AddConsult(productId, theme, content, company, name, sex, email, phone, fox, countryId, address, website, ipAddress, state, updataTime) > 0; }

          
          public static bool ModifyConsult(Consult consult){
              
                 return    consultService.ModifyConsult(consult)>0;
          
          }
            public static bool ModifyConsult(string productId, string theme,string content, string company, string name, int sex, string email, string phone, string fox, int countryId, string address, string website, string ipAddress, bool state, DateTime updataTime, int id)
            { return consultService.ModifyConsult(productId, theme, content, company, name, sex, email, phone, fox, countryId, address, website, ipAddress, state, updataTime, id) > 0; }
          
          public static bool DeleteConsult(int id){
                return   consultService.DeleteConsult( id)>0;
            
            }

          /// <summary>
          /// The where clause is passed through unchanged.
          /// </summary>
          public static IList<Consult> GetConsultByWhere(string strWhere)
          { return consultService.GetConsultByWhere(strWhere); }
          //询盘管理分页
          public static IList<Consult> GetConsultByPage(int currentPage, int rowPage, string condition, string searchtxt)
          {
              // The page number, page size, condition and search text pass through unchanged, with
              // no range or emptiness checks here.
              return consultService.GetConsultByPage(currentPage, rowPage, condition, searchtxt);
          }

          /// <summary>
          /// This returns a list rather than a number, and it takes the same condition and search
          /// text as the paged query above.
          /// </summary>
          public static IList<Consult> GetCountConsult(string condition, string searchtxt)
          {
              return consultService.GetCountConsult(condition, searchtxt);
          }

          public static Consult GetConsultById(string id)
            { return consultService.GetConsultById(id); }

          public static IList<Consult> GetConsultByYearAndMonth(string yearStart, string yearEnd)
          { return consultService.GetConsultByYearAndMonth(yearStart, yearEnd); }

          public static IList<Consult> GetConsultByCountryid(string countryid)
          { return consultService.GetConsultByCountryid(countryid); }

          /// <summary>
          /// The year bounds are strings and are forwarded without parsing.
          /// </summary>
          public static IList<Consult> GetConsultGroupCountryid(string yearStart, string yearEnd)
          { return consultService.GetConsultGroupCountryid(yearStart, yearEnd); }
          //取得询盘的最大值
          public static int GetMaxId()
          { return consultService.GetMaxId(); }

          
    }
}
