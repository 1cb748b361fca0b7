/*
 * Static facade over the column category service. Each method passes its arguments to one shared
 * IColumnCategoryService and returns the result unchanged, except in two cases. The add, modify
 * and delete wrappers map a result above zero to true. CheckFlag compares a stored flag with a
 * given one. The service is created once, when the class is first used, from the factory that
 * JaldeniaAbstractFactory.ChooseFactory selects. CheckFlag is the only method that calls another
 * method of this class instead of calling the service directly.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;

namespace PelneTro
{
    public class ColumnCategoryManager
    {

        //获取操作对象
        public static IColumnCategoryService columnCategoryService =  JaldeniaAbstractFactory.ChooseFactory().CreateColumnCategoryService();

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="columnCategory"></param>
        /// <returns></returns>
        public static bool AddColumnCategory(ColumnCategory columnCategory)
        {
            // Success means the service returned more than zero. Zero or a negative value gives
            // false, and exceptions are not caught.
            if (columnCategoryService.AddColumnCategory(columnCategory) > 0)
                return true;
            else
                return false;
        }

        public static bool AddColumnCategory(
int parentId,
int cateType,
bool state,
int type,
string manageLink,
string flag,
bool updateFlag, DateTime updataTime)
        {
            // Values go to the service by position, in its own parameter order. The three int
            // parameters parentId, cateType and type share a type, so mixing them up would compile
            // silently.
            if (columnCategoryService.AddColumnCategory(
	parentId,
	cateType,
	state,
	type,
	manageLink,
	flag,
	updateFlag, updataTime) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="columnCategory"></param>
        /// <returns></returns>
        public static bool ModifyColumnCategory(ColumnCategory columnCategory)
        {
            if (columnCategoryService.ModifyColumnCategory(columnCategory) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyColumnCategory(
    int parentId,
    int cateType,
    bool state,
    int type,
    string manageLink,
    string flag,
    bool updateFlag, DateTime updataTime, int id)
        {
            // Like the add overload, but with the id of the record to change as the last argument.
            if (columnCategoryService.ModifyColumnCategory(
    	parentId,
    	cateType,
    	state,
    	type,
    	manageLink,
    	flag,
    	updateFlag, updataTime, id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="columnCategory"></param>
        /// <returns></returns>
        public static bool DeleteColumnCategory(ColumnCategory columnCategory)
        {
            if (columnCategoryService.DeleteColumnCategory(columnCategory) > 0)
                return true;
            else
                return false;
        }

        public static bool DeleteColumnCategory(int id)
        {
            if (columnCategoryService.DeleteColumnCategory(id) > 0)
                return true;
            else
                return false;
        }



        /// <summary>
        /// 获取父列表
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public static IList<ColumnCategory> GetColumnCategoryByParentId(string parentId, string strWhere)
        {
            // Two-argument overload that also forwards strWhere. The one-argument overload below
            // sends only parentId.
            return columnCategoryService.GetColumnCategoryByParentId( parentId, strWhere);
        }

        public static ColumnCategory GetColumnCategoryByID(int id) {
            // Takes an int id, while GetFlagById and the other lookups here take the id as a
            // string.
            return columnCategoryService.GetColumnCategoryByID(id);
        }

        /// <summary>
        /// 获取栏目内容管理
        /// </summary>
        /// <returns></returns>
        public static IList<ColumnCategory> GetColumnCategoryByFlag()
        {
            // The overload without arguments returns a list. The overload below takes a flag and
            // returns a single ColumnCategory.
            return columnCategoryService.GetColumnCategoryByFlag();
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public static string GetMaxId()
        {
            // Returns the service's value as a string. CategoryManager.GetMaxId returns an int
            // instead.
            return columnCategoryService.GetMaxId();
        }

        /// <summary>
        /// 获取栏目内容管理
        /// </summary>
        /// <returns></returns>
        public static ColumnCategory GetColumnCategoryByFlag(string flag)
        {
            return columnCategoryService.GetColumnCategoryByFlag(flag);
        }

        /// <summary>
        /// 通过ID获取culumncategory的Flag值
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetFlagById(string id) {
            return columnCategoryService.GetFlagById(id);
        }

        /// <summary>
        /// 检查Culumn管理的产品单实体是否存在
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool CheckFlag(string flag, string id)
        {
            // Gets the stored flag through GetFlagById, so each check makes one service call.
            string storedFlag = GetFlagById(id);
            // Plain string equality, ordinal and case-sensitive. For example, "News" and "news" do
            // not match, and a null stored flag matches only a null argument.
            if (storedFlag == flag)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取父列表
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static IList<ColumnCategory> GetColumnCategoryByParentId(string parentId)
        {
            return columnCategoryService.GetColumnCategoryByParentId(parentId);
        }

        /// <summary>
        /// 删除PID
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public static bool DeleteColumnCategoryByPid(string pid)
        {
            // Deletes by parent id given as a string. Only a result above zero gives true.
            return columnCategoryService.DeleteColumnCategoryByPid(pid) > 0 ? true : false;
        }

        /// <summary>
        /// 根据多条件查找
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static IList<ColumnCategory> GetColumnCategoryByIds(string ids) {
            return columnCategoryService.GetColumnCategoryByIds(ids);
        }

        /// <summary>
        /// 网站地图
        /// </summary>
        /// <returns></returns>
        public static IList<ColumnCategory> GetAllColumnCategory() {
            return columnCategoryService.GetAllColumnCategory();
        }

        /// <summary>
        /// 动态条件查找
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static IList<ColumnCategory> GetColumnCategoryByWhere(string where) {
            // The where string is forwarded unchanged, with no checking done here.
            return columnCategoryService.GetColumnCategoryByWhere(where);
        }

        /// <summary>
        /// 获得父菜单
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static IList<ColumnCategory> GetFatherColumnCategoryById(string id) {
            return columnCategoryService.GetFatherColumnCategoryById(id);
        }


        /// <summary>
        /// 更新列表
        /// </summary>
        /// <returns></returns>
        public static int ModifyColumnCategoryUpdateFlag() {
            // Returns the raw integer from the service rather than a bool.
            return columnCategoryService.ModifyColumnCategoryUpdateFlag();
        }
    }
}
