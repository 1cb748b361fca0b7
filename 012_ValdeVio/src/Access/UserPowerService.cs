using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Access
{
    /// <summary>
    /// 管理员权限（user_power 表，每行一个用户ID加一个权限名）的 Access 数据访问
    /// </summary>
    public class UserPowerService : IUserPowerService
    {
        /// <summary>
        /// user_power 表的列（ID 除外），顺序即 values 的顺序
        /// </summary>
        private static readonly string[] Columns = { "userid", "power", "updatatime" };

        #region 查询
        /// <summary>
        /// 根据Sql获取权限列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<UserPower> GetUserPowerBySql(string sqlStr)
        {
            IList<UserPower> list = new List<UserPower>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr);
                foreach (DataRow dr in dt.Rows)
                {
                    UserPower userPower = new UserPower();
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
                Console.WriteLine(ex.Message.ToString());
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
                return GetUserPowerBySql("select * from [user_power] where [power]=" + SqlValue(power) + " and [userid]=" + userId)[0];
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
            int number;
            if (!int.TryParse(userId, out number))
            {
                return null;
            }
            try
            {
                return GetUserPowerBySql("select * from [user_power] where [userid]=" + number + " order by [ID]");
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
            return Execute(InsertSql(userId, power, updataTime));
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
            return ModifyUserPower(userPower.UserId, userPower.Power, userPower.UpdataTime, userPower.Id);
        }

        /// <summary>
        /// 根据属性修改权限
        /// </summary>
        /// <returns>影响行数</returns>
        public int ModifyUserPower(int userId, string power, DateTime updataTime, int id)
        {
            return Execute(UpdateSql(id, userId, power, updataTime));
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
            return Execute("delete from [user_power] where [ID]=" + id);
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
                return DBHelper.ExecuteCommand("delete from [user_power] where [userid]=" + int.Parse(userId));
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// insert 语句，values 依次对应 Columns
        /// </summary>
        private static string InsertSql(params object[] values)
        {
            return "insert into [user_power]([" + string.Join("],[", Columns) + "])values(" + string.Join(",", values.Select(SqlValue)) + ")";
        }

        /// <summary>
        /// 按 ID 修改的 update 语句，values 依次对应 Columns
        /// </summary>
        private static string UpdateSql(int id, params object[] values)
        {
            return "update [user_power] set " + string.Join(",", Columns.Select((c, i) => "[" + c + "]=" + SqlValue(values[i]))) + " where [ID]=" + id;
        }

        /// <summary>
        /// 把值写成 Jet 常量：文本加引号、单引号加倍（null 写作 ''），日期写作 'yyyy-MM-dd HH:mm:ss'，布尔写作 True/False。
        /// Mono 的 OleDbParameter 不能携带值，所以与其他 Access 类一样把值写进语句
        /// </summary>
        private static string SqlValue(object value)
        {
            if (value is DateTime)
            {
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            }
            if (value is bool || value is int)
            {
                return value.ToString();
            }
            return "'" + Convert.ToString(value).Replace("'", "''") + "'";
        }

        private static int Execute(string sql)
        {
            int line;
            try
            {
                line = DBHelper.ExecuteCommand(sql);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message.ToString());
                throw ex;
            }
            return line;
        }
    }
}
