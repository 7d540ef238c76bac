/*
 * SQLite link row tying a navigation element Id and its parent Id to an error code Id, under its
 * own Id key.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("NavigationElementToErrorCodeRelation")]
    public class NavigationElementToErrorCodeRelation
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int NavigationElementId { get; set; }
        public int NavigationElementParentId { get; set; }
        public int ErrorcodeId { get; set; }
    }
}
