/*
 * Advert operations are handed to an IAdvertService from JaldeniaAbstractFactory.ChooseFactory(),
 * held in one public static field that every method reads, so the class needs no instance and no
 * setup call. Each write method turns the service's integer result into a bool that is true only
 * when that value is above zero. Each read method returns the service's objects and lists as they
 * are. If the factory throws, the exception surfaces as a TypeInitializationException the first
 * time the class is used.
 */
using System;
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class AdvertManager
    {

        /// <summary>
        /// Created once by the factory and shared.
        /// </summary>
        public static IAdvertService advertService = JaldeniaAbstractFactory.ChooseFactory().CreateAdvertService();

        /// <summary>
        /// A result of 0 and a negative result both map to false, so a caller sees the same false
        /// whichever of them the service returned.
        /// </summary>
        public static bool AddAdvert(Advert advert)
        { return advertService.AddAdvert(advert) > 0; }
        public static bool AddAdvert(string name, string location, string filePath, int languageId, int orderNumber, DateTime updataTime, bool state, int type, string link)
        { return advertService.AddAdvert(name, location, filePath, languageId, orderNumber, updataTime, state, type, link) > 0; }

        public static bool ModifyAdvert(Advert advert)
        { return advertService.ModifyAdvert(advert) > 0; }

        public static bool ModifyAdvert(string name, string location, string filePath, int languageId, int orderNumber, DateTime updataTime, bool state, int type, string link, int id)
        { return advertService.ModifyAdvert(name, location, filePath, languageId, orderNumber, updataTime, state, type, link, id) > 0; }

        public static bool DeleteAdvert(Advert advert)
        { return advertService.DeleteAdvert(advert) > 0; }

        public static bool DeleteAdvert(int id)
        { return advertService.DeleteAdvert(id) > 0; }

        public static Advert GetAdvertById(string id)
        { return advertService.GetAdvertById(id); }

        /// <summary>
        /// The maximum order number comes back as a string, so callers parse it themselves before
        /// working out the next position.
        /// </summary>
        public static string GetMaxOrderNumber()
        { return advertService.GetMaxOrderNumber(); }
        //得到多个图片返回List
        public static IList<Advert> GetAllAdvert(string ids)
        {
            return advertService.GetAllAdvert(ids);
        }

        public static IList<Advert> GetAdvertByLanguageAndLocation(string languageid, string location)
        {
            return advertService.GetAdvertByLanguageAndLocation(languageid, location);
        }
    }
}
