/*
 * Declares the local database contract in commented sections: stored credentials and device
 * identifier, lookups keyed by a NavigationElement, Wartungsplan queries by numeric id, config
 * timestamps, report queuing and overview, bulk inserts, and table resets. Reads return typed
 * lists, single records, counts or small tuples. Inserts take whole lists, and GetDatabaseCount
 * takes a DBs value to choose the table.
 */
using System;
using System.Collections.Generic;

using Stoercode.Datatypes;

namespace Stoercode.Persistence
{
  /// <summary>
  /// This interface represents all local database tables with all necessary methods.
  /// </summary>
  public interface ILocalTable
  {
    /*
     * related to sync
     */
    SyncStep GetSyncStep();


    /*
     * related to authorisation
     */
    void SaveUsername(string username);
    /// <summary>
    /// Username, password, license and device identifier each come as a Save/Get string pair.
    /// </summary>
    string GetUsername();

    void SavePassword(string password);
    string GetPassword();

    void SaveLicense(string license);
    string GetLicense();

    void SaveDeviceIdentifier(string deviceIdentifier);
    string GetDeviceIdentifier();


    /**
     * related to navigation
     */
    bool AreChildrenAvailable(NavigationElement navigationElement);

    List<NavigationElement> GetNavigationElements(NavigationElement nav);

    List<NavigationElement> GetAnchestors(NavigationElement nav);


    /**
     * related to errorcodes
     */
    List<Errorcode> GetErrorcodes(NavigationElement nav);

    int GetNumberOfErrorCodes();


    /**
     * related to contact datas
     */
    List<ContactData> GetContactDatas(NavigationElement nav);


    /**
     * related to access datas
     */
    List<AccessData> GetAccessDatas(NavigationElement nav);

    
    /**
     * related to vendor notes
     */
    List<VendorNote> GetVendorNotes(NavigationElement nav);


    /**
     * related to manuals
     */
    List<Manual> GetManuals(NavigationElement nav);


    /**
     * related to sparepart datas
     */
    List<SparepartData> GetSparepartDatas(NavigationElement nav);


    /**
     * related to wartungsplan
     */
    int GetSortNumber(int wpID, int taskID);

    Wartungsplan GetWartungsplan(int id);

    /// <summary>
    /// Takes a plan id and a selection index and returns a task id, while GetSortNumber above maps
    /// a plan and task id to a sort number.
    /// </summary>
    int GetTaskID(int wpID, int SelectIndex);

    int GetMaxTasks(int wpID);

    /// <summary>
    /// Despite the plural name, returns one WartungsplanTask for a task id.
    /// </summary>
    WartungsplanTask GetWartungsplanTasks(int taskid);

    List<WartungsplanToModel> GetWartungsplanToModels(int id);

    /// <summary>
    /// Results are typed as IListableItem, so the list can mix any types implementing it, readable
    /// through Id and Label.
    /// </summary>
    List<IListableItem> Search(string title, int PID);


    /*
     * configs
     */
    DateTime GetTimeOfLastUpdate();

    DateTime GetTimeOfLastAccessCheck();

    DateTime GetTimeOfLastUpdateQuestion();


    /*
     * update/ database
     */
    long GetDatabaseUpdateInterval();

    long GetDatabaseUpdateKomprimierung();


    /*
     * insert
     */
    void InsertDatabaseUpdateInterval(long value);

    void InsertDatabaseUpdateKomprimierung(long value);


    /*
     * update
     */
    void UpdateFavorit(int id, bool status);

    /// <summary>
    /// Parameter list matches IReport.TransferWartungsplanReportDataDirect, with images passed as
    /// strings.
    /// </summary>
    void InsertWartungsplanReportData(string data, string image1, string image2,
                                     string image3, string image4, string image5, string version);

    /// <summary>
    /// Takes the same nine strings in the same order as IReport.TransferReportDataDirect.
    /// </summary>
    void InsertReportData(string subject, string content, string image1, string image2,
                          string image3, string image4, string image5, string voiceStream,
                          string version);


