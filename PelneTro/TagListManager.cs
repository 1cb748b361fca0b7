/*
 * Static facade over the tag list service. The string-based overloads build or update a TagList
 * here, converting languageId and orderNumber with Convert.ToInt16 before calling the one shared
 * ITagListService. AddTagList returns the service's TagList. The BoolAddTagList variants turn a
 * non-null result into true. Modify and delete return true only when the service result is above
 * zero. The service is created once, when the class is first used, from
 * JaldeniaAbstractFactory.ChooseFactory.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;

namespace PelneTro
{
    public class TagListManager
    {

        //获取操作对象
        public static ITagListService tagListService = JaldeniaAbstractFactory.ChooseFactory().CreateTagListService();

        /// <summary>
        /// 通过ID获得实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TagList GetTagListById(string id)
        {
            return tagListService.GetTagListById(id);
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="tagList"></param>
        /// <returns></returns>
        public static TagList AddTagList(TagList tagList)
        {
            // Returns the service's TagList as is, with no null check here.
            return tagListService.AddTagList(tagList);
        }

        public static TagList AddTagList(string languageId, string name, string orderNumber, string url) {
            TagList tagList = new TagList();
            // Convert.ToInt16 accepts a value from -32768 to 32767. "12" becomes 12, null becomes
            // 0, "abc" throws FormatException and "40000" throws OverflowException. These
            // exceptions are not caught in this overload.
            tagList.LanguageId = Convert.ToInt16(languageId);
            tagList.Name = name;
            tagList.OrderNumber = Convert.ToInt16(orderNumber);
            tagList.Url = url;
            return tagListService.AddTagList(tagList);
        }

        /// <summary>
        /// Success here means the service returned a non-null TagList, not a positive number.
        /// </summary>
        public static bool BoolAddTagList(TagList tagList)
        {
            TagList addedTagList = tagListService.AddTagList(tagList);
            if (addedTagList != null)
                return true;
            else
                return false;
        }

        public static bool BoolAddTagList(string languageId, string name, string orderNumber, string url)
        {
            bool added = false;
            // Unlike the plain string overload, any exception in this block, including a failed
            // Convert.ToInt16 or a service error, is caught and turned into false.
            try
            {
                TagList tagList = new TagList();
                tagList.LanguageId = Convert.ToInt16(languageId);
                tagList.Name = name;
                tagList.OrderNumber = Convert.ToInt16(orderNumber);
                tagList.Url = url;
                TagList addedTagList = tagListService.AddTagList(tagList);
                if (addedTagList != null)
                    added = true;
                else
                    added = false;
                return added;
            }
            catch
            {
                // The catch covers all exceptions, so the caller cannot tell a conversion failure
                // from a service failure.
                return false;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="tagList"></param>
        /// <returns></returns>
        public static bool ModifyTagList(TagList tagList)
        {
            if (tagListService.ModifyTagList(tagList) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyTagList(string languageId, string name, string orderNumber, string url, string id)
        {
            // Loads the existing record first, so fields not set below keep their stored values.
            // If the lookup returns null, the next assignment throws NullReferenceException.
            TagList tagList = GetTagListById(id);
            tagList.LanguageId = Convert.ToInt16(languageId);
            tagList.Name = name;
            tagList.OrderNumber = Convert.ToInt16(orderNumber);
            tagList.Url = url;
            // The id string is converted too. "7" sets Id to 7, and a non-numeric id throws before
            // the service is called.
            tagList.Id = Convert.ToInt16(id);
            if (tagListService.ModifyTagList(tagList) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static bool DeleteTagList(string ids) {
            // Takes a string of ids. True if the service result is above zero.
            return tagListService.DeleteTagList(ids) > 0 ? true : false;
        }

        /// <summary>
        /// 查询创建静态数据
        /// </summary>
        /// <returns></returns>
        public static IList<TagList> GetAllTagList(){
            return tagListService.GetAllTagList();
        }

        /// <summary>
        /// 获得最大排序数
        /// </summary>
        /// <returns></returns>
        public static int GetMaxOrderNumber(){
            // Returns the service's integer unchanged.
            return tagListService.GetMaxOrderNumber();
        }

        public static IList<TagList> GetTagListByLanguageId(string languageId)
        {
            // The language id is a string here and is forwarded without conversion.
            return tagListService.GetTagListByLanguageId(languageId);
        }
        
    }
}
