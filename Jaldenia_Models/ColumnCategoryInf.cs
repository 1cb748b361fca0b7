/*
 * Holds one ColumnCategoryInf for IColumnCategoryInfService, tied to a column category by
 * ColumnCategoryId.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// ColumnCategoryInf 实体类
    /// </summary>
    public class ColumnCategoryInf
    {
        public string BigPic { get; set; }
        public string Color { get; set; }
        public int ColumnCategoryId { get; set; }
        public int Id { get; set; }
        public bool IsBold { get; set; }
        public bool IsColor { get; set; }
        /// <summary>
        /// Spelled IsItclic, matching the isItclic parameter of the flat add and modify. All four
        /// Is flags default to false.
        /// </summary>
        public bool IsItclic { get; set; }
        public bool IsUnderLine { get; set; }
        public string Picture { get; set; }
        public string SmallPic { get; set; }
        public DateTime UpdataTime { get; set; }
        public bool UpdateFlag { get; set; }
    }
}
