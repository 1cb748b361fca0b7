/*
 * Static facade over the home mark service. Add, modify and delete forward to one shared
 * IHomeMarkService and return true only when its result is above zero. The single lookup returns
 * the service's HomeMark for a language id unchanged. The service is built once, when the class is
 * first used, from the factory chosen by JaldeniaAbstractFactory.ChooseFactory.
 */
using System;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;


namespace PelneTro
{
    public class HomeMarkManager
    {
        //获取操作对象
        public static IHomeMarkService homeMarkService = JaldeniaAbstractFactory.ChooseFactory().CreateHomeMarkService();

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="homeMark"></param>
        /// <returns></returns>
        public static bool AddHomeMark(HomeMark homeMark)
        {
            // A result of 0 or less gives false. Service exceptions pass through.
            if (homeMarkService.AddHomeMark(homeMark) > 0)
                return true;
            else
                return false;
        }

        public static bool AddHomeMark(
string titleMark,
string keywordsMark,
string descriptionMark,
int languageId, DateTime updataTime)
        {
            // titleMark, keywordsMark and descriptionMark are all strings passed by position, so
            // their order must match the service's.
            if (homeMarkService.AddHomeMark(
 titleMark,
 keywordsMark,
 descriptionMark,
 languageId, updataTime) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="homeMark"></param>
        /// <returns></returns>
        public static bool ModifyHomeMark(HomeMark homeMark)
        {
            if (homeMarkService.ModifyHomeMark(homeMark) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyHomeMark(
       string titleMark,
       string keywordsMark,
       string descriptionMark,
       int languageId, DateTime updataTime, int id)
        {
            // Same as the add overload, with the record id appended last.
            if (homeMarkService.ModifyHomeMark(
         titleMark,
         keywordsMark,
         descriptionMark,
         languageId, updataTime, id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteHomeMark(int id)
        {
            // Deletes by int id. Only a result above zero gives true.
            if (homeMarkService.DeleteHomeMark(id) > 0)
                return true;
            else
                return false;
        }

        public static HomeMark GetHomeMarkByLanguageId(string languageId)
        {
            // The language id is a string here but an int in the add and modify overloads.
            return homeMarkService.GetHomeMarkByLanguageId(languageId);
        }

    }
}
