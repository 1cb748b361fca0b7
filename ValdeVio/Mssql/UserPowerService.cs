/*
 * Manages admin permission rows in user_power via DBHelper with parameterized SQL. Queries map
 * rows through GetUserPowerBySql, and the lookup methods catch its errors and return null. Adds,
 * edits and single-row deletes go through Execute, which logs and re-throws. Deleting by user ID
 * catches errors itself and returns -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 管理员权限（user_power 表，每行一个用户ID加一个权限名）的 SQL Server 数据访问
    /// </summary>
    public class UserPowerService : IUserPowerService
    {
        #region 查询
        /// <summary>
        /// 根据Sql获取权限列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<UserPower> GetUserPowerBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<UserPower> list = new List<UserPower>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    UserPower userPower = new UserPower();
                    // Per-column try blocks: a missing or unconvertible column leaves that
                    // property at its default, but the row is still listed.
                    try { userPower.Id = Convert.ToInt32(dr["ID"]); } catch { }
                    try { userPower.UserId = Convert.ToInt32(dr["userid"]); } catch { }
                    try { userPower.Power = dr["power"].ToString(); } catch { }
                    try { userPower.UpdataTime = Convert.ToDateTime(dr["updatatime"]); } catch { }
                    list.Add(userPower);
                }
                return list;
            }
            catch (Exception ex)
            {
                // Query errors are logged and re-thrown; the lookup methods below catch them.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 根据权限名和用户ID获取权限（注意参数顺序：权限在前），没有该权限时返回 null
        /// </summary>
        /// <param name="power">权限名</param>
        /// <param name="userId">用户ID</param>
        /// <returns></returns>
        public UserPower GetUserPowerByUserIdAndPower(string power, int userId)
        {
            try
            {
                // There is no order by, so if the pair appears more than once, the server decides
                // which row comes first; an empty result throws on [0] and returns null.
                return GetUserPowerBySql("select * from [user_power] where [power]=@power and [userid]=@userid",
                    new SqlParameter("@power", power), new SqlParameter("@userid", userId))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据用户ID获取其全部权限
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns></returns>
        public IList<UserPower> GetUserPowersByUserId(string userId)
        {
            int numericUserId;
            // A non-integer userId returns null, while a valid ID with no permissions returns an
            // empty list, so callers must check both.
            if (!int.TryParse(userId, out numericUserId))
            {
                return null;
            }
            try
            {
                // Rows come back in ascending ID order.
                return GetUserPowerBySql("select * from [user_power] where [userid]=@userid order by [ID]", new SqlParameter("@userid", numericUserId));
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加权限
        /// </summary>
        /// <param name="userPower">权限</param>
        /// <returns>影响行数</returns>
        public int AddUserPower(UserPower userPower)
        {
            // Id is not passed; the insert leaves [ID] out of its column list.
            return AddUserPower(userPower.UserId, userPower.Power, userPower.UpdataTime);
        }

        /// <summary>
        /// 根据属性添加权限
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="power">权限名</param>
        /// <param name="updataTime">更新时间</param>
        /// <returns>影响行数</returns>
        public int AddUserPower(int userId, string power, DateTime updataTime)
        {
            return Execute("insert into [user_power]([userid],[power],[updatatime])" +
                "values(@userid,@power,@updatatime)",
                new SqlParameter("@userid", userId), new SqlParameter("@power", power),
                new SqlParameter("@updatatime", updataTime));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改权限
        /// </summary>
        /// <param name="userPower">权限</param>
        /// <returns>影响行数</returns>
        public int ModifyUserPower(UserPower userPower)
        {
            // Every field, including UserId, is overwritten on the row matched by Id.
            return ModifyUserPower(userPower.UserId, userPower.Power, userPower.UpdataTime, userPower.Id);
        }

        /// <summary>
        /// 根据属性修改权限
        /// </summary>
        /// <returns>影响行数</returns>
        public int ModifyUserPower(int userId, string power, DateTime updataTime, int id)
        {
            // Gives 0 rows affected when no row has that ID.
            return Execute("update [user_power] set [userid]=@userid,[power]=@power,[updatatime]=@updatatime where [ID]=@ID",
                new SqlParameter("@userid", userId), new SqlParameter("@power", power),
                new SqlParameter("@updatatime", updataTime), new SqlParameter("@ID", id));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除一条权限
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>影响行数</returns>
        public int DeleteUserPower(int id)
        {
            // Removes one permission by row ID; the string overload below removes all of a user's
            // rows.
            return Execute("delete from [user_power] where [ID]=@ID", new SqlParameter("@ID", id));
        }

        /// <summary>
        /// 根据用户ID删除其全部权限
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns>影响行数，出错返回 -1</returns>
        public int DeleteUserPower(string userId)
        {
            try
            {
                // int.Parse sits inside the try, so "abc" or null also yields -1 rather than an
                // exception; "5" deletes every row for user 5 and returns how many.
                return DBHelper.ExecuteCommand("delete from [user_power] where [userid]=@userid", new SqlParameter("@userid", int.Parse(userId)));
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        private static int Execute(string sql, params SqlParameter[] paras)
        {
            int line;
            try
            {
                line = DBHelper.ExecuteCommand(sql, paras);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                // Logs and re-throws, unlike DeleteUserPower(string), so these writes surface
                // errors as exceptions.
                throw ex;
            }
            return line;
        }
    }
}
