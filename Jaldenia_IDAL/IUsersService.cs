/*
 * Users records support entity and field-by-field writes and delete by int id. Reads are by id, by
 * name, by name with password, or by name with email.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IUsersService
    {
        int AddUsers(Users users);
        /// <summary>
        /// lastLoginTime is a string while updataTime is a DateTime. The flat ModifyUsers repeats
        /// this order with id last.
        /// </summary>
        int AddUsers(string loginName, string realName, string password, int userType, string phone, string email, string lastLoginTime, string ip, DateTime updataTime);
        int ModifyUsers(Users users);
        int ModifyUsers(string loginName, string realName, string password, int userType, string phone, string email, string lastLoginTime, string ip, DateTime updataTime, int id);
        int DeleteUsers(int id);
        Users GetUserByNameAndPwd(string loginName, string password);
        string GetPasswordByNameAndEmail(string loginName, string email);
        IList<Users> GetAllUsers();
        Users GetUsersById(string id);
        Users GetUserByName(string name);
    }
}
