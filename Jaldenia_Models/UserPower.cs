/*
 * Plain record linking a UserId to a Power string, with an UpdataTime timestamp.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// UserPower 实体类
    /// </summary>
    public class UserPower
    {
        public string Power { get; set; }
        public DateTime UpdataTime { get; set; }
        public int UserId { get; set; }
        public int Id { get; set; }
    }
}