    /*
     * overview
     */
    List<ReportData> GetReportInformations();

    List<WartungsplanReportData> GetWartungsplanReportInformations();


    /*
     * related to logodata
     */
    List<LogoData> GetLogoData();


    /**
     *  related to count report for counter
     */
    long GetReportCount();

    long GetWartungsplanReportCount();

    (int parentId, bool visible) GetWartungsplanIdVisible(int id);

    int GetParentIdErrorCodes(int errorCode);

    (int parentId, string label) GetNavigationElement(int id);

    string GetErrorCodeElement(int id);


    /*
     * delete report
     */
    bool DeleteReportInformations(int id);

    bool DeleteWartungsplanReportInformations(int id);

    /*
     * overview of software version
     */
    string GetVersionNumber();

    /*
     * update version
     */
    void UpdateTimeOfLastUpdateQuestion();

    void UpdateDatabaseStatus();

    void UpdateTimeOfLastAccessCheck();

    void UpgradeDatabase();

    void UpdateLocalDatabaseVersion();


    /*
     * insert
     */
    void InsertSyncStepAsync(SyncStep syncStep);

    /// <summary>
    /// Every Insert...Async method here returns void, not Task, so callers cannot await one or
    /// observe its failure through a returned task.
    /// </summary>
    void InsertNavigationElementsAsync(List<NavigationElement> navigationElements);

    void InsertNavigationElementsToErrorcodesAsync(List<NavigationElementToErrorCodeRelation> rels);

    void InsertErrorcodesAsync(List<Errorcode> errorcodes);

    void InsertCategoryPicturesAsync(List<CategoryPictures> categoryPictures);

    void InsertContactDatasAsync(List<ContactData> contactDatas);

    void InsertAccessDatasAsync(List<AccessData> accessDatas);

    void InsertLogoDatasAsync(List<LogoData> logoDatas);

    void InsertVendorNotesAsync(List<VendorNote> vendorNotes);

    void InsertManualsAsync(List<Manual> manuals);

    void InsertSparepartDatasAsync(List<SparepartData> spareparts);

    void InsertWartungsplanDataAsync(List<Wartungsplan> wartungsplans);

    void InsertWartungsplanStepDataAsync(List<WartungsplanStep> wartungsplanSteps);

    void InsertWartungsplanTaskDataAsync(List<WartungsplanTask> wartungsplanTasks);

    void InsertWartungsplanToModelDataAsync(List<WartungsplanToModel> wartungsplanToModels);


    /*
     * delete tables but keep personalized data
     */
    void ResetTables();

    void ResetWartungsplanTables();

    void ResetErrorCodeTables();


    /*
     * delete tables
     */
    void ResetAllTables();

    
    bool IsDatabaseEmpty();

    bool IsVersionUpdateRolledOut(); 

    /// <summary>
    /// Overloads the single-argument GetContactDatas and GetAccessDatas above, adding only the
    /// mindAnchestors flag.
    /// </summary>
    List<ContactData> GetContactDatas(NavigationElement navigationElement, bool mindAnchestors);

    List<AccessData> GetAccessDatas(NavigationElement navigationElement, bool mindAnchestors);

    /// <summary>
    /// The Kulanz and offline triggers each pair a bool check with a long count.
    /// </summary>
    bool IsKulanzTimeOver();
    
    long GetKulanzTriggerCount();

    bool CheckOfflineTrigger();

    long GetOfflineTriggerCount();

    void DeleteAllReportsFromDB();

    void ResetLogoTables();

    /// <summary>
    /// Returns an int for the one table selected by the DBs value.
    /// </summary>
    int GetDatabaseCount(DBs database);

    /// <summary>
    /// Neither call takes or returns data, so whatever BackupFavorit keeps must stay in the
    /// implementation until RestoreFavorit reads it.
    /// </summary>
    void BackupFavorit();
    void RestoreFavorit();
  }
}
