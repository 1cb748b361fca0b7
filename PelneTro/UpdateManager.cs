/*
 * One static call runs the update through an IUpdateService from the factory and returns the
 * service's bool unchanged.
 */
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class UpdateManager
    {
        
          public static IUpdateService updateService = JaldeniaAbstractFactory.ChooseFactory().CreateUpdateService();
      
              
          public static bool Update()
          { return updateService.Update(); }
        
          
    }
}
