/*
 * Reads the Access database's user table names and copies the database file configured as connStr
 * to a backup path, turning every failure into an empty string or false.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using Jaldenia_IDAL;

namespace ValdeVio.Access
{
    /// <summary>
    /// Access 数据库备份：列出用户表，把数据库文件复制到指定路径
    /// </summary>
    public class DataBaseBackUp : IDataBaseBackUp
    {
        /// <summary>
        /// 获取数据库中的用户表名（Jet 系统表 MSysObjects 中 Type=1、Flags=0 的行），按名称排序，以逗号分隔
        /// </summary>
        /// <returns>表名列表，出错为空串</returns>
        public string Getdatatable()
        {
            try
            {
                DataTable dt = DBHelper.GetDataSet("select [Name] from [MSysObjects] where [Type]=1 and [Flags]=0 order by [Name]");
                string tables = "";
                foreach (DataRow dr in dt.Rows)
                {
                    // The comma goes in only before the second and later names, so rows A and B
                    // give "A,B" and no rows give an empty string.
                    tables += (tables == "" ? "" : ",") + dr["Name"].ToString();
                }
                return tables;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 数据库备份：把连接字符串 connStr 的 Data Source 文件复制到 path（已有同名文件时失败）
        /// </summary>
        /// <param name="path">备份文件的完整路径</param>
        /// <param name="database">不使用，Access 数据库即 Data Source 文件</param>
        /// <returns>复制后文件存在为 true</returns>
        public bool Backupdatabase(string path, string database)
        {
            try
            {
                DbConnectionStringBuilder conn = new DbConnectionStringBuilder();
                conn.ConnectionString = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
                // File.Copy here does not overwrite, so an existing file at path, a missing
                // connStr entry or a missing Data Source key throws into the catch and gives
                // false.
                File.Copy(conn["Data Source"].ToString(), path);
                return File.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
