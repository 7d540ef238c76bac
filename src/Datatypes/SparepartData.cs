/*
 * SQLite SparepartData row keyed by Id, with label and content text.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("SparepartData")]
    public class SparepartData : IDataItem
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Label { get; set; }
        public string Content { get; set; }
    }
}
