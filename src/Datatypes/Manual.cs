/*
 * SQLite Manual row keyed by Id; unlike ContactData, it keeps default reference equality.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("Manual")]
    public class Manual : IDataItem
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Label { get; set; }
        public string Content { get; set; }
    }
}
