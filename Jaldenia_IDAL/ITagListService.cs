/*
 * TagList records: AddTagList returns a TagList, modify and delete return int, and DeleteTagList
 * takes an ids string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface ITagListService
    {
        TagList GetTagListById(string id);
        TagList AddTagList(TagList tagList);
        int ModifyTagList(TagList tagList);
        int DeleteTagList(string ids);
        IList<TagList> GetAllTagList();
        int GetMaxOrderNumber();
        IList<TagList> GetTagListByLanguageId(string languageId);
    }
}
