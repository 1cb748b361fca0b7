/*
 * Category descriptions are read and written through an ICategoryDescService that the factory
 * builds and that every static method shares through one public, writable field; assigning another
 * implementation to it redirects all calls. Adds, modifications and deletes report success as a
 * bool that is true only when the service returns a value above zero. Lookups pass their string
 * ids straight through, and only the pagename query adds a check of its own.
 */
using System;
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class CategoryDescManager
    {
        
          public static ICategoryDescService categoryDescService = JaldeniaAbstractFactory.ChooseFactory().CreateCategoryDescService();
      
          public static bool AddCategoryDesc(CategoryDesc categoryDesc)
          { return categoryDescService.AddCategoryDesc(categoryDesc) > 0; }
          public static bool AddCategoryDesc(int categoryId,int languageId,string name,string summary,string description,int orderNumber,string titleMark,string keywordsMark,string descriptionMark,string pagename,DateTime updataTime)
          { return categoryDescService.AddCategoryDesc(categoryId, languageId, name, summary, description, orderNumber, titleMark, keywordsMark, descriptionMark, pagename, updataTime) > 0; }

          public static bool ModifyCategoryDesc(CategoryDesc categoryDesc)
          { return categoryDescService.ModifyCategoryDesc(categoryDesc) > 0; }

          public static bool ModifyCategoryDesc(int categoryId, int languageId, string name, string summary, string description, int orderNumber, string titleMark, string keywordsMark, string descriptionMark, string pagename, DateTime updataTime, int id)
          { return categoryDescService.ModifyCategoryDesc(categoryId, languageId, name, summary, description, orderNumber, titleMark, keywordsMark, descriptionMark, pagename, updataTime, id) > 0; }           
          
          public static bool DeleteCategoryDesc(CategoryDesc categoryDesc)
          { return categoryDescService.DeleteCategoryDesc(categoryDesc) > 0; }

          /// <summary>
          /// Deleting by an int id reaches a different service overload than the string overload
          /// below, which takes category ids, so DeleteCategoryDesc(5) and DeleteCategoryDesc("5")
          /// do not run the same delete.
          /// </summary>
          public static bool DeleteCategoryDesc(int id)
          { return categoryDescService.DeleteCategoryDesc(id) > 0; }


          public static CategoryDesc GetCategoryDescByLanguageIdAndCategoryId(string languageId, string categoryId)
          { return categoryDescService.GetCategoryDescByLanguageIdAndCategoryId(languageId, categoryId); }
          //产品目录
          public static bool DeleteCategoryDesc(string categoryIds)
          { return categoryDescService.DeleteCategoryDesc(categoryIds) > 0; }

          /// <summary>
          /// Unlike the advert and column managers, the maximum order number here is returned as an
          /// int.
          /// </summary>
          public static int GetMaxOrderNumber()
          { return categoryDescService.GetMaxOrderNumber(); }

          public static IList<CategoryDesc> GetCategoryDescWithoutSeo()
          {
              return categoryDescService.GetCategoryDescWithoutSeo();
          }

          public static IList<CategoryDesc> GetCategoryDescByPagename(string pagename)
          {
              // An empty pagename returns null without querying the service, while a null pagename
              // fails this comparison and is passed on, so callers must handle a null list as well
              // as whatever the service returns.
              if (pagename == "")
              { return null; }
            return  categoryDescService.GetCategoryDescByPagename(pagename);
          }
          
    }
}
