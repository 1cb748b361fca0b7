/*
 * Operations on ColumnCategoryInfDesc rows, each tied to a ColumnCategoryInfId and a LanguageId.
 * Writes take the entity or separate values, and reads return one row or lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IColumnCategoryInfDescService
    {
        int AddColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc);
        int AddColumnCategoryInfDesc(int columnCategoryInfId, string title, int languageId, string summary, string description, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int orderNumber);
        int ModifyColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc);
        int ModifyColumnCategoryInfDesc(int columnCategoryInfId, string title, int languageId, string summary, string description, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int orderNumber, int id);
        int DeleteColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc);
        int DeleteColumnCategoryInfDesc(int id);
        /// <summary>
        /// Overloads the int and entity deletes by taking a string. A bare null therefore won't
        /// compile here, and an int argument always reaches the row-id delete instead.
        /// </summary>
        int DeleteColumnCategoryInfDesc(string columnIds);
        ColumnCategoryInfDesc GetColumnCategoryInfDescByLanguageIdAndInfId(string languageId, string infId);
        IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescBySearch(string title, string languageId);
        IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescWithoutSeo();
        /// <summary>
        /// Takes count between infIds and languageId. The paged version below instead puts
        /// languageId second, followed by page and size.
        /// </summary>
        IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescByInfIds(string infIds, int count, string languageId);
        IList<ColumnCategoryInfDesc> GetPageColumnCategoryInfDescByInfIds(string infIds, string languageId, int page, int size);
        IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescBySql(string sqlStr);
    }
}
