/*
 * Lists the operations on Category rows, which carry a ParentId. Writes take the entity or
 * separate values, and lookups return lists or a single Category.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface ICategoryService
    {
        int AddCategory(Category category);
        int AddCategory(int parentId, string picture, bool state, bool updateFlag, DateTime updataTime);
        int ModifyCategory(Category category);
        int ModifyCategory(int parentId, string picture, bool state, bool updateFlag, DateTime updataTime, int id);
        int DeleteCategory(Category category);
        int DeleteCategory(int id);
        IList<Category> GetCategorysByParentId(string parentId);
        Category GetCategoryById(string id);
        /// <summary>
        /// Shares its name with ModifyCategory(Category), so a bare null argument is ambiguous and
        /// won't compile.
        /// </summary>
        int ModifyCategory(string ids);
        /// <summary>
        /// Int twin of the string GetCategorysByParentId; the argument type alone picks which one
        /// runs.
        /// </summary>
        IList<Category> GetCategorysByParentId(int parentId);
        int GetMaxId();
        IList<Category> GetCategoryIsShowById(string ids);
        IList<Category> GetAllCategory();
        IList<Category> GetCategoryByIds(string ids);
        IList<Category> GetCategoryByWhere(string where);
        IList<Category> GetFatherCategoryById(string id);
        int ModifyCategoryUpdateFlag();
    }
}
