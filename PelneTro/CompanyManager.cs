/*
 * Company records, holding a post code and map settings, are added, changed, deleted and fetched
 * through an ICompanyService from the factory, kept in one public static field that every method
 * shares. Writes report true only when the service returns a value above zero. GetCompanyById
 * returns the service's object as it is.
 */
using System;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class CompanyManager
    {
        
          public static ICompanyService companyService = JaldeniaAbstractFactory.ChooseFactory().CreateCompanyService();
      
          public static bool AddCompany(Company company){
             return companyService.AddCompany(company)>0;
          
          } 
        public  static bool AddCompany(string postCode,string googlemapName,string googlemapKey,DateTime updataTime)
          {
              
                return   companyService.AddCompany(postCode,googlemapName,googlemapKey,updataTime)>0;
          }
        
          
          public static bool ModifyCompany(Company company){
              
                 return    companyService.ModifyCompany(company)>0;
          
          }
          /// <summary>
          /// id comes last, after the same four values that the add overload takes.
          /// </summary>
          public static bool ModifyCompany(string postCode,string googlemapName,string googlemapKey,DateTime updataTime,int id)
          { return companyService.ModifyCompany(postCode,googlemapName,googlemapKey,updataTime,id) > 0; 
            }           
          
          public static bool DeleteCompany(int id){
                return   companyService.DeleteCompany( id)>0;
            
            }
          public static Company GetCompanyById(string id)
            { return companyService.GetCompanyById(id); }
    }
}
