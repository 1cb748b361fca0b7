/*
 * Holds one ColumnCategory for IColumnCategoryService, including the ParentId and Flag values that
 * its methods also take.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// ColumnCategory 实体类
    /// </summary>
    public class ColumnCategory
    {
        public int CateType { get; set; }
        public string Flag { get; set; }
        public int Id { get; set; }
        public string ManageLink { get; set; }
        public int ParentId { get; set; }
        public bool State { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue until it is set.
        /// </summary>
        public DateTime UpdataTime { get; set; }
        public bool UpdateFlag { get; set; }
    }
}
