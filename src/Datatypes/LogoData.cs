/*
 * SQLite LogoData row holding only an Id key and a content string.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("LogoData")]
    public class LogoData
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Content { get; set; }
    }
}
