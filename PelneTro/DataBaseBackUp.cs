/*
 * Static pass-through to a backup service that is created once from the chosen factory. One method
 * returns the service's string of table names, and the other forwards a path and a database name
 * and returns the service's bool unchanged.
 */
using EvveTec;
using Jaldenia_IDAL;

namespace PelneTro {
    public class DataBaseBackUp {
        //获取操作对象
        public static IDataBaseBackUp dataBaseBackUp = JaldeniaAbstractFactory.ChooseFactory().CreateDataBaseBackUp();

        /// <summary>
        /// 获取数据库中表名
        /// </summary>
        /// <returns></returns>
        public static string Getdatatable() {
            return dataBaseBackUp.Getdatatable();
        }

        /// <summary>
        /// sql数据库备份
        /// </summary>
        /// <param name="path">备份文件保存的路径</param>
        /// <param name="database"></param>
        public static bool Backupdatabase(string path, string database) {
            return dataBaseBackUp.Backupdatabase(path, database);
        }
    }
}
