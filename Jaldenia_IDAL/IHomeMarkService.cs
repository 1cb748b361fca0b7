/*
 * HomeMark records have a flat add that takes title, keywords and description marks plus a
 * languageId. A single record is read back by a language id passed as a string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IHomeMarkService
    {
        int AddHomeMark(HomeMark homeMark);
        int AddHomeMark(string titleMark, string keywordsMark, string descriptionMark, int languageId, DateTime updataTime);
        int ModifyHomeMark(HomeMark homeMark);
        int ModifyHomeMark(string titleMark, string keywordsMark, string descriptionMark, int languageId, DateTime updataTime, int id);
        int DeleteHomeMark(int id);
        HomeMark GetHomeMarkByLanguageId(string languageId);
    }
}
