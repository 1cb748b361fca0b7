/*
 * Maps each data-access interface of Jaldenia_IDAL to a concrete class in ValdeVio.Access, one
 * override per factory method declared by JaldeniaAbstractFactory.
 * JaldeniaAbstractFactory.ChooseFactory creates this class. Callers then ask it for services
 * through the base type, so the concrete Access classes stay behind interface return types. The
 * class has no fields, so an instance carries no state between calls, and its methods can be
 * called in any order or repeatedly.
 */
namespace EvveTec
{
    /// <summary>
    /// Returns the ValdeVio.Access implementation of every service, chosen when the "dbtype"
    /// setting is "access". It must keep one override per abstract member of
    /// JaldeniaAbstractFactory, each returning the Access class of the same name, so that code
    /// holding the base type gets a single backend throughout.
    /// </summary>
    public class AccessFactory : JaldeniaAbstractFactory
    {
        /// <summary>
        /// Each call constructs a new AdvertService, so two calls never return the same object; a
        /// caller that wants one shared instance has to keep the first reference itself.
        /// </summary>
        public override Jaldenia_IDAL.IAdvertService CreateAdvertService()
        {
            return new ValdeVio.Access.AdvertService();
        }
        public override Jaldenia_IDAL.ICategoryDescService CreateCategoryDescService()
        {
            return new ValdeVio.Access.CategoryDescService();
        }
        public override Jaldenia_IDAL.ICategoryService CreateCategoryService()
        {
            return new ValdeVio.Access.CategoryService();
        }
        public override Jaldenia_IDAL.IColumnCategoryDescService CreateColumnCategoryDescService()
        {
            return new ValdeVio.Access.ColumnCategoryDescService();
        }
        public override Jaldenia_IDAL.IColumnCategoryInfDescService CreateColumnCategoryInfDescService()
        {
            return new ValdeVio.Access.ColumnCategoryInfDescService();
        }
        public override Jaldenia_IDAL.IColumnCategoryInfService CreateColumnCategoryInfService()
        {
            return new ValdeVio.Access.ColumnCategoryInfService();
        }
        public override Jaldenia_IDAL.ICompanyDescService CreateCompanyDescService()
        {
            return new ValdeVio.Access.CompanyDescService();
        }
        public override Jaldenia_IDAL.ICompanyService CreateCompanyService()
        {
            return new ValdeVio.Access.CompanyService();
        }
        /// <summary>
        /// The declared return type is the interface, so without a cast to the Access class, code
        /// using the result reaches only the members of Jaldenia_IDAL.IConfigService.
        /// </summary>
        public override Jaldenia_IDAL.IConfigService CreateConfigService()
        {
            return new ValdeVio.Access.ConfigService();
        }
        public override Jaldenia_IDAL.IConsultProductService CreateConsultProductService()
        {
            return new ValdeVio.Access.ConsultProductService();
        }
        public override Jaldenia_IDAL.IConsultService CreateConsultService()
        {
            return new ValdeVio.Access.ConsultService();
        }
        public override Jaldenia_IDAL.ICountryService CreateCountryService()
        {
            return new ValdeVio.Access.CountryService();
        }
        public override Jaldenia_IDAL.IFriendlyLinkService CreateFriendlyLinkService()
        {
            return new ValdeVio.Access.FriendlyLinkService();
        }
        public override Jaldenia_IDAL.IHomeMarkService CreateHomeMarkService()
        {
            return new ValdeVio.Access.HomeMarkService();
        }
        public override Jaldenia_IDAL.ILanguageService CreateLanguageService()
        {
            return new ValdeVio.Access.LanguageService();
        }
        public override Jaldenia_IDAL.ILinkManService CreateLinkManService()
        {
            return new ValdeVio.Access.LinkManService();
        }
        public override Jaldenia_IDAL.IMailModelService CreateMailModelService()
        {
            return new ValdeVio.Access.MailModelService();
        }
        public override Jaldenia_IDAL.IProductDescService CreateProductDescService()
        {
            return new ValdeVio.Access.ProductDescService();
        }
        public override Jaldenia_IDAL.IProductImageService CreateProductImageService()
        {
            return new ValdeVio.Access.ProductImageService();
        }
        public override Jaldenia_IDAL.IProductService CreateProductService()
        {
            return new ValdeVio.Access.ProductService();
        }
        public override Jaldenia_IDAL.IStatisticsService CreateStatisticsService()
        {
            return new ValdeVio.Access.StatisticsService();
        }
        public override Jaldenia_IDAL.IUserPowerService CreateUserPowerService()
        {
            return new ValdeVio.Access.UserPowerService();
        }
        public override Jaldenia_IDAL.IUsersService CreateUsersService()
        {
            return new ValdeVio.Access.UsersService();
        }
        /// <summary>
        /// This override comes after UsersService here, while the base declares it after
        /// ColumnCategoryInfService; the order is irrelevant because overrides are matched by name
        /// and signature.
        /// </summary>
        public override Jaldenia_IDAL.IColumnCategoryService CreateColumnCategoryService()
        {
            return new ValdeVio.Access.ColumnCategoryService();
        }



        public override Jaldenia_IDAL.IDataBaseBackUp CreateDataBaseBackUp()
        {
            return new ValdeVio.Access.DataBaseBackUp();
        }

        public override Jaldenia_IDAL.IProductBrandService CreateProductBrandService()
        {
            return new ValdeVio.Access.ProductBrandService();
        }

        public override Jaldenia_IDAL.IProductBrandDescService CreateProductBrandDescService()
        {
            return new ValdeVio.Access.ProductBrandDescService();
        }
        /// <summary>
        /// ValdeVio.Access.TagListService must be convertible to Jaldenia_IDAL.ITagListService,
        /// otherwise this return does not compile; the same holds for every method in this class.
        /// </summary>
        public override Jaldenia_IDAL.ITagListService CreateTagListService()
        {
            return new ValdeVio.Access.TagListService();
        }

        public override Jaldenia_IDAL.IStepService CreateStepService()
        {
            return new ValdeVio.Access.StepService();
        }
        /// <summary>
        /// A method added to the base as abstract needs a matching override here and in
        /// MssqlFactory. Both classes are concrete, so neither compiles until it overrides every
        /// abstract member.
        /// </summary>
        public override Jaldenia_IDAL.IUpdateService CreateUpdateService()
        {
            return new ValdeVio.Access.UpdateService();
        }
    }
}
