/*
 * Static facade over the friendly link service. The add, modify and delete wrappers turn the
 * service's integer into true only when it is above zero. The lookups return lists or entities
 * from the one shared IFriendlyLinkService unchanged. The service is created once, when the class
 * is first used, through JaldeniaAbstractFactory.ChooseFactory.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Jaldenia_IDAL;
using Jaldenia_Models;
using EvveTec;

namespace PelneTro
{
    public class FriendlyLinkManager
    {
        //获取操作对象
        public static IFriendlyLinkService friendlyLinkService = JaldeniaAbstractFactory.ChooseFactory().CreateFriendlyLinkService();


        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="friendlyLink"></param>
        /// <returns></returns>
        public static bool AddFriendlyLink(FriendlyLink friendlyLink)
        {
            // Zero or a negative result gives false. Exceptions are not caught.
            if (friendlyLinkService.AddFriendlyLink(friendlyLink) > 0)
                return true;
            else
                return false;
        }

        public static bool AddFriendlyLink(
int languageId,
string name,
string url,
string logo,
int orderNumber, DateTime updataTime)
        {
            // Values are passed by position. languageId and orderNumber are both int, and so are
            // easy to swap without a compile error.
            if (friendlyLinkService.AddFriendlyLink(	languageId,
	name,
	url,
	logo,
	orderNumber, updataTime) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="friendlyLink"></param>
        /// <returns></returns>
        public static bool ModifyFriendlyLink(FriendlyLink friendlyLink)
        {
            if (friendlyLinkService.ModifyFriendlyLink(friendlyLink) > 0)
                return true;
            else
                return false;
        }

        public static bool ModifyFriendlyLink(
    int languageId,
    string name,
    string url,
    string logo,
    int orderNumber, DateTime updataTime, int id)
        {
            // The record id comes last, after updataTime.
            if (friendlyLinkService.ModifyFriendlyLink(	languageId,
	name,
	url,
	logo,
	orderNumber, updataTime, id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeleteFriendlyLink(int id)
        {
            // The int overload deletes one id. The string overload below takes a string of ids, so
            // passing 5 and "5" reach different service methods.
            if (friendlyLinkService.DeleteFriendlyLink(id) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取所有友情链接
        /// </summary>
        /// <returns></returns>
        public static IList<FriendlyLink> GetAllFriendlyLink()
        {
            return friendlyLinkService.GetAllFriendlyLink();
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static bool DeleteFriendlyLink(string ids)
        {
            // Success if the service result is above zero, however many of the ids it covers.
            return friendlyLinkService.DeleteFriendlyLink(ids) > 0 ? true : false;
        }

        public static FriendlyLink GetFriendlyLinkById(string id)
        {
            return friendlyLinkService.GetFriendlyLinkById(id);
        }

        public static int GetMaxOrderNumber() {
            // Returns the service's integer unchanged.
            return friendlyLinkService.GetMaxOrderNumber();
        }

        public static IList<FriendlyLink> GetFriendlyLinkByLanguageId(string languageId) {
            // The language id is a string here, while the add and modify overloads take it as an
            // int.
            return friendlyLinkService.GetFriendlyLinkByLanguageId(languageId);
        }

    }
}
