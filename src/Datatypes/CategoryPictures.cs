/*
 * SQLite row mapping an icon name, which is its primary key, to Base64 text.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("CategoryPictures")]
    public class CategoryPictures
    {
        [PrimaryKey]
        public string Icon { get; set; }
        public string Base64 { get; set; }
    }
}
