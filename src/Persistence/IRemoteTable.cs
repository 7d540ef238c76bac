/*
 * Declares the remote data contract for fetching tables in pages. Most entity groups pair a
 * total-count call with a fetch that takes a since/until window, a limit, an offset and an
 * initialisation vector string. Navigation elements and their error-code relations page by limit
 * and offset only. The contract ends with credential validation and ticket submission.
 */
using System.Collections.Generic;
using Stoercode.Datatypes;
using System;

namespace Stoercode.Persistence
{
  /// <summary>
  /// This interface represents all remote database contacts.
  /// </summary>
  public interface IRemoteTable
  {
    /// <summary>
    /// Takes only a start time and returns an int.
    /// </summary>
    int CheckForUpdate(DateTime since);

    /// <summary>
    /// Only errorcodes, category pictures, navigation elements and their relations have this extra
    /// limit-taking count beside the total count.
    /// </summary>
    int GetErrorcodeCountFromApi(int limit);

    int GetErrorcodeCountTotalFromApi();

    List<Errorcode> GetErrorcodeFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetCategoryPicturesCountFromApi(int limit);

    int GetCategoryPicturesCountTotalFromApi();

    /// <summary>
    /// The only dated fetch without an initialisationVector parameter.
    /// </summary>
    List<CategoryPictures> GetCategoryPicturesFromApi(DateTime since, DateTime until, int limit, int offset);

    int GetContactDataCountTotalFromApi();

    List<ContactData> GetContactDataFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetAccessDataCountTotalFromApi();

    List<AccessData> GetAccessDataFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetLogoDataCountTotalFromApi();

    /// <summary>
    /// Also takes an email, unlike the other fetches.
    /// </summary>
    List<LogoData> GetLogoDataFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector, string email);

    int GetVendorNotesCountTotalFromApi();

    List<VendorNote> GetVendorNotesFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetManualsCountTotalFromApi();

    List<Manual> GetManualsFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetDocumentsCountTotalFromApi();

    /// <summary>
    /// Returns List&lt;Manual&gt;, the same type as GetManualsFromApi.
    /// </summary>
    List<Manual> GetDocumentsFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetSparepartsCountTotalFromApi();

    List<SparepartData> GetSparepartsFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetWartungsplanCountTotalFromApi();

    List<Wartungsplan> GetWartungsplanFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetWartungsplanStepCountTotalFromApi();

    List<WartungsplanStep> GetWartungsplanStepFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetWartungsplanTaskCountTotalFromApi();

    List<WartungsplanTask> GetWartungsplanTaskFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetWartungsplanToModelCountTotalFromApi();

    List<WartungsplanToModel> GetWartungsplanToModelFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector);

    int GetNavigationElementsCountFromApi(int limit);

    int GetNavigationElementsCountTotalFromApi();

    /// <summary>
    /// Limit and offset both default to 0, so the call compiles with no arguments.
    /// </summary>
    List<NavigationElement> GetNavigationElementsFromApi(int limit = 0, int offset = 0); 

    int GetNavigationElementToErrorCodeRelationCountFromApi(int limit); 

    int GetNavigationElementToErrorCodeRelationCountTotalFromApi(); 

    List<NavigationElementToErrorCodeRelation> GetNavigationElementToErrorCodeRelationFromApi(int limit = 0, int offset = 0);

    /// <summary>
    /// Same signature as IAuthenficationServer.IsValid, and SubmitTicket below matches
    /// ITicketTable.SubmitTicket.
    /// </summary>
    bool IsValid(string username, string password, string deviceinfo);

    bool SubmitTicket(string content, string username);
  }
}
