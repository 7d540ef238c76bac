/*
 * SQLite Errorcodes row keyed by Id; unlike AccessData, it keeps reference equality.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("Errorcodes")]
    public class Errorcode : IDataItem
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Label { get; set; }
        public string Content { get; set; }
    }
}
