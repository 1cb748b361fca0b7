/*
 * Data access for ColumnCategoryDesc rows, each tied to a ColumnCategoryId and a LanguageId.
 * Writes take the entity or separate values, and lookups take ids as strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IColumnCategoryDescService
    {
        int AddColumnCategoryDesc(ColumnCategoryDesc columnCategoryDesc);
        /// <summary>
        /// orderNumber is a double, matching ColumnCategoryDesc.OrderNumber, yet GetMaxOrderNumber
        /// returns a string. A caller must therefore parse that string before comparing it or
        /// adding to it.
        /// </summary>
        int AddColumnCategoryDesc(int columnCategoryId, int languageId, string externalLinks, string name, string description, double orderNumber, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime);
        int ModifyColumnCategoryDesc(ColumnCategoryDesc columnCategoryDesc);
        int ModifyColumnCategoryDesc(int columnCategoryId, int languageId, string externalLinks, string name, string description, double orderNumber, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int id);
        int DeleteColumnCategoryDesc(ColumnCategoryDesc columnCategoryDesc);
        int DeleteColumnCategoryDesc(int id);
        IList<ColumnCategoryDesc> GetColumnCategoryDesc(string columnCategoryIds, string languageId);
        ColumnCategoryDesc GetColumnCategoryDescByColumnCategoryId(string columnCategoryId, string languageId);
        string GetMaxOrderNumber();
        ColumnCategoryDesc GetColumnCategoryDescByName(string name, string columnCategoryId);
        /// <summary>
        /// An int binds to DeleteColumnCategoryDesc(int id), and a bare null is ambiguous with the
        /// entity overload. To reach this overload, columnCategoryId has to be a non-null string.
        /// </summary>
        int DeleteColumnCategoryDesc(string columnCategoryId);
        IList<ColumnCategoryDesc> GetColumnCategoryDescWithoutSeo();
        IList<ColumnCategoryDesc> GetColumnCategoryDescBySql(string sqlStr);
    }
}
