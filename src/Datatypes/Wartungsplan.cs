/*
 * SQLite row of table Wartungsplan with a caller-set integer key and a title.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("Wartungsplan")]
    public class Wartungsplan
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Title { get; set; }
    }
}
