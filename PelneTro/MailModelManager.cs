/*
 * Mail templates are stored and retrieved through an IMailModelService that the factory supplies
 * and that every static method shares through one public field. Writes give true only when the
 * service's integer result is above zero. Templates can be fetched either by type id or by their
 * own id.
 */
using System;
using EvveTec;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace PelneTro
{
    public class MailModelManager
    {

        public static IMailModelService mailModelService = JaldeniaAbstractFactory.ChooseFactory().CreateMailModelService();

        public static bool AddMailModel(MailModel mailModel)
        { return mailModelService.AddMailModel(mailModel) > 0; }
        public static bool AddMailModel(int typeId, string subject,  int mailType, string content, DateTime updataTime)
        { return mailModelService.AddMailModel(typeId, subject,  mailType, content, updataTime) > 0; }

        public static bool ModifyMailModel(MailModel mailModel)
        { return mailModelService.ModifyMailModel(mailModel) > 0; }

        public static bool ModifyMailModel(int typeId, string subject, int mailType, string content, DateTime updataTime, int id)
        { return mailModelService.ModifyMailModel(typeId, subject, mailType, content, updataTime, id) > 0; }

        public static bool DeleteMailModel(int id)
        { return mailModelService.DeleteMailModel(id) > 0; }

        /// <summary>
        /// Both lookups take string ids, even though the add and modify overloads take int ones.
        /// </summary>
        public static MailModel GetMailModelByType(string typeId)
        { return mailModelService.GetMailModelByType(typeId); }

        public static MailModel GetMailModelById(string id)
        { return mailModelService.GetMailModelById(id); }
    }
}
