/*
 * User accounts are managed through an IUsersService from the factory, held in one public static
 * field. Writes return true only when the service's integer result is above zero. GetUserByType
 * filters the full user list in memory instead of asking the service. CheckUserName returns true
 * when a user with the given name already exists, meaning the name is taken.
 */
using System;
using System.Collections.Generic;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class UsersManager
    {
        public static IUsersService usersService = JaldeniaAbstractFactory.ChooseFactory().CreateUsersService();
      
          public static bool AddUsers(Users users)
          { return usersService.AddUsers(users) > 0; }
          public static bool AddUsers(string loginName,string realName,string password,int userType,string phone,string email,string lastLoginTime,string ip,DateTime updataTime)
          { return usersService.AddUsers(loginName, realName, password, userType, phone, email, lastLoginTime, ip, updataTime) > 0; }
          
          public static bool ModifyUsers(Users users)
          { return usersService.ModifyUsers(users) > 0; }

          public static bool ModifyUsers(string loginName, string realName, string password, int userType, string phone, string email, string lastLoginTime, string ip, DateTime updataTime, int id)
          { return usersService.ModifyUsers(loginName, realName, password, userType, phone, email, lastLoginTime, ip, updataTime, id) > 0; }           
          
          public static bool DeleteUsers(int id)
          { return usersService.DeleteUsers(id) > 0; }

          public static Users GetUserByNameAndPwd(string loginName, string password)
          { return usersService.GetUserByNameAndPwd(loginName, password); }

          public static string GetPasswordByNameAndEmail(string loginName, string email)
          { return usersService.GetPasswordByNameAndEmail(loginName, email); }

          public static IList<Users> GetAllUsers()
          { return usersService.GetAllUsers(); }

          public static IList<Users> GetUserByType(string type)
          {
              // All users are fetched and copied into a new list in their original order, so the
              // caller gets a list separate from the one the service returned.
              IList<Users> users = new List<Users>();
              IList<Users> allUsers = GetAllUsers();
              foreach (Users  user in allUsers)
              {
                  // Only type "0" filters: it skips users whose UserType prints as "1". With users
                  // of types 0, 1 and 2, type "0" returns the 0 and 2 users, while "1" or any
                  // other value returns all three.
                  if (type == "0")
                  {
                      if (user.UserType.ToString() == "1")
                      { continue;
                      }
                  }
                  users.Add(user);
              }
              return users;
          }

          public static Users GetUsersById(string id)
          { return usersService.GetUsersById(id); }
        //根据用户名提取用户
          public static Users GetUserByName(string name)
          { return usersService.GetUserByName(name); }
          //检查用户名是否重复
        public static bool CheckUserName(string name)
          {  if (GetUserByName(name) != null)
              { return true; }
            else
              { return false; }
          }
          
    }
}
