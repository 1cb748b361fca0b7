/*
 * Language records support entity and field-by-field writes, delete by int id, and reads by id, by
 * directory, by a state string or all at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface ILanguageService
    {
        int AddLanguage(Language language);
        /// <summary>
        /// Takes both an int defaultValue and a bool _default. The flat ModifyLanguage repeats this
        /// order with id last.
        /// </summary>
        int AddLanguage(string languageName, string image, string directory, int orderNumber, int defaultValue, bool state, bool _default, DateTime updataTime, string externalLink);
        int ModifyLanguage(Language language);
        int ModifyLanguage(string languageName, string image, string directory, int orderNumber, int defaultValue, bool state, bool _default, DateTime updataTime, string externalLink, int id);
        int DeleteLanguage(int id);
        string GetDefaultLanguage();
        IList<Language> GetLanguageByState(string state);
        IList<Language> GetAllLanguage();
        Language GetLanguageById(string id);
        Language GetLanguageByDir(string dir);
    }
}
