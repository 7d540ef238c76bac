/*
 * SQLite navigation row carrying a ParentId beside its own Id, plus a label, icon, sort order and
 * favourite flag used for listing.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("NavigationElements")]
    public class NavigationElement : IListableItem
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public int SortOrder { get; set; }
        public bool Favorit { get; set; }
    }
}
