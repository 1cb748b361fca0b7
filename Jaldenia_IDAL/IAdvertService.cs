/*
 * Declares the data-access contract for Advert records. Add, modify and delete each accept either
 * the entity or separate values, and lookups return one Advert or a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IAdvertService
    {
        int AddAdvert(Advert advert);
        /// <summary>
        /// Takes every Advert property except Id. The flat ModifyAdvert repeats this order and
        /// appends id last.
        /// </summary>
        int AddAdvert(string name, string location, string filePath, int languageId, int orderNumber, DateTime updataTime, bool state, int type, string link);
        int ModifyAdvert(Advert advert);
        int ModifyAdvert(string name, string location, string filePath, int languageId, int orderNumber, DateTime updataTime, bool state, int type, string link, int id);
        int DeleteAdvert(Advert advert);
        int DeleteAdvert(int id);
        Advert GetAdvertById(string id);
        string GetMaxOrderNumber();
        IList<Advert> GetAllAdvert(string ids);
        IList<Advert> GetAdvertByLanguageAndLocation(string languageid, string location);
        IList<Advert> GetAdvertBySql(string sqlStr);
    }
}
