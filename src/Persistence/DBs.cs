/*
 * Enumerates local tables; ILocalTable.GetDatabaseCount takes one of these values.
 */
namespace Stoercode.Persistence
{
  /// <summary>
  /// This enum provides all local tables.
  /// </summary>
  public enum DBs
  {
    /// <summary>
    /// Values are implicit, from ERRORCODE 0 to SYNC_STEP 17, so inserting or reordering members
    /// shifts every later value.
    /// </summary>
    ERRORCODE,
    NAVIGATION_ELEMENT,
    NAVIGATION_ELEMENT_TO_ERROR_CODE_RELATION,
    CONTACT_DATA,
    ACCESS_DATA,
    CONFIG_DATA_ELEMENT,
    VENDOR_NOTE,
    MANUAL,
    SPAREPART_DATA,
    LOGO_DATA,
    CATEGORY_PICTURE,
    REPORT_DATA,
    WARTUNGSPLAN_REPORT_DATA,
    WARTUNGSPLAN,
    WARTUNGSPLAN_STEP,
    WARTUNGSPLAN_TASK,
    WARTUNGSPLAN_TO_MODEL,
    SYNC_STEP
  }
}
