/*
 * Static facade over the statistics service, shared through one IStatisticsService created when
 * the class is first used from JaldeniaAbstractFactory.ChooseFactory. Add, modify and delete
 * return true only when the service result is above zero. The three queries return the service's
 * typed list or untyped ArrayList unchanged. Every field of a statistics record, including the
 * time and date values, is passed as a string, so no date parsing or validation happens in this
 * class.
 */
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;

namespace PelneTro
{
    public class StatisticsManager
    {
        //获取操作对象
        public static IStatisticsService statisticsService = JaldeniaAbstractFactory.ChooseFactory().CreateStatisticsService();

        #region 增加
                /// <summary>
        /// 插入
        /// </summary>
        /// <param name="statistics"></param>
        /// <returns></returns>
        public static bool AddStatistics(Statistics statistics)
        {
            // Zero or a negative result gives false. Exceptions from the service reach the caller.
            if (statisticsService.AddStatistics(statistics) > 0)
                return true;
            else
                return false;
        }

        public static bool AddStatistics(string referer, string pageUrl, string firstTime, string lastTime, string timeZone, string ip, string searchText, string domain, string dateAdded)
        {
            // Nine strings are passed by position. Because they share one type, swapping, for
            // example, firstTime and lastTime compiles but stores the values the wrong way round.
            if (statisticsService.AddStatistics(referer, pageUrl,
            firstTime, lastTime, timeZone, ip, searchText, domain, dateAdded) > 0)
                return true;
            else
                return false;
        }
        #endregion

        #region 修改
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="statistics"></param>
        /// <returns></returns>
        public static bool ModifyStatistics(Statistics statistics)
        {
            if (statisticsService.ModifyStatistics(statistics) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyStatistics(string referer, string pageUrl, string firstTime, string lastTime, string timeZone, string ip, string searchText, string domain, string dateAdded, int id)
        {
            // Same nine strings as the add overload, followed by the int id of the record to
            // change.
            if (statisticsService.ModifyStatistics(referer, pageUrl,
            firstTime, lastTime, timeZone, ip, searchText, domain, dateAdded, id) > 0)
                return true;
            else
                return false;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteStatistics(int id)
        {
            // Deletes by int id. Only a result above zero gives true.
            if (statisticsService.DeleteStatistics(id) > 0)
                return true;
            else
                return false;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 根据时间group查询
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public static IList<Statistics> GetStatisticsByDateTime(string dateStart, string dateEnd, string group)
        {
            // The dates and the group value are strings, forwarded unparsed.
            return statisticsService.GetStatisticsByDateTime(dateStart, dateEnd, group);
        }

        /// <summary>
        /// 根据分组日期统计
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <param name="currentPage"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public static ArrayList GetStatisticsByGroup(string dateStart, string dateEnd, int currentPage, int row)
        {
            // Returns an untyped ArrayList, so callers must cast its elements. currentPage and row
            // are forwarded without range checks.
            return statisticsService.GetStatisticsByGroup(dateStart, dateEnd, currentPage, row);
        }
        /// <summary>
        /// 网站访问量统计
        /// </summary>
        /// <param name="search_text"></param>
        /// <param name="domain"></param>
        /// <param name="start_time"></param>
        /// <param name="end_time"></param>
        /// <param name="size"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public static System.Collections.ArrayList Getstatisticinf(string search_text, string domain,
        string start_time, string end_time, int size, int page)
        {
            // size and page are forwarded as given. The result is an untyped ArrayList from the
            // service.
            return statisticsService.Getstatisticinf(search_text, domain, start_time, end_time, size, page);
        }
        #endregion
    }
}
