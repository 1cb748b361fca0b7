/*
 * Data access for ColumnCategoryInf rows, each tied to a ColumnCategoryId. Writes take the entity
 * or separate values, and reads return single rows or lists, some of them paged by page number and
 * size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IColumnCategoryInfService
    {
        int AddColumnCategoryInf(ColumnCategoryInf columnCategoryInf);
        int AddColumnCategoryInf(int columnCategoryId, string picture, string smallPic, string bigPic, bool isColor, string color, bool isUnderLine, bool isBold, bool isItclic, bool updateFlag, DateTime updataTime);
        int ModifyColumnCategoryInf(ColumnCategoryInf columnCategoryInf);
        int ModifyColumnCategoryInf(int columnCategoryId, string picture, string smallPic, string bigPic, bool isColor, string color, bool isUnderLine, bool isBold, bool isItclic, bool updateFlag, DateTime updataTime, int id);
        int DeleteColumnCategoryInf(ColumnCategoryInf columnCategoryInf);
        /// <summary>
        /// Delete(string id) and DeleteColumnCategoryInf(string columnId) take the same single
        /// string and differ only by name. The name chosen is the only thing that decides which one
        /// runs.
        /// </summary>
        int Delete(string id);
        IList<ColumnCategoryInf> GetColumnCategoryInfByColumnid(string columnId);
        int DeleteColumnCategoryInf(string columnId);
        IList<ColumnCategoryInf> GetColumnInf(string columnIds);
        ColumnCategoryInf GetColumnCategoryInfByID(string id);
        /// <summary>
        /// Returns a string, unlike the int GetMaxId on ICategoryService, so the result must be
        /// parsed before any arithmetic.
        /// </summary>
        string GetMaxId();
        /// <summary>
        /// Adds currentPage and rowPage to the one-argument GetColumnInf; the two overloads differ
        /// only in arity.
        /// </summary>
        IList<ColumnCategoryInf> GetColumnInf(string columnIds, int currentPage, int rowPage);
        IList<ColumnCategoryInf> GetSearch(string infIds, int currentPage, int rowPage);
        int DeleteAll(string infIds);
        IList<ColumnCategoryInf> GetAllColumnCategoryInf();
        IList<ColumnCategoryInf> GetColumnCategoryInfByWhere(string @where);
        IList<ColumnCategoryInf> GetPageColumnCategoryInfByColumnId(string columnId, int page, int size);
        int ModifyColumnCategoryInfUpdateFlag();
        IList<ColumnCategoryInf> GetColumnCategoryInfBySql(string sqlStr);
    }
}
