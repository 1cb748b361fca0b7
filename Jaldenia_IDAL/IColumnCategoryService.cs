/*
 * Contract for ColumnCategory rows, which carry a ParentId and a Flag. Writes take the entity or
 * separate values, and reads fetch by id, flag, parent, an ids string or where text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IColumnCategoryService
    {
        int AddColumnCategory(ColumnCategory columnCategory);
        int AddColumnCategory(int parentId, int cateType, bool state, int type, string manageLink, string flag, bool updateFlag, DateTime updataTime);
        int ModifyColumnCategory(ColumnCategory columnCategory);
        int ModifyColumnCategory(int parentId, int cateType, bool state, int type, string manageLink, string flag, bool updateFlag, DateTime updataTime, int id);
        int DeleteColumnCategory(ColumnCategory columnCategory);
        int DeleteColumnCategory(int id);
        IList<ColumnCategory> GetColumnCategoryByParentId(string parentId, string strWhere);
        /// <summary>
        /// Takes an int id, whereas GetFlagById and GetFatherColumnCategoryById take the id as a
        /// string.
        /// </summary>
        ColumnCategory GetColumnCategoryByID(int id);
        IList<ColumnCategory> GetColumnCategoryByFlag();
        string GetMaxId();
        /// <summary>
        /// With a flag this overload returns one ColumnCategory, while the parameterless
        /// GetColumnCategoryByFlag above returns a list.
        /// </summary>
        ColumnCategory GetColumnCategoryByFlag(string flag);
        string GetFlagById(string id);
        /// <summary>
        /// Overload of GetColumnCategoryByParentId without the strWhere argument.
        /// </summary>
        IList<ColumnCategory> GetColumnCategoryByParentId(string parentId);
        int DeleteColumnCategoryByPid(string pid);
        IList<ColumnCategory> GetColumnCategoryByIds(string ids);
        IList<ColumnCategory> GetAllColumnCategory();
        IList<ColumnCategory> GetColumnCategoryByWhere(string where);
        IList<ColumnCategory> GetFatherColumnCategoryById(string id);
        int ModifyColumnCategoryUpdateFlag();
        IList<ColumnCategory> GetColumnCategoryBySql(string sqlStr);
    }
}
