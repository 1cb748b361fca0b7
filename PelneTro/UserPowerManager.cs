/*
 * Static facade over the user power service, shared through one IUserPowerService created when the
 * class is first used from JaldeniaAbstractFactory.ChooseFactory. Add, modify and both delete
 * overloads return true only when the service result is above zero. The two lookups return the
 * service's entity or list unchanged. The two DeleteUserPower overloads differ only in parameter
 * type: the int one deletes a record by id, and the string one deletes by user id.
 */
using System;
using System.Collections.Generic;
using Jaldenia_Models;
using Jaldenia_IDAL;
using EvveTec;


namespace PelneTro
{
    public class UserPowerManager
    {
        //获取操作对象
        public static IUserPowerService userPowerService =  JaldeniaAbstractFactory.ChooseFactory().CreateUserPowerService();

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="userPower"></param>
        /// <returns></returns>
        public static bool AddUserPower(UserPower userPower)
        {
            // A result of 0 or less gives false. Service exceptions are not caught.
            if (userPowerService.AddUserPower(userPower) > 0)
                return true;
            else
                return false;
        }

        public static bool AddUserPower(
    int userId,
    string power, DateTime updataTime)
        {
            // userId and power are passed by position together with updataTime.
            if (userPowerService.AddUserPower(
        userId,
        power, updataTime) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="userPower"></param>
        /// <returns></returns>
        public static bool ModifyUserPower(UserPower userPower)
        {
            if (userPowerService.ModifyUserPower(userPower) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyUserPower(
    int userId,
    string power, DateTime updataTime, int id)
        {
            // The record id comes last, after userId, power and updataTime.
            if (userPowerService.ModifyUserPower(
        userId,
        power, updataTime, id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteUserPower(int id)
        {
            // The int overload, which deletes by record id. For example, DeleteUserPower(5)
            // resolves here, while DeleteUserPower("5") resolves to the user id overload below.
            if (userPowerService.DeleteUserPower(id) > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 根据用户ID和权限获取实体
        /// </summary>
        /// <param name="power"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static UserPower GetUserPowerByUserIdAndPower(string power, int userId) {
            // The power string comes first and the int userId second.
            return userPowerService.GetUserPowerByUserIdAndPower(power, userId);
        }
        /// <summary>
        /// 根据用户ID获取用户权限
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static IList<UserPower> GetUserPowersByUserId(string userId) {
            // The user id is a string here but an int in the add, modify and lookup-by-power
            // methods.
            return userPowerService.GetUserPowersByUserId(userId);
        }
        /// <summary>
        /// 根据用户ID删除
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static bool DeleteUserPower(string userId) {
            // Deletes by user id given as a string. Any result above zero gives true.
            return userPowerService.DeleteUserPower(userId) > 0 ? true : false;
        }
    }
}
