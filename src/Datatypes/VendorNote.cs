/*
 * SQLite row of table VendorNote with a caller-set integer key, a label and a content.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("VendorNote")]
    public class VendorNote : IDataItem
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Label { get; set; }
        public string Content { get; set; }
    }
}
