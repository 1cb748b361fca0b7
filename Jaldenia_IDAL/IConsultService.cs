/*
 * Consult records support entity and field-by-field writes. Reads select by where text, by page
 * with a condition and search text, by id, by year range or by countryid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IConsultService
    {
        int AddConsult(Consult consult);
        /// <summary>
        /// productId is a string here, whereas IConsultProductService takes productId as an int.
        /// </summary>
        int AddConsult(string productId, string theme, string content, string company, string name, int sex, string email, string phone, string fox, int countryId, string address, string website, string ipAddress, bool state, DateTime updataTime);
        int ModifyConsult(Consult consult);
        int ModifyConsult(string productId, string theme, string content, string company, string name, int sex, string email, string phone, string fox, int countryId, string address, string website, string ipAddress, bool state, DateTime updataTime, int id);
        int DeleteConsult(int id);
        IList<Consult> GetConsultByWhere(string strWhere);
        IList<Consult> GetConsultByPage(int currentPage, int rowPage, string condition, string searchtxt);
        /// <summary>
        /// Takes the same condition and searchtxt as GetConsultByPage but no paging values. It
        /// returns the matching rows as IList&lt;Consult&gt; rather than a number.
        /// </summary>
        IList<Consult> GetCountConsult(string condition, string searchtxt);
        Consult GetConsultById(string id);
        IList<Consult> GetConsultByYearAndMonth(string yearStart, string yearEnd);
        IList<Consult> GetConsultByCountryid(string countryid);
        IList<Consult> GetConsultGroupCountryid(string yearStart, string yearEnd);
        int GetMaxId();
    }
}
