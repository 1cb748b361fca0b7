/*
 * Maps each data-access interface of Jaldenia_IDAL to the ValdeVio.Mssql class of the same name,
 * mirroring AccessFactory member for member. ChooseFactory creates it, and callers holding only
 * the base type need no reference to this class. It has no fields, so instances hold no state, and
 * its methods may be called in any order or repeatedly.
 */
namespace EvveTec
{
    /// <summary>
    /// Returns the ValdeVio.Mssql implementation of every service, chosen when the "dbtype"
    /// setting is exactly "mssql". It needs the same set of overrides as AccessFactory; the two
    /// must stay in step so that switching the setting swaps the backend without callers changing
    /// any code.
    /// </summary>
    public class MssqlFactory : JaldeniaAbstractFactory
    {
        /// <summary>
        /// Returns a newly constructed object on every call. Services are not pooled or reused
        /// here, so whatever state a service object keeps lasts only as long as the caller holds
        /// that object.
        /// </summary>
        public override Jaldenia_IDAL.IAdvertService CreateAdvertService()
        {
            return new ValdeVio.Mssql.AdvertService();
        }
        public override Jaldenia_IDAL.ICategoryDescService CreateCategoryDescService()
        {
            return new ValdeVio.Mssql.CategoryDescService();
        }
        public override Jaldenia_IDAL.ICategoryService CreateCategoryService()
        {
            return new ValdeVio.Mssql.CategoryService();
        }
        public override Jaldenia_IDAL.IColumnCategoryDescService CreateColumnCategoryDescService()
        {
            return new ValdeVio.Mssql.ColumnCategoryDescService();
        }
        public override Jaldenia_IDAL.IColumnCategoryInfDescService CreateColumnCategoryInfDescService()
        {
            return new ValdeVio.Mssql.ColumnCategoryInfDescService();
        }
        public override Jaldenia_IDAL.IColumnCategoryInfService CreateColumnCategoryInfService()
        {
            return new ValdeVio.Mssql.ColumnCategoryInfService();
        }
        public override Jaldenia_IDAL.ICompanyDescService CreateCompanyDescService()
        {
            return new ValdeVio.Mssql.CompanyDescService();
        }
        public override Jaldenia_IDAL.ICompanyService CreateCompanyService()
        {
            return new ValdeVio.Mssql.CompanyService();
        }
        /// <summary>
        /// The result is typed as Jaldenia_IDAL.IConfigService, so callers see only that
        /// interface's members unless they cast to the Mssql class.
        /// </summary>
        public override Jaldenia_IDAL.IConfigService CreateConfigService()
        {
            return new ValdeVio.Mssql.ConfigService();
        }
        public override Jaldenia_IDAL.IConsultProductService CreateConsultProductService()
        {
            return new ValdeVio.Mssql.ConsultProductService();
        }
        public override Jaldenia_IDAL.IConsultService CreateConsultService()
        {
            return new ValdeVio.Mssql.ConsultService();
        }
        public override Jaldenia_IDAL.ICountryService CreateCountryService()
        {
            return new ValdeVio.Mssql.CountryService();
        }
        public override Jaldenia_IDAL.IFriendlyLinkService CreateFriendlyLinkService()
        {
            return new ValdeVio.Mssql.FriendlyLinkService();
        }
        public override Jaldenia_IDAL.IHomeMarkService CreateHomeMarkService()
        {
            return new ValdeVio.Mssql.HomeMarkService();
        }
        public override Jaldenia_IDAL.ILanguageService CreateLanguageService()
        {
            return new ValdeVio.Mssql.LanguageService();
        }
        public override Jaldenia_IDAL.ILinkManService CreateLinkManService()
        {
            return new ValdeVio.Mssql.LinkManService();
        }
        public override Jaldenia_IDAL.IMailModelService CreateMailModelService()
        {
            return new ValdeVio.Mssql.MailModelService();
        }
        public override Jaldenia_IDAL.IProductDescService CreateProductDescService()
        {
            return new ValdeVio.Mssql.ProductDescService();
        }
        public override Jaldenia_IDAL.IProductImageService CreateProductImageService()
        {
            return new ValdeVio.Mssql.ProductImageService();
        }
        public override Jaldenia_IDAL.IProductService CreateProductService()
        {
            return new ValdeVio.Mssql.ProductService();
        }
        public override Jaldenia_IDAL.IStatisticsService CreateStatisticsService()
        {
            return new ValdeVio.Mssql.StatisticsService();
        }
        public override Jaldenia_IDAL.IUserPowerService CreateUserPowerService()
        {
            return new ValdeVio.Mssql.UserPowerService();
        }
        public override Jaldenia_IDAL.IUsersService CreateUsersService()
        {
            return new ValdeVio.Mssql.UsersService();
        }
        /// <summary>
        /// This override sits after UsersService, while the base declares it after
        /// ColumnCategoryInfService; overrides are matched by signature, so their position makes no
        /// difference.
        /// </summary>
        public override Jaldenia_IDAL.IColumnCategoryService CreateColumnCategoryService()
        {
            return new ValdeVio.Mssql.ColumnCategoryService();
        }


        /// <summary>
        /// Pairs with AccessFactory.CreateDataBaseBackUp: both return
        /// Jaldenia_IDAL.IDataBaseBackUp. Code that uses the result therefore works the same way
        /// against either backend, through that interface's members only.
        /// </summary>
        public override Jaldenia_IDAL.IDataBaseBackUp CreateDataBaseBackUp()
        {
            return new ValdeVio.Mssql.DataBaseBackUp();
        }

        public override Jaldenia_IDAL.IProductBrandService CreateProductBrandService()
        {
            return new ValdeVio.Mssql.ProductBrandService();
        }

        public override Jaldenia_IDAL.IProductBrandDescService CreateProductBrandDescService()
        {
            return new ValdeVio.Mssql.ProductBrandDescService();
        }
        public override Jaldenia_IDAL.ITagListService CreateTagListService()
        {
            return new ValdeVio.Mssql.TagListService();
        }
        public override Jaldenia_IDAL.IStepService CreateStepService()
        {
            return new ValdeVio.Mssql.StepService();
        }
        /// <summary>
        /// When the base gains an abstract method, this class and AccessFactory both stop compiling
        /// until each adds an override returning its own backend's class.
        /// </summary>
        public override Jaldenia_IDAL.IUpdateService CreateUpdateService()
        {
            return new ValdeVio.Mssql.UpdateService();
        }
    }
}
