/*
 * LinkMan records support entity add and modify, delete by int id, and reads by id, by languageId
 * or all at once, plus a single record from GetTopLinkMan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface ILinkManService
    {
        int AddLinkMan(LinkMan linkMan);
        int ModifyLinkMan(LinkMan linkMan);
        int DeleteLinkMan(int id);
        IList<LinkMan> GetAllLinkMan();
        LinkMan GetLinkManById(string id);
        int GetMaxOrderNumber();
        LinkMan GetTopLinkMan(string languageId);
        IList<LinkMan> GetLinkManByLanguageid(string languageId);
    }
}
