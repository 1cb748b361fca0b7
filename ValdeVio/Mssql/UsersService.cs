/*
 * Reads and writes the [user] table of administrators through DBHelper, passing every value as a
 * SqlParameter. GetUsersBySql turns each returned row into a Users object. The lookup methods go
 * through GetFirst, which takes the first row and turns both no match and any error into null. The
 * insert, update and delete methods go through Execute, which returns the affected row count and
 * lets database errors reach the caller. Passwords are stored and compared exactly as they are
 * passed in.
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
    /// 后台管理员（[user] 表）的 SQL Server 数据访问；密码由调用方加密后传入，这里只按原样存取和比较
    /// </summary>
    public class UsersService : IUsersService
    {
        #region 查询
        /// <summary>
        /// 根据Sql获取管理员列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<Users> GetUsersBySql(string sqlStr, params SqlParameter[] paras)
        {
            // An empty result set gives an empty list, not null.
            IList<Users> list = new List<Users>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    Users users = new Users();
                    // Each column is read in its own try. A missing column (dr[...] throws) or a
                    // value that won't convert, such as a DBNull id or date, leaves only that
                    // property at its default, and the rest of the row is still filled. String
                    // columns don't fail on DBNull, because DBNull.ToString() gives an empty
                    // string, so a null email comes back as "".
                    try { users.Id = Convert.ToInt32(dr["ID"]); } catch { }
                    try { users.LoginName = dr["loginname"].ToString(); } catch { }
                    try { users.RealName = dr["realname"].ToString(); } catch { }
                    try { users.Password = dr["password"].ToString(); } catch { }
                    try { users.UserType = Convert.ToInt32(dr["user_type"]); } catch { }
                    try { users.Phone = dr["phone"].ToString(); } catch { }
                    try { users.Email = dr["email"].ToString(); } catch { }
                    try { users.LastLoginTime = Convert.ToDateTime(dr["lastlogintime"]); } catch { }
                    try { users.IP = dr["ip"].ToString(); } catch { }
                    try { users.UpdataTime = Convert.ToDateTime(dr["updatatime"]); } catch { }
                    list.Add(users);
                }
                return list;
            }
            catch (Exception ex)
            {
                // Query errors are written to the console and thrown again. GetFirst and
                // GetAllUsers catch them, so only direct callers of this method see the exception.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 登录：根据用户名和（已加密的）密码获取管理员，不匹配时返回 null
        /// </summary>
        /// <param name="loginName">用户名</param>
        /// <param name="password">加密后的密码</param>
        /// <returns></returns>
        public Users GetUserByNameAndPwd(string loginName, string password)
        {
            // Both values must match in the same row. If several rows match, GetFirst returns
            // whichever the query yields first.
            return GetFirst("select * from [user] where [loginname]=@loginname and [password]=@password",
                new SqlParameter("@loginname", loginName), new SqlParameter("@password", password));
        }

        /// <summary>
        /// 找回密码：根据用户名和邮箱获取（加密的）密码，不匹配时返回 ""
        /// </summary>
        /// <param name="loginName">用户名</param>
        /// <param name="email">邮箱</param>
        /// <returns></returns>
        public string GetPasswordByNameAndEmail(string loginName, string email)
        {
            try
            {
                // Only the password column is read, as a scalar, so no row mapping is involved.
                object password = DBHelper.GetScalar("select [password] from [user] where [loginname]=@loginname and [email]=@email",
                    new SqlParameter("@loginname", loginName), new SqlParameter("@email", email));
                // A null scalar means no matching row. Both that case and any database error
                // caught below give the same "" result.
                return password == null ? "" : password.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取全部管理员
        /// </summary>
        /// <returns></returns>
        public IList<Users> GetAllUsers()
        {
            try
            {
                return GetUsersBySql("select * from [user] order by [ID]");
            }
            catch (Exception)
            {
                // Any error gives null, while an empty table gives an empty list, so callers need
                // to handle both.
                return null;
            }
        }

        /// <summary>
        /// 根据ID获取管理员，没有时返回 null
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public Users GetUsersById(string id)
        {
            int numericId;
            // TryParse rejects null, empty, non-numeric and out-of-range text (e.g. "abc" or
            // "3000000000"), and those return null without running a query. "12" queries ID 12.
            if (!int.TryParse(id, out numericId))
            {
                return null;
            }
            return GetFirst("select * from [user] where [ID]=@ID", new SqlParameter("@ID", numericId));
        }

        /// <summary>
        /// 根据用户名获取管理员，没有时返回 null
        /// </summary>
        /// <param name="name">用户名</param>
        /// <returns></returns>
        public Users GetUserByName(string name)
        {
            return GetFirst("select * from [user] where [loginname]=@loginname", new SqlParameter("@loginname", name));
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加管理员
        /// </summary>
        /// <param name="users">管理员</param>
        /// <returns>影响行数</returns>
        public int AddUsers(Users users)
        {
            // ID is not in the column list, so the database supplies it and users.Id is not
            // written. The result is Execute's affected row count.
            return Execute("insert into [user]([loginname],[realname],[password],[user_type],[phone],[email],[lastlogintime],[ip],[updatatime])" +
                "values(@loginname,@realname,@password,@user_type,@phone,@email,@lastlogintime,@ip,@updatatime)",
                new SqlParameter("@loginname", users.LoginName), new SqlParameter("@realname", users.RealName),
                new SqlParameter("@password", users.Password), new SqlParameter("@user_type", users.UserType),
                new SqlParameter("@phone", users.Phone), new SqlParameter("@email", users.Email),
                new SqlParameter("@lastlogintime", users.LastLoginTime), new SqlParameter("@ip", users.IP),
                new SqlParameter("@updatatime", users.UpdataTime));
        }

        /// <summary>
        /// 根据属性添加管理员
        /// </summary>
        /// <returns>影响行数</returns>
        public int AddUsers(string loginName, string realName, string password, int userType, string phone, string email, string lastLoginTime, string ip, DateTime updataTime)
        {
            // lastLoginTime is parsed with Convert.ToDateTime under the current culture before
            // Execute runs. Text that won't parse throws a FormatException from this method, and a
            // null string becomes DateTime.MinValue.
            return Execute("insert into [user]([loginname],[realname],[password],[user_type],[phone],[email],[lastlogintime],[ip],[updatatime])" +
                "values(@loginname,@realname,@password,@user_type,@phone,@email,@lastlogintime,@ip,@updatatime)",
                new SqlParameter("@loginname", loginName), new SqlParameter("@realname", realName),
                new SqlParameter("@password", password), new SqlParameter("@user_type", userType),
                new SqlParameter("@phone", phone), new SqlParameter("@email", email),
                new SqlParameter("@lastlogintime", Convert.ToDateTime(lastLoginTime)), new SqlParameter("@ip", ip),
                new SqlParameter("@updatatime", updataTime));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 根据ID修改管理员（所有列一并写回）
        /// </summary>
        /// <param name="users">管理员</param>
        /// <returns>影响行数</returns>
        public int ModifyUsers(Users users)
        {
            // Every column is overwritten with the object's values, Password included. The object
            // should therefore be a full record, e.g. one read by GetUsersById with changes
            // applied. users.Id picks the row.
            return Execute("update [user] set [loginname]=@loginname,[realname]=@realname,[password]=@password,[user_type]=@user_type," +
                "[phone]=@phone,[email]=@email,[lastlogintime]=@lastlogintime,[ip]=@ip,[updatatime]=@updatatime where [ID]=@ID",
                new SqlParameter("@loginname", users.LoginName), new SqlParameter("@realname", users.RealName),
                new SqlParameter("@password", users.Password), new SqlParameter("@user_type", users.UserType),
                new SqlParameter("@phone", users.Phone), new SqlParameter("@email", users.Email),
                new SqlParameter("@lastlogintime", users.LastLoginTime), new SqlParameter("@ip", users.IP),
                new SqlParameter("@updatatime", users.UpdataTime), new SqlParameter("@ID", users.Id));
        }

        /// <summary>
        /// 根据属性修改管理员
        /// </summary>
        /// <returns>影响行数</returns>
        public int ModifyUsers(string loginName, string realName, string password, int userType, string phone, string email, string lastLoginTime, string ip, DateTime updataTime, int id)
        {
            // Runs the same update from separate values. lastLoginTime is parsed as in the string
            // overload of AddUsers, with the same FormatException on bad text.
            return Execute("update [user] set [loginname]=@loginname,[realname]=@realname,[password]=@password,[user_type]=@user_type," +
                "[phone]=@phone,[email]=@email,[lastlogintime]=@lastlogintime,[ip]=@ip,[updatatime]=@updatatime where [ID]=@ID",
                new SqlParameter("@loginname", loginName), new SqlParameter("@realname", realName),
                new SqlParameter("@password", password), new SqlParameter("@user_type", userType),
                new SqlParameter("@phone", phone), new SqlParameter("@email", email),
                new SqlParameter("@lastlogintime", Convert.ToDateTime(lastLoginTime)), new SqlParameter("@ip", ip),
                new SqlParameter("@updatatime", updataTime), new SqlParameter("@ID", id));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除管理员
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>影响行数</returns>
        public int DeleteUsers(int id)
        {
            // The result is the affected row count, 0 when no row has that ID.
            return Execute("delete from [user] where [ID]=@ID", new SqlParameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// Shared by the single-row lookups; it takes element [0] of GetUsersBySql's list. Because
        /// GetUsersBySql rethrows, database errors also end up in the catch below and return null.
        /// </summary>
        private Users GetFirst(string sql, params SqlParameter[] paras)
        {
            try
            {
                // 没有匹配行时 [0] 抛出异常，与出错一样返回 null
                return GetUsersBySql(sql, paras)[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs one insert, update or delete through DBHelper.ExecuteCommand and returns its row
        /// count.
        /// </summary>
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
                // The message is logged and the exception rethrown, so AddUsers, ModifyUsers and
                // DeleteUsers pass it on to their callers; none of them catch it.
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return line;
        }
    }
}
