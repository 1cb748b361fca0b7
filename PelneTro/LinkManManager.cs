/*
 * Passes contact record operations to a service that JaldeniaAbstractFactory builds when the class
 * is first used and keeps in the static linkManService field. The write methods report true only
 * when the service returns a positive integer. The read methods return the service's objects
 * unchanged.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;

namespace PelneTro
{
    ///联系我们管理逻辑处理类
    public class LinkManManager
    {
        //ILinkManService接口的初始化对象的创建
        public static ILinkManService linkManService = JaldeniaAbstractFactory.ChooseFactory().CreateLinkManService();

        /// <summary>
        /// 添加LinkMan数据对象实例到数据库中
        /// </summary> 
        /// <param name="linkMan">LinkMan数据对象的实例</param>
        /// <returns>添加成功返回True/失败返回False</returns>
        public static bool AddLinkMan(LinkMan linkMan)
        {
            // For example, a service result of 1 gives true, while 0 gives false.
            return linkManService.AddLinkMan(linkMan) > 0 ? true : false;
        }

        /// <summary>
        /// 根据LinkMan的Id，将LinkMan数据对象实例修改到数据库中
        /// </summary>
        /// <param name="linkMan">LinkMan数据对象的实例</param>
        /// <returns>修改成功返回True/失败返回False</returns>
        public static bool ModifyLinkMan(LinkMan linkMan)
        {
            return linkManService.ModifyLinkMan(linkMan) > 0 ? true : false;
        }

        /// <summary>
        /// 根据LinkMan的Id，将LinkMan数据对象实例从数据库中删除
        /// </summary>
        /// <param name="id">LinkMan的Id</param>
        /// <returns>删除成功返回True/失败返回False</returns>
        public static bool DeleteLinkMan(int id)
        {
            // The id is an int here but a string in GetLinkManById, so callers must convert
            // between the two.
            return linkManService.DeleteLinkMan(id) > 0 ? true : false;
        }

        /// <summary>
        /// 获取数据库中所有的LinkMan数据对象实例
        /// </summary>
        /// <returns>LinkMan泛型集合</returns>
        public static IList<LinkMan> GetAllLinkMan()
        {
            return linkManService.GetAllLinkMan();
        }

        /// <summary>
        /// 根据Id获取LinkMan数据
        /// </summary>
        /// <param name="id">LinkMan数据的Id</param>
        /// <returns>联系方式信息数据对象实例</returns>
        public static LinkMan GetLinkManById(string id)
        {
            // The string id goes to the service unparsed, and any conversion or null handling is
            // left to it.
            return linkManService.GetLinkManById(id);
        }

        /// <summary>
        /// 获取数据表中OrderNumber的最大的记录值
        /// </summary>
        /// <returns>OrderNumber字段的最大值</returns>
        public static int GetMaxOrderNumber()
        {
            // The value is returned as is, and the service decides what comes back for an empty
            // table.
            return linkManService.GetMaxOrderNumber();
        }

        /// <summary>
        /// 根据语言Id获取LinkMan里的Top信息
        /// </summary>
        /// <returns>联系方式信息</returns>
        public static LinkMan GetTopLinkMan(string languageId)
        {
            // Returns one object for the language, or whatever the service returns when nothing
            // matches.
            return linkManService.GetTopLinkMan(languageId);
        }

        /// <summary>
        /// 根据语言Id获取LinkMan信息列表
        /// </summary>
        /// <returns>联系方式信息</returns>
        public static IList<LinkMan> GetLinkManByLanguageid(string languageId)
        {
            // Returns the service's list for the language without filtering it here.
            return linkManService.GetLinkManByLanguageid(languageId);
        }
    }
}
