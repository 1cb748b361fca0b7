/*
 * Forwards add, modify, delete and read calls for the Config record to a service that
 * JaldeniaAbstractFactory builds once and keeps in the static configService field, turning
 * positive integer results of the writes into true.
 */
using System.Data.SqlClient;
using Jaldenia_IDAL;
using EvveTec;
using Jaldenia_Models;

namespace PelneTro
{
    /// <summary>
    /// Config 管理逻辑处理类
    /// </summary>
    public class ConfigManager
    {
        //IConfigService接口的初始化对象的创建
        public static IConfigService configService = JaldeniaAbstractFactory.ChooseFactory().CreateConfigService(); 

        /// <summary>
        /// 添加Config数据对象实例到数据库中
        /// </summary>
        /// <param name="config">Config数据对象的实例</param>
        /// <returns>添加成功返回True/失败返回False</returns>
        public static bool AddConfig(Config config)
        {
            // A service result of 1 gives true; 0 or below gives false.
            return configService.AddConfig(config) > 0 ? true : false;
        }
        
        /// <summary>
        /// 根据Config的Id，将Config数据对象实例修改到数据库中
        /// </summary>
        /// <param name="config">Config数据对象的实例</param>
        /// <returns>修改成功返回True/失败返回False</returns>
        public static bool ModifyConfig(Config config)
        {
            return configService.ModifyConfig(config) > 0 ? true : false;
        }

        /// <summary>
        /// 根据Config的Id，将Config数据对象实例从数据库中删除
        /// </summary>
        /// <param name="id">Config的Id</param>
        /// <returns>删除成功返回True/失败返回False</returns>
        public static bool DeleteConfig(int id)
        {
            // Exceptions from the service are not caught here.
            return configService.DeleteConfig(id) > 0 ? true : false;
        }

        //获取Config数据
        public static Config GetConfig()
        {
            // Returns whatever the service gives, with no null check.
            return configService.GetConfig();
        }
    }
}
