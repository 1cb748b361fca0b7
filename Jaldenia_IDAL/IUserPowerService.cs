/*
 * Data access for UserPower rows, each a userId paired with a power string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IUserPowerService
    {
        int AddUserPower(UserPower userPower);
        int AddUserPower(int userId, string power, DateTime updataTime);
        int ModifyUserPower(UserPower userPower);
        int ModifyUserPower(int userId, string power, DateTime updataTime, int id);
        int DeleteUserPower(int id);
        /// <summary>
        /// Takes power first and userId second, the reverse of the order in the method's name.
        /// </summary>
        UserPower GetUserPowerByUserIdAndPower(string power, int userId);
        IList<UserPower> GetUserPowersByUserId(string userId);
        /// <summary>
        /// An int argument binds to DeleteUserPower(int id), so userId must be a string to reach
        /// this overload.
        /// </summary>
        int DeleteUserPower(string userId);
    }
}
