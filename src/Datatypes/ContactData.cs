/*
 * SQLite ContactData row; equality and hashing use only Id, so rows with the same Id but different
 * text count as equal.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("ContactData")]
    public class ContactData : IDataItem
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Label { get; set; }
        public string Content { get; set; }

        public override bool Equals(object obj) => obj is ContactData other && other.Id == Id;

        public override int GetHashCode() => Id;
    }
}
