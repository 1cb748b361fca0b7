/*
 * MailModel records have a flat add that takes typeId, subject, mailType, content and updataTime.
 * A single record is fetched either by a type id or by an id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;

namespace Jaldenia_IDAL
{
    public interface IMailModelService
    {
        int AddMailModel(MailModel mailModel);
        int AddMailModel(int typeId, string subject, int mailType, string content, DateTime updataTime);
        int ModifyMailModel(MailModel mailModel);
        int ModifyMailModel(int typeId, string subject, int mailType, string content, DateTime updataTime, int id);
        int DeleteMailModel(int id);
        MailModel GetMailModelByType(string typeId);
        MailModel GetMailModelById(string id);
    }
}
