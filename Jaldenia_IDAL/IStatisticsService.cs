/*
 * Statistics records are written with every field passed as a string, including the times and
 * dateAdded. Reads filter by date range, by group or by search values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IStatisticsService
    {
        int AddStatistics(Statistics statistics);
        int AddStatistics(string referer, string pageUrl, string firstTime, string lastTime, string timeZone, string ip, string searchText, string domain, string dateAdded);
        int ModifyStatistics(Statistics statistics);
        int ModifyStatistics(string referer, string pageUrl, string firstTime, string lastTime, string timeZone, string ip, string searchText, string domain, string dateAdded, int id);
        int DeleteStatistics(int id);
        IList<Statistics> GetStatisticsByDateTime(string dateStart, string dateEnd, string group);
        ArrayList GetStatisticsByGroup(string dateStart, string dateEnd, int currentPage, int rowPage);
        /// <summary>
        /// Returns a non-generic ArrayList, as GetStatisticsByGroup does. It takes size before
        /// page, the reverse of that method's currentPage, rowPage.
        /// </summary>
        ArrayList Getstatisticinf(string search_text, string domain, string start_time, string end_time, int size, int page);
        IList<Statistics> GetStatisticsBySql(string sqlStr);
    }
}
