/*
 * Holds one Category as settable properties for ICategoryService.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Category 实体类
    /// </summary>
    public class Category
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Picture { get; set; }
        public bool State { get; set; }
        public DateTime UpdataTime { get; set; }
        /// <summary>
        /// Like State, this defaults to false in a new instance.
        /// </summary>
        public bool UpdateFlag { get; set; }
    }
}
