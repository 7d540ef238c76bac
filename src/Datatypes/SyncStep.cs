/*
 * SQLite SyncStep row keyed by a string Id, holding action and offset as text.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("SyncStep")]
    public class SyncStep
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Action { get; set; }
        public string Offset { get; set; }
    }
}
