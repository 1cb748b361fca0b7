/*
 * Static facade over the category service. Each public method passes its arguments to one shared
 * ICategoryService. Lookups return the service's result unchanged, while the add, modify and
 * delete wrappers turn the service's integer into a bool. The service is created once, when the
 * class is first used, from whichever factory JaldeniaAbstractFactory.ChooseFactory returns, so
 * all callers in the process share it. No method holds any other state or depends on call order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;

namespace PelneTro
{
    public class CategoryManager
    {
        //获取操作对象
        public static ICategoryService categoryService = JaldeniaAbstractFactory.ChooseFactory().CreateCategoryService();

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static bool AddCategory(Category category)
        {
            // Only a result above zero counts as success. A return of 0 or any negative value
            // gives false, and an exception thrown by the service reaches the caller untouched.
            if (categoryService.AddCategory(category) > 0)
                return true;
            else
                return false;
        }

        public static bool AddCategory(
int parentId,
string picture,
bool state,
bool updateFlag, DateTime updataTime)
        {
            // Same above-zero rule as the entity overload. The fields go to the service as
            // separate arguments, and no Category object is built here.
            if (categoryService.AddCategory(
	parentId,
	picture,
	state,
	updateFlag, updataTime) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static bool ModifyCategory(Category category)
        {
            if (categoryService.ModifyCategory(category) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyCategory(
    int parentId,
    string picture,
    bool state,
    bool updateFlag, DateTime updataTime, int id)
        {
            // The id comes last and picks the record. The other values are passed by position, so
            // swapping two values of the same type, such as state and updateFlag, would still
            // compile but send them to the wrong parameters.
            if (categoryService.ModifyCategory(
    	parentId,
    	picture,
    	state,
    	updateFlag, updataTime, id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static bool DeleteCategory(Category category)
        {
            if (categoryService.DeleteCategory(category) > 0)
                return true;
            else
                return false;
        }

        public static bool DeleteCategory(int id)
        {
            // Deletes by numeric key. For example, a service result of 1 gives true and 0 gives
            // false.
            if (categoryService.DeleteCategory(id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 根据父类别获得一下基类别信息
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static IList<Category> GetCategorysByParentId(string parentId)
        {
            // The parentId text is passed on without parsing. The int overload further down
            // receives an already numeric key.
            return categoryService.GetCategorysByParentId(parentId);
        }

        /// <summary>
        /// 根据ID获得一下基类别信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Category GetCategoryById(string id)
        {
           return categoryService.GetCategoryById(id);
        }

        /// <summary>
        /// 批量更新
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static bool ModifyCategory(string ids)
        {
            // Takes one string of ids rather than an entity. As with the other bool wrappers, only
            // a result above zero gives true.
            return categoryService.ModifyCategory(ids) > 0 ? true : false;
        }
        /// <summary>
        /// 根据父类别获得一下基类别信息
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static IList<Category> GetCategorysByParentId(int parentId)
        {
            return categoryService.GetCategorysByParentId(parentId);
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public static int GetMaxId()
        {
            return categoryService.GetMaxId();
        }

        /// <summary>
        /// 根据多条件查找IDs
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static IList<Category> GetCategoryIsShowById(string ids)
        {
            return categoryService.GetCategoryIsShowById(ids);
        }

        /// <summary>
        /// 网站地图
        /// </summary>
        /// <returns></returns>
        public static IList<Category> GetAllCategory()
        {
            return categoryService.GetAllCategory();
        }

        /// <summary>
        /// 根据多条件查找
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static IList<Category> GetCategoryByIds(string ids)
        {
            return categoryService.GetCategoryByIds(ids);
        }

        /// <summary>
        /// 动态条件查找
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static IList<Category> GetCategoryByWhere(string where)
        {
            // The where text goes to the service exactly as given. No checking or escaping is done
            // here.
            return categoryService.GetCategoryByWhere(where);
        }

        /// <summary>
        /// 搜索父对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static IList<Category> GetFatherCategoryById(string id)
        {
            return categoryService.GetFatherCategoryById(id);
        }

        /// <summary>
        /// 更新列表
        /// </summary>
        /// <returns></returns>
        public static int ModifyCategoryUpdateFlag()
        {
            // Returns the service's integer unchanged instead of reducing it to a bool.
            return categoryService.ModifyCategoryUpdateFlag();
        }
    }
}
