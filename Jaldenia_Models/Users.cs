/*
 * Plain user account record: LoginName, Password, RealName, Email, Phone, an IP string,
 * LastLoginTime, an integer UserType and an UpdataTime timestamp.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Users 实体类
    /// </summary>
    public class Users
    {
        public string Email { get; set; }
        public string IP { get; set; }
        public int Id { get; set; }
        public DateTime LastLoginTime { get; set; }
        public string LoginName { get; set; }
        public string Password { get; set; }
        public string Phone { get; set; }
        public string RealName { get; set; }
        public DateTime UpdataTime { get; set; }
        public int UserType { get; set; }
    }
}
