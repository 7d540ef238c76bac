namespace Stoercode.Datatypes
{
  /// <summary>
  /// This interface needs to be implemented if class should be listed in anywhere.
  /// </summary>
  public interface IListableItem 
  {
    int Id { get; set; }
    string Label { get; set; }
  }

  /// <summary>
  /// This interface is for DataItems which have a label and a content.
  /// </summary>
  public interface IDataItem : IListableItem
  {
    string Content { get; set; }
  }
}
