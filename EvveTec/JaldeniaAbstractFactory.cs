/*
 * Declares the set of service-creating methods that every database backend must supply, and picks
 * the backend from application configuration. A caller gets a factory from ChooseFactory and then
 * calls its Create methods. Each call returns a Jaldenia_IDAL interface whose concrete class
 * depends on the configured backend.
 */
namespace EvveTec
{
    public abstract class JaldeniaAbstractFactory
    {
        public abstract Jaldenia_IDAL.IAdvertService CreateAdvertService();
        public abstract Jaldenia_IDAL.ICategoryDescService CreateCategoryDescService();
        public abstract Jaldenia_IDAL.ICategoryService CreateCategoryService();
        public abstract Jaldenia_IDAL.IColumnCategoryDescService CreateColumnCategoryDescService();
        public abstract Jaldenia_IDAL.IColumnCategoryInfDescService CreateColumnCategoryInfDescService();
        public abstract Jaldenia_IDAL.IColumnCategoryInfService CreateColumnCategoryInfService();
        public abstract Jaldenia_IDAL.IColumnCategoryService CreateColumnCategoryService();
        public abstract Jaldenia_IDAL.ICompanyDescService CreateCompanyDescService();
        public abstract Jaldenia_IDAL.ICompanyService CreateCompanyService();
        public abstract Jaldenia_IDAL.IConfigService CreateConfigService();
        public abstract Jaldenia_IDAL.IConsultProductService CreateConsultProductService();
        public abstract Jaldenia_IDAL.IConsultService CreateConsultService();
        public abstract Jaldenia_IDAL.ICountryService CreateCountryService();
        public abstract Jaldenia_IDAL.IFriendlyLinkService CreateFriendlyLinkService();
        public abstract Jaldenia_IDAL.IHomeMarkService CreateHomeMarkService();
        public abstract Jaldenia_IDAL.ILanguageService CreateLanguageService();
        public abstract Jaldenia_IDAL.ILinkManService CreateLinkManService();
        public abstract Jaldenia_IDAL.IMailModelService CreateMailModelService();
        public abstract Jaldenia_IDAL.IProductDescService CreateProductDescService();
        public abstract Jaldenia_IDAL.IProductImageService CreateProductImageService();
        public abstract Jaldenia_IDAL.IProductService CreateProductService();
        public abstract Jaldenia_IDAL.IStatisticsService CreateStatisticsService();
        public abstract Jaldenia_IDAL.IUserPowerService CreateUserPowerService();
        public abstract Jaldenia_IDAL.IUsersService CreateUsersService();
        public abstract Jaldenia_IDAL.IDataBaseBackUp CreateDataBaseBackUp();
        public abstract Jaldenia_IDAL.IProductBrandService CreateProductBrandService();
        public abstract Jaldenia_IDAL.IProductBrandDescService CreateProductBrandDescService();
        public abstract Jaldenia_IDAL.ITagListService CreateTagListService();

        public abstract Jaldenia_IDAL.IStepService CreateStepService();
        public abstract Jaldenia_IDAL.IUpdateService CreateUpdateService();
        /// <summary>
        /// Reads the setting and builds a new factory on every call, with no caching, so repeated
        /// calls return distinct but equivalent objects.
        /// </summary>
        public static JaldeniaAbstractFactory ChooseFactory()
        {


            // AppSettings returns null for an absent key, so without a "dbtype" entry the ToString
            // call throws NullReferenceException before the switch is reached.
            string dbtype = System.Configuration.ConfigurationSettings.AppSettings["dbtype"].ToString();
            JaldeniaAbstractFactory factory = null;
            // The match is exact and case-sensitive: "mssql" selects MssqlFactory and "access"
            // selects AccessFactory. Any other value, such as "MSSQL" or an empty string, leaves
            // factory null, and that null is returned as is. It then fails only when a caller
            // invokes a Create method on it.
            switch (dbtype)
            { 
                case "mssql":
                    factory = new MssqlFactory();
                    break;
                case "access":
                    factory = new AccessFactory();
                    break;
            }
            return factory;
        }
    }
}
