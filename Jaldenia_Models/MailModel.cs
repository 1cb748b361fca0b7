/*
 * Plain mail record: Subject and Content strings, two integer codes MailType and TypeId, an Id and
 * an UpdataTime timestamp.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// MailModel 实体类
    /// </summary>
    public class MailModel
    {
        public string Content { get; set; }
        public int MailType { get; set; }
        public string Subject { get; set; }
        public int TypeId { get; set; }
        public int Id { get; set; }
        public DateTime UpdataTime { get; set; }
    }
}
