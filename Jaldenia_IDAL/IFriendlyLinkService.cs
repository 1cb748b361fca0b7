/*
 * FriendlyLink records support entity and field-by-field writes, deletes by one int id or by an
 * ids string, and reads by id, by language or all at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IFriendlyLinkService
    {
        int AddFriendlyLink(FriendlyLink friendlyLink);
        int AddFriendlyLink(int languageId, string name, string url, string logo, int orderNumber, DateTime updataTime);
        int ModifyFriendlyLink(FriendlyLink friendlyLink);
        int ModifyFriendlyLink(int languageId, string name, string url, string logo, int orderNumber, DateTime updataTime, int id);
        int DeleteFriendlyLink(int id);
        IList<FriendlyLink> GetAllFriendlyLink();
        /// <summary>
        /// An int argument binds to DeleteFriendlyLink(int id), so ids must be passed as a string
        /// to reach this overload.
        /// </summary>
        int DeleteFriendlyLink(string ids);
        FriendlyLink GetFriendlyLinkById(string id);
        int GetMaxOrderNumber();
        IList<FriendlyLink> GetFriendlyLinkByLanguageId(string languageId);
    }
}
