/*
 * Site languages are managed through an ILanguageService that the factory creates and that every
 * static method reads from one public field. Add, modify and delete report true only when the
 * service's integer result is above zero. The lookups by state, id and directory, the full list
 * and the default-language query return the service's results unchanged.
 */
using System;
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class LanguageManager
    {
        
          public static ILanguageService languageService = JaldeniaAbstractFactory.ChooseFactory().CreateLanguageService();
      
          public static bool AddLanguage(Language language)
          { return languageService.AddLanguage(language) > 0; }
          /// <summary>
          /// defaultValue and _default are separate parameters, an int and a bool, and both are
          /// forwarded as given, with no check here that they agree.
          /// </summary>
          public static bool AddLanguage(string languageName,string image,string directory,int orderNumber,int defaultValue,bool state,bool _default,DateTime updataTime,string externalLink)
          { return languageService.AddLanguage(languageName, image, directory, orderNumber, defaultValue, state, _default, updataTime,externalLink) > 0; }
          
          public static bool ModifyLanguage(Language language)
          { return languageService.ModifyLanguage(language) > 0; }

          public static bool ModifyLanguage(string languageName,string image,string directory,int orderNumber,int defaultValue,bool state,bool _default,DateTime updataTime,string externalLink,int id)
          { return languageService.ModifyLanguage(languageName, image, directory, orderNumber, defaultValue, state, _default, updataTime,externalLink, id) > 0; }           
          
          public static bool DeleteLanguage(int id)
          { return languageService.DeleteLanguage(id) > 0; }

          /// <summary>
          /// The default language comes back as a string rather than as a Language object.
          /// </summary>
          public static string GetDefaultLanguage()
          { return languageService.GetDefaultLanguage(); }

          public static IList<Language> GetLanguageByState(string state)
          { return languageService.GetLanguageByState(state); }

          public static IList<Language> GetAllLanguage()
          { return languageService.GetAllLanguage(); }

          public static Language GetLanguageById(string id)
          { return languageService.GetLanguageById(id); }

          public static Language GetLanguageByDir(string dir)
          { return languageService.GetLanguageByDir(dir); }
    }
}
