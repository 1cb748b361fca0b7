/*
 * Backup support for SQL Server: one method lists user tables for display, and the other runs
 * BACKUP DATABASE through DBHelper. Both swallow errors and report them only as an empty string or
 * false.
 */
using System;
using System.Data;
using Jaldenia_IDAL;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// SQL Server 数据库备份：列出用户表，BACKUP DATABASE 到指定文件
    /// </summary>
    public class DataBaseBackUp : IDataBaseBackUp
    {
        /// <summary>
        /// 获取数据库中的用户表名，按名称排序，以逗号分隔（供备份页面显示）
        /// </summary>
        /// <returns>表名列表，出错为空串</returns>
        public string Getdatatable()
        {
            try
            {
                // xtype 'U' limits sysobjects to user tables, so system objects are left out of
                // the list.
                DataTable dt = DBHelper.GetDataSet("select [name] from sysobjects where xtype='U' order by [name]");
                string tables = "";
                foreach (DataRow dr in dt.Rows)
                {
                    // A comma goes before every name but the first, so rows a and b give "a,b"; no
                    // rows gives "", the same result as an error.
                    tables += (tables == "" ? "" : ",") + dr["name"].ToString();
                }
                return tables;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// sql数据库备份
        /// </summary>
        /// <param name="path">备份文件的完整路径（数据库服务器上的路径）</param>
        /// <param name="database">数据库名（连接字符串的 Initial Catalog）</param>
        /// <returns>语句执行成功为 true</returns>
        public bool Backupdatabase(string path, string database)
        {
            try
            {
                // BACKUP 不返回行数，没有异常即成功
                DBHelper.ExecuteCommand("backup database [" + database.Replace("]", "]]") + "] to disk='" + path.Replace("'", "''") + "'");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
