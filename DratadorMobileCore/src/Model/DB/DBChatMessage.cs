/*
 * sqlite-net row for one chat message, stored in the DBChatMessage table.
 */
using System;
using SQLite;

namespace Dratador.Mobile.Core.Model.DB
{
    [Table("DBChatMessage")]
    public class DBChatMessage
    {
        /// <summary>
        /// Id is assigned by SQLite on insert, so leave it 0 for new rows.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long Id { get; set; }
        public string FromId { get; set; }
        public string ToId { get; set; }
        public string Displayname { get; set; }
        public string Message { get; set; }
        public string GroupName { get; set; }
        public DateTime? MessageDate { get; set; }
        public bool? IsRead { get; set; }
        public string UserGroupId { get; set; }
    }
}
