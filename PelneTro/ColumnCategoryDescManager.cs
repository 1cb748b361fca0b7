/*
 * Column category descriptions are stored and fetched through an IColumnCategoryDescService that
 * the factory creates and keeps in one public static field used by every method. Every method
 * forwards its arguments unchanged. The write methods convert the service's integer result to true
 * when it is above zero and to false otherwise. The read methods hand back the service's objects
 * and lists untouched.
 */
using System;
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class ColumnCategoryDescManager
    {

        public static IColumnCategoryDescService columnCategoryDescService = JaldeniaAbstractFactory.ChooseFactory().CreateColumnCategoryDescService();

        public static bool AddColumnCategoryDesc(ColumnCategoryDesc columnCategoryDesc)
        { return columnCategoryDescService.AddColumnCategoryDesc(columnCategoryDesc) > 0; }
        /// <summary>
        /// orderNumber is a double here, while CategoryDescManager takes an int, so values such as
        /// 2.5 reach the service as they are.
        /// </summary>
        public static bool AddColumnCategoryDesc(int columnCategoryId, int languageId, string externalLinks, string name, string description, double orderNumber, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime)
        { return columnCategoryDescService.AddColumnCategoryDesc(columnCategoryId, languageId, externalLinks, name, description, orderNumber, titleMark, keywordsMark, descriptionMark, updataTime) > 0; }

        public static bool ModifyColumnCategoryDesc(ColumnCategoryDesc columnCategoryDesc)
        { return columnCategoryDescService.ModifyColumnCategoryDesc(columnCategoryDesc) > 0; }

        public static bool ModifyColumnCategoryDesc(int columnCategoryId, int languageId, string externalLinks, string name, string description, double orderNumber, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int id)
        { return columnCategoryDescService.ModifyColumnCategoryDesc(columnCategoryId, languageId, externalLinks, name, description, orderNumber, titleMark, keywordsMark, descriptionMark, updataTime, id) > 0; }

        public static bool DeleteColumnCategoryDesc(ColumnCategoryDesc columnCategoryDesc)
        { return columnCategoryDescService.DeleteColumnCategoryDesc(columnCategoryDesc) > 0; }
        public static bool DeleteColumnCategoryDesc(int id)
        { return columnCategoryDescService.DeleteColumnCategoryDesc(id) > 0; }
        public static IList<ColumnCategoryDesc> GetColumnCategoryDesc(string columnCategoryIds, string languageId)
        { return columnCategoryDescService.GetColumnCategoryDesc(columnCategoryIds, languageId); }

        /// <summary>
        /// Both ids arrive as strings and are forwarded without parsing or checks.
        /// </summary>
        public static ColumnCategoryDesc GetColumnCategoryDescByColumnCategoryId(string columnCategoryId, string languageId)
        { return columnCategoryDescService.GetColumnCategoryDescByColumnCategoryId(columnCategoryId, languageId); }

        /// <summary>
        /// The maximum order number comes back as a string, not a number, so callers parse it
        /// before computing the next position.
        /// </summary>
        public static string GetMaxOrderNumber()
        { return columnCategoryDescService.GetMaxOrderNumber(); }

        public static ColumnCategoryDesc GetColumnCategoryDescByName(string name, string columnCategoryId)
        { return columnCategoryDescService.GetColumnCategoryDescByName(name, columnCategoryId); }

        /// <summary>
        /// This string overload deletes by column category id, whereas the int overload above
        /// deletes by the description's own id; the argument's type alone chooses which one runs.
        /// </summary>
        public static bool DeleteColumnCategoryDesc(string columnCategoryId)
        { return columnCategoryDescService.DeleteColumnCategoryDesc(columnCategoryId) > 0; }

        public static IList<ColumnCategoryDesc> GetColumnCategoryDescWithoutSeo()
        { return columnCategoryDescService.GetColumnCategoryDescWithoutSeo(); }
    }
}
