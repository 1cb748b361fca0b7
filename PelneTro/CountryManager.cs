/*
 * Countries are added, changed, deleted and looked up through an ICountryService created by the
 * factory and held in one public static field that every method shares. Writes give true only when
 * the service returns a value above zero. Modify and delete take an int id, while GetCountryById
 * takes a string.
 */
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class CountryManager
    {
        
          public static ICountryService countryService = JaldeniaAbstractFactory.ChooseFactory().CreateCountryService();
      
          public static bool AddCountry(Country country){
             return countryService.AddCountry(country)>0;
          
          } 
          public static bool AddCountry(string name,string countryNum,string value)
          {
              
                return   countryService.AddCountry( name, countryNum, value)>0;
          }
        
          
          public static bool ModifyCountry(Country country){
              
                 return    countryService.ModifyCountry(country)>0;
          
          }
          public static bool ModifyCountry(string name,string countryNum,string value,int id)
          { return countryService.ModifyCountry(name, countryNum, value, id) > 0; 
            }           
          
          public static bool DeleteCountry(int id){
                return   countryService.DeleteCountry( id)>0;
            
            }
          public static Country GetCountryById(string id)
            { return countryService.GetCountryById(id); }

          /// <summary>
          /// The full list is returned as the service builds it, with no filtering or sorting here.
          /// </summary>
          public static IList<Country> GetCountry()
          {
              return countryService.GetCountry();
          }
    }
}
