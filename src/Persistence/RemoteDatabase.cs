/*
 * Fetches reference data from a single HTTP endpoint and checks logins against it. The data covers
 * vendor notes, manuals, documents, spare parts, maintenance plans with their steps, tasks and
 * model links, navigation elements and their error-code links, error codes, contact data, access
 * data, company logos and category pictures. Every request is a list of name/value pairs whose
 * "action" field selects the dataset; PostToServer appends the API key, form-encodes the list,
 * posts it with the shared HttpClient and blocks until the answer arrives. List methods send a
 * date window plus limit and offset for paging, while count methods send special=count and read
 * the total from meta.rows. Each public method catches every exception, logs it and returns an
 * empty list, zero or false, so a failed request looks to the caller like an empty dataset.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;

using System.Text.Json;

using Stoercode.Datatypes;
using Stoercode.Logic;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.Persistence;
/// <summary>
/// Implements both the table-fetching and the login interface on top of one HttpClient, which is
/// built once in the constructor and reused for every request made through this instance.
/// </summary>
public class RemoteDatabase : IRemoteTable, IAuthenficationServer {

    /// <summary>
    /// Shared by every request. Its timeout and default Accept header are set once in the
    /// constructor, so they apply to all calls alike.
    /// </summary>
    private readonly HttpClient _client;
    /// <summary>
    /// Read only in the constructor, where its compression status decides which HttpClient is
    /// built.
    /// </summary>
    private readonly IDataInfo _dataInfo;
    /// <summary>
    /// Supplies the request URI, the API key, both date formats and the expected login message, so
    /// every request built here depends on it.
    /// </summary>
    private readonly IAppConstants _appConstants;
    /// <summary>
    /// Case-insensitive matching lets JSON field names bind to properties whose names differ only
    /// in letter case; the same options object is passed to every Deserialize call below.
    /// </summary>
    private readonly JsonSerializerOptions options = new JsonSerializerOptions {
        PropertyNameCaseInsensitive = true,
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
    };

    /// <summary>
    /// Builds the single HttpClient. The handler is always created and configured, but it is passed
    /// to the client only when GetKomprimierungsStatus returns false; when that status is true, the
    /// client uses its default handler and no automatic decompression is set up here.
    /// </summary>
    public RemoteDatabase(IDataInfo dataInfo, IAppConstants appConstants) {
        _dataInfo = dataInfo;
        _appConstants = appConstants;

        var handler = new HttpClientHandler();

        // With GZip and Deflate enabled, the handler unpacks compressed response bodies itself, so
        // ReadAsStringAsync in the fetch methods receives plain JSON text.
        if (handler.SupportsAutomaticDecompression) {
            handler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
        }

        if (_dataInfo.GetKomprimierungsStatus()) {
            _client = new HttpClient();
        } else {
            _client = new HttpClient(handler);
        }

        // A request that runs longer than ten minutes is cancelled; the cancellation surfaces
        // through the blocking .Result in PostToServer, which logs it and rethrows it as
        // NoServerResponseException.
        _client.Timeout = TimeSpan.FromMinutes(10);
        // Placed on the default headers so every POST asks for JSON without each method having to
        // add the header itself.
        _client.DefaultRequestHeaders.Add("Accept", "Application/json");
    }


    #region VendorNotes
    /// <summary>
    /// Fetches one page of vendor notes. The since and until bounds are formatted with the default
    /// date format, limit and offset are sent as plain decimal strings, and the initialisation
    /// vector goes out unchanged in the iv field. The answer's top-level result property is parsed
    /// into VendorNote objects. Any failure returns the empty list created at the start.
    /// </summary>
    public List<VendorNote> GetVendorNotesFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        // Stays empty unless execution reaches the Deserialize call, so every failure before that
        // point returns an empty list and not null.
        var vendorNoteList = new List<VendorNote>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            // The action value picks the dataset on the server. GetVendorNotesCountTotalFromApi
            // sends the same value, so its total describes the same data.
            kvpList.Add(new KeyValuePair<string, string>("action", "getHerstellerhinweiseEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            // The format string comes from IAppConstants. DateTime.ToString with a custom format
            // uses the current culture for culture-dependent parts such as separators or month
            // names.
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            // PostToServer throws NoServerResponseException on transport errors or non-success
            // status codes; the catch at the end of this method logs that and the empty list is
            // returned.
            var response = PostToServer(kvpList);

            // Reading the body also blocks. An empty or malformed body makes JsonDocument.Parse
            // throw a JsonException, which ends in the catch.
            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                // GetProperty throws KeyNotFoundException when the root object has no result
                // property, and InvalidOperationException when the root is not an object at all,
                // so either response shape yields the empty list.
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    // The root is taken again because result was overwritten above; the
                    // deserializer then receives the result property itself.
                    result = document.RootElement;
                    // The result must be a JSON array; an object or a scalar makes Deserialize
                    // throw. If result is JSON null, Deserialize yields null, and that null is
                    // what the method returns.
                    vendorNoteList = JsonSerializer.Deserialize<List<VendorNote>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            // The method name is passed as the log context, so each entry shows which dataset and
            // which kind of call failed.
            DebugLogger.LogException(e, "GetVendorNotesFromApi");
        }

        return vendorNoteList;
    }

    /// <summary>
    /// Asks for the size of the vendor-note dataset by sending the same action with special=count
    /// and no window, paging or iv fields. The total comes from meta.rows. For example, a total of
    /// 230 paged with limit 50 takes offsets 0, 50, 100, 150 and 200, five requests in all.
    /// </summary>
    public int GetVendorNotesCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getHerstellerhinweiseEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                // The result property must be present even though only meta is read afterwards; if
                // it is missing, the lookup throws and the method returns 0.
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    // GetInt32 needs rows to be a JSON number within int range. A quoted value
                    // such as "230" throws InvalidOperationException, and a value beyond
                    // int.MaxValue throws FormatException; both lead to a return of 0.
                    totalCount = result.GetInt32();
                    
                }
            }

        } catch (Exception e) {
            // Because 0 is returned on failure, an unreachable server and a dataset with no rows
            // look the same to the caller.
            DebugLogger.LogException(e, "GetVendorNotesCountTotalFromApi");
        }
        return totalCount;
    }

    #endregion VendorNotes

    #region Manuals

    /// <summary>
    /// Fetches one page of manuals with the getAnleitungenEnc action. The request carries the same
    /// six fields in the same order as the vendor-note request, and the result array is bound to
    /// Manual objects.
    /// </summary>
    public List<Manual> GetManualsFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var manualList = new List<Manual>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getAnleitungenEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            // The whole body is read as one string before parsing, so a large page is held in
            // memory twice: once as text and once as the parsed document.
            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // JSON properties with no matching Manual property are skipped, because
                    // System.Text.Json ignores unknown members by default.
                    manualList = JsonSerializer.Deserialize<List<Manual>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetManualsFromApi");
        }

        return manualList;
    }

    /// <summary>
    /// Total number of manuals as reported in meta.rows. It shares the getAnleitungenEnc action
    /// with GetManualsFromApi, so both methods address the same dataset.
    /// </summary>
    public int GetManualsCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getAnleitungenEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    // Reached only after both the result and the meta.rows lookups succeed;
                    // otherwise totalCount keeps its initial 0.
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetManualsCountTotalFromApi");
        }
        return totalCount;
    }

    #endregion Manuals


    #region Documents

    /// <summary>
    /// Fetches one page of documents with the getDocumentsEnc action. The answer is read into the
    /// Manual type, so documents and manuals share one shape on the client.
    /// </summary>
    public List<Manual> GetDocumentsFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var documentList = new List<Manual>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getDocumentsEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // A document field that Manual does not declare is dropped during binding; a
                    // declared property that is absent from the JSON keeps its default value.
                    documentList = JsonSerializer.Deserialize<List<Manual>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetDocumentsFromApi");
        }

        return documentList;
    }

    /// <summary>
    /// Document total from meta.rows, requested with the getDocumentsEnc action plus special=count.
    /// </summary>
    public int GetDocumentsCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getDocumentsEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetDocumentsCountTotalFromApi");
        }
        return totalCount;
    }

    #endregion Documents


    #region Spareparts

    /// <summary>
    /// Fetches one page of spare parts with the getSparepartsEnc action and binds the result array
    /// to SparepartData items, using the same window, paging and iv fields as the other encrypted
    /// fetches.
    /// </summary>
    public List<SparepartData> GetSparepartsFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var sparepartList = new List<SparepartData>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getSparepartsEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // Property matching is case-insensitive through the shared options, so a JSON
                    // field and a SparepartData property that differ only in letter case still
                    // bind.
                    sparepartList = JsonSerializer.Deserialize<List<SparepartData>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetSparepartsFromApi");
        }

        return sparepartList;
    }

    /// <summary>
    /// Spare-part total from meta.rows. A missing result property, a missing meta or rows property,
    /// or a non-numeric rows value all return 0.
    /// </summary>
    public int GetSparepartsCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getSparepartsEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetSparepartsCountTotalFromApi");
        }
        return totalCount;
    }
    #endregion Spareparts

    #region Maintenance
    /// <summary>
    /// Fetches one page of maintenance plans with the getWPEnc action and binds them to
    /// Wartungsplan objects. The steps, tasks and model links of these plans come from the three
    /// separate methods below, each with its own action.
    /// </summary>
    public List<Wartungsplan> GetWartungsplanFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var wartungsplanList = new List<Wartungsplan>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getWPEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // If a page is empty on the server side and result is an empty JSON array,
                    // Deserialize returns an empty list, which to the caller looks the same as a
                    // failed request.
                    wartungsplanList = JsonSerializer.Deserialize<List<Wartungsplan>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetWartungsplanFromApi");
        }

        return wartungsplanList;
    }

    /// <summary>
    /// Maintenance-plan total from meta.rows, requested with getWPEnc and special=count.
    /// </summary>
    public int GetWartungsplanCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getWPEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetWartungsplanCountTotalFromApi");
        }
        return totalCount;
    }

    #endregion Maintenance


    #region WartungsplanSteps

    /// <summary>
    /// Fetches one page of maintenance-plan steps with the getWPStepsEnc action. The date window,
    /// paging values and iv are formatted the same way as for the plans themselves.
    /// </summary>
    public List<WartungsplanStep> GetWartungsplanStepFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var stepList = new List<WartungsplanStep>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getWPStepsEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // Each element of the result array becomes one WartungsplanStep; an element
                    // that cannot be converted to its property types makes the whole call return
                    // the empty list.
                    stepList = JsonSerializer.Deserialize<List<WartungsplanStep>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetWartungsplanStepFromApi");
        }

        return stepList;
    }

    /// <summary>
    /// Step total from meta.rows for the getWPStepsEnc action.
    /// </summary>
    public int GetWartungsplanStepCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getWPStepsEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetWartungsplanStepCountTotalFromApi");
        }
        return totalCount;
    }
    #endregion WartungsplanSteps
    #region WartungsplanTasks

    /// <summary>
    /// Fetches one page of maintenance-plan tasks with the getWPTasksEnc action and binds the
    /// result array to WartungsplanTask objects.
    /// </summary>
    public List<WartungsplanTask> GetWartungsplanTaskFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var taskList = new List<WartungsplanTask>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getWPTasksEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    taskList = JsonSerializer.Deserialize<List<WartungsplanTask>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetWartungsplanTaskFromApi");
        }

        return taskList;
    }

    /// <summary>
    /// Task total from meta.rows for the getWPTasksEnc action.
    /// </summary>
    public int GetWartungsplanTaskCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getWPTasksEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetWartungsplanTaskCountTotalFromApi");
        }
        return totalCount;
    }

    #endregion WartungsplanTasks


    #region WartungsplanToModel

    /// <summary>
    /// Fetches one page of plan-to-model links with the getWPtoModelEnc action; this action name
    /// uses a lowercase "to", and the server receives it exactly as written.
    /// </summary>
    public List<WartungsplanToModel> GetWartungsplanToModelFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var wartungsplanliste = new List<WartungsplanToModel>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getWPtoModelEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    wartungsplanliste = JsonSerializer.Deserialize<List<WartungsplanToModel>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetWartungsplanToModelFromApi");
        }

        return wartungsplanliste;
    }

    /// <summary>
    /// Link total from meta.rows for getWPtoModelEnc. The action string must match
    /// GetWartungsplanToModelFromApi character for character for the two methods to address one
    /// dataset.
    /// </summary>
    public int GetWartungsplanToModelCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getWPtoModelEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetWartungsplanToModelCountTotalFromApi");
        }
        return totalCount;
    }
    #endregion WartungsplanToModel
    #region NavigationElements

    /// <summary>
    /// Returns the row count divided by limit rather than the total. Unlike the encrypted fetches,
    /// navigation requests carry no iv or date window. A limit of 0 throws DivideByZeroException
    /// inside the try block, so it is logged and the method returns 0.
    /// </summary>
    public int GetNavigationElementsCountFromApi(int limit) {

        var totalCount = 0;

        try {
            // Built with a collection initializer; PostToServer still appends the key pair to this
            // list before sending.
            var kvpList = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("action", "getNavigationElements"),
                new KeyValuePair<string, string>("special", "count"),
            };

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    // Integer division drops the remainder: 250 rows with limit 100 give 2, so the
                    // last 50 rows are not counted as a page, and 99 rows with limit 100 give 0. A
                    // negative limit gives a negative result.
                    totalCount = result.GetInt32() / limit;
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetNavigationElementsCountFromApi");
        }

        return totalCount;
    }

    /// <summary>
    /// Plain navigation-element total from meta.rows, without the division applied by
    /// GetNavigationElementsCountFromApi.
    /// </summary>
    public int GetNavigationElementsCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getNavigationElements"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetNavigationElementsCountTotalFromApi");
        }

        return totalCount;
    }

    /// <summary>
    /// Fetches navigation elements with only limit and offset. With the default arguments the
    /// server receives both as the string "0", and the meaning of that is decided by the server.
    /// </summary>
    public List<NavigationElement> GetNavigationElementsFromApi(int limit = 0, int offset = 0) {

        var navigationElementsList = new List<NavigationElement>();

        try {
            var kvpList = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("action", "getNavigationElements"),
                new KeyValuePair<string, string>("limit", limit.ToString()),
                new KeyValuePair<string, string>("offset", offset.ToString()),
            };

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // The result array is bound to NavigationElement objects; any binding failure
                    // returns the empty list.
                    navigationElementsList = JsonSerializer.Deserialize<List<NavigationElement>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetNavigationElementsFromApi");
        }

        return navigationElementsList;
    }
    #endregion NavigationElements
    #region NavigationElementToErrorCodeRelations

    /// <summary>
    /// Count of pages for navigation-to-error-code links: the row total divided by limit. For
    /// example, 1000 rows with limit 300 give 3, since the remainder of 100 is dropped, and a limit
    /// of 0 makes the method return 0 after logging.
    /// </summary>
    public int GetNavigationElementToErrorCodeRelationCountFromApi(int limit) {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("action", "getNavigationToErrorcode"),
                new KeyValuePair<string, string>("special", "count"),
            };
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    // Integer division; a rows value that is not a JSON number throws in GetInt32
                    // before the division happens.
                    totalCount = result.GetInt32() / limit;
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetNavigationElementToErrorCodeRelationCountFromApi");
        }

        return totalCount;
    }

    /// <summary>
    /// Plain total of navigation-to-error-code links, read from meta.rows without division.
    /// </summary>
    public int GetNavigationElementToErrorCodeRelationCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getNavigationToErrorcode"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetNavigationElementToErrorCodeRelationCountTotalFromApi");
        }

        return totalCount;
    }

    /// <summary>
    /// Fetches navigation-to-error-code links with only limit and offset and binds them to
    /// NavigationElementToErrorCodeRelation objects; no iv or date window is sent.
    /// </summary>
    public List<NavigationElementToErrorCodeRelation> GetNavigationElementToErrorCodeRelationFromApi(int limit = 0, int offset = 0) {

        var navigationElementToErrorCodeRelationsList = new List<NavigationElementToErrorCodeRelation>();

        try {
            var kvpList = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("action", "getNavigationToErrorcode"),
                new KeyValuePair<string, string>("limit", limit.ToString()),
                new KeyValuePair<string, string>("offset", offset.ToString()),
            };

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    navigationElementToErrorCodeRelationsList = JsonSerializer.Deserialize<List<NavigationElementToErrorCodeRelation>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetNavigationElementToErrorCodeRelationFromApi");
        }

        return navigationElementToErrorCodeRelationsList;
    }
    #endregion NavigationElementToErrorCodeRelations
    #region Errorcodes

    /// <summary>
    /// Fetches one page of error codes with the getErrorcodeEnc action. CheckForErrorcodeUpdates
    /// uses the same action, but formats its date with the timestamp format instead.
    /// </summary>
    public List<Errorcode> GetErrorcodeFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var errorcodeList = new List<Errorcode>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getErrorcodeEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // The result array is bound to Errorcode objects through the shared
                    // case-insensitive options.
                    errorcodeList = JsonSerializer.Deserialize<List<Errorcode>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetErrorcodeFromApi");
        }

        return errorcodeList;
    }

    /// <summary>
    /// Error-code page count: rows divided by limit with integer division, so 45 rows with limit 20
    /// give 2. No window is sent, so the count covers the whole dataset.
    /// </summary>
    public int GetErrorcodeCountFromApi(int limit) {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getErrorcodeEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32() / limit;
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetErrorcodeCountFromApi");
        }

        return totalCount;
    }

    /// <summary>
    /// Plain error-code total from meta.rows for getErrorcodeEnc.
    /// </summary>
    public int GetErrorcodeCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getErrorcodeEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetErrorcodeCountTotalFromApi");
        }

        return totalCount;
    }
    #endregion Errorcodes


    #region ContactData

    /// <summary>
    /// Fetches one page of contact data with the getTelefoneEnc action and binds the result array
    /// to ContactData objects.
    /// </summary>
    public List<ContactData> GetContactDataFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var contactDataList = new List<ContactData>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getTelefoneEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // The fully qualified System.Text.Json.JsonSerializer refers to the same
                    // serializer used elsewhere in this class.
                    contactDataList = System.Text.Json.JsonSerializer.Deserialize<List<ContactData>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetContactDataFromApi");
        }

        return contactDataList;
    }

    /// <summary>
    /// Contact-data total from meta.rows. CheckForContactDataUpdates sends the same action but also
    /// sends a since value.
    /// </summary>
    public int GetContactDataCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getTelefoneEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetContactDataCountTotalFromApi");
        }
        return totalCount;
    }

    #endregion ContactData


    #region AccessData

    /// <summary>
    /// Fetches one page of access data with the getZugangscodesEnc action and binds the result
    /// array to AccessData objects.
    /// </summary>
    public List<AccessData> GetAccessDataFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector) {

        var accessDataList = new List<AccessData>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getZugangscodesEnc"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    accessDataList = System.Text.Json.JsonSerializer.Deserialize<List<AccessData>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetAccessDataFromApi");
        }

        return accessDataList;
    }

    /// <summary>
    /// Access-data total from meta.rows for getZugangscodesEnc.
    /// </summary>
    public int GetAccessDataCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getZugangscodesEnc"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetAccessDataCountTotalFromApi");
        }
        return totalCount;
    }

    #endregion AccessData

    #region CompanyLogo

    /// <summary>
    /// Fetches company logo records with the getCompanyLogo action. The e-mail address is sent in
    /// the email field next to the iv, and the answer is parsed into LogoData items.
    /// </summary>
    public List<LogoData> GetLogoDataFromApi(DateTime since, DateTime until, int limit, int offset, string initialisationVector, string email) {

        var logoDataList = new List<LogoData>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getCompanyLogo"));
            kvpList.Add(new KeyValuePair<string, string>("iv", initialisationVector));
            kvpList.Add(new KeyValuePair<string, string>("email", email));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // The result must be a JSON array even when a single logo comes back; a lone
                    // object makes Deserialize throw and the empty list is returned.
                    logoDataList = System.Text.Json.JsonSerializer.Deserialize<List<LogoData>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetLogoDataFromApi");
        }

        return logoDataList;
    }

    /// <summary>
    /// Logo total from meta.rows for getCompanyLogo, requested without an e-mail address.
    /// </summary>
    public int GetLogoDataCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getCompanyLogo"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetLogoDataCountTotalFromApi");
        }
        return totalCount;
    }

    #endregion CompanyLogo

    #region CategoryPictures

    /// <summary>
    /// Fetches one page of category pictures with a date window and paging. No iv field is added,
    /// unlike the encrypted fetches.
    /// </summary>
    public List<CategoryPictures> GetCategoryPicturesFromApi(DateTime since, DateTime until, int limit, int offset) {

        var picturesList = new List<CategoryPictures>();

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getCategoryPictures"));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("until", until.ToString(_appConstants.Get_DEFAULT_DATEFORMAT())));
            kvpList.Add(new KeyValuePair<string, string>("limit", limit.ToString()));
            kvpList.Add(new KeyValuePair<string, string>("offset", offset.ToString()));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    // Pictures are bound to CategoryPictures objects; their content is held in
                    // memory as part of the one response string.
                    picturesList = JsonSerializer.Deserialize<List<CategoryPictures>>(result.GetProperty("result"), options);
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetCategoryPicturesFromApi");
        }

        return picturesList;
    }

    /// <summary>
    /// Category-picture page count: rows divided by limit with integer division, so 7 rows with
    /// limit 3 give 2, and a limit of 0 returns 0 after logging.
    /// </summary>
    public int GetCategoryPicturesCountFromApi(int limit) {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getCategoryPictures"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32() / limit;
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetCategoryPicturesCountFromApi");
        }

        return totalCount;
    }

    /// <summary>
    /// Plain category-picture total from meta.rows.
    /// </summary>
    public int GetCategoryPicturesCountTotalFromApi() {

        var totalCount = 0;

        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getCategoryPictures"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));
            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            if (document != null) {
                var result = document.RootElement;
                result = result.GetProperty("result");

                if (!result.Equals("")) {
                    result = document.RootElement;
                    result = result.GetProperty("meta");
                    result = result.GetProperty("rows");
                    totalCount = result.GetInt32();
                }
            }

        } catch (Exception e) {
            DebugLogger.LogException(e, "GetCategoryPicturesCountTotalFromApi");
        }

        return totalCount;
    }

    #endregion CategoryPictures

    #region LegacySync

    /// <summary>
    /// Reports pending changes since a point in time. Error codes are checked first and their count
    /// is returned if it is positive. Only when that count is 0 or lower, which includes a failed
    /// check, is the contact-data count requested and returned. So 3 changed error codes return 3
    /// after one request, while 0 error codes and 5 contact rows return 5 after two.
    /// </summary>
    public int CheckForUpdate(DateTime since) {
        var errorCodeUpdates = CheckForErrorcodeUpdates(since);
        if (errorCodeUpdates > 0) {
            return errorCodeUpdates;
        }

        return CheckForContactDataUpdates(since);
    }

    /// <summary>
    /// Checks credentials by sending them with the checkLogin action and the device identifier. A
    /// missing meta or message property, a malformed body or any transport error ends in the catch
    /// and yields false.
    /// </summary>
    public bool IsValid(string username, string password, string deviceinfo) {

        try {
            var kvpList = new List<KeyValuePair<string, string>>();

            kvpList.Add(new KeyValuePair<string, string>("action", "checkLogin"));
            kvpList.Add(new KeyValuePair<string, string>("email", username));
            kvpList.Add(new KeyValuePair<string, string>("passwd", password));
            kvpList.Add(new KeyValuePair<string, string>("uuid", deviceinfo));


            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            var result = document.RootElement;
            result = result.GetProperty("meta");
            result = result.GetProperty("message");

            // ToString on a JSON string element returns its unquoted value. string.Equals then
            // compares it ordinally and case-sensitively with the configured success text, so any
            // difference in spelling or case counts as a failed login.
            return result.ToString().Equals(_appConstants.Get_LOGIN_SUCCESSFULL());
        } catch (Exception e) {
            DebugLogger.LogException(e, "IsValid");
            return false;
        }
    }

    #endregion LegacySync

    #region Ticketlogic
    public bool SubmitTicket(string content, string username) {
        return false;
    }
    #endregion Ticketlogic
    #region HelperFunctions

    /// <summary>
    /// Counts error-code rows changed since the given time. Unlike the public count methods, it
    /// formats since with the timestamp date format, does not require a result property, and reads
    /// rows through its text. That way both 7 and "7" yield 7, while non-numeric text throws
    /// FormatException and returns 0.
    /// </summary>
    private int CheckForErrorcodeUpdates(DateTime since) {
        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getErrorcodeEnc"));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT_WITH_TIMESTAMP())));    // same action as in install, but with special 'count'
            kvpList.Add(new KeyValuePair<string, string>("iv", "NotRelevant"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));

            var response = PostToServer(kvpList);
            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            var result = document.RootElement;
            result = result.GetProperty("meta");
            result = result.GetProperty("rows");
            // JsonElement.ToString gives the raw JSON text for numbers and the unquoted value for
            // strings, which Convert.ToInt32 then parses.
            return Convert.ToInt32(result.ToString());
        } catch (Exception e) {
            DebugLogger.LogException(e, "CheckForErrorcodeUpdates");
            return 0;
        }
    }

    /// <summary>
    /// Same check as CheckForErrorcodeUpdates, but for contact data. It uses the getTelefoneEnc
    /// action of GetContactDataFromApi, with special=count and the timestamp-formatted since value.
    /// </summary>
    private int CheckForContactDataUpdates(DateTime since) {
        try {
            var kvpList = new List<KeyValuePair<string, string>>();
            kvpList.Add(new KeyValuePair<string, string>("action", "getTelefoneEnc"));
            kvpList.Add(new KeyValuePair<string, string>("since", since.ToString(_appConstants.Get_DEFAULT_DATEFORMAT_WITH_TIMESTAMP())));    // same action as in install, but with special 'count'
            kvpList.Add(new KeyValuePair<string, string>("iv", "NotRelevant"));
            kvpList.Add(new KeyValuePair<string, string>("special", "count"));

            var response = PostToServer(kvpList);

            var document = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result);
            var result = document.RootElement;
            result = result.GetProperty("meta");
            result = result.GetProperty("rows");
            // A rows value above int.MaxValue throws OverflowException in Convert.ToInt32, which
            // the catch turns into a return of 0.
            return Convert.ToInt32(result.ToString());
        } catch (Exception e) {
            DebugLogger.LogException(e, "CheckForContactDataUpdates");
            return 0;
        }
    }

    /// <summary>
    /// Central send path for every request. Any failure is logged here and rethrown as
    /// NoServerResponseException with the original exception as inner exception; every public
    /// caller catches it again, so the exception never leaves this class.
    /// </summary>
    private HttpResponseMessage PostToServer(List<KeyValuePair<string, string>> postData) {

        try {
            // The key is appended to the list the caller passed in, so that list ends with an
            // extra key pair after the call, and a list sent twice would carry two key pairs.
            postData.Add(new KeyValuePair<string, string>("key", _appConstants.Get_API_KEY()));
            // FormUrlEncodedContent percent-encodes names and values and sets the
            // application/x-www-form-urlencoded content type.
            var content = new FormUrlEncodedContent(postData);
            // Blocking on .Result wraps asynchronous failures in an AggregateException.
            // EnsureSuccessStatusCode turns any non-2xx status into an HttpRequestException, so a
            // returned response always has a success code. A null URI becomes an empty string,
            // which PostAsync rejects when the client has no BaseAddress.
            return _client.PostAsync(_appConstants.Get_REQUEST_URI() ?? "", content).Result.EnsureSuccessStatusCode();
        } catch (Exception e) {
            DebugLogger.LogException(e, "PostToServer");
            // Both the logged exception and the wrapped one keep the original cause, so logs still
            // show whether a timeout, DNS failure or HTTP status triggered it.
            throw new NoServerResponseException("Check your Internet connection", e);
        }
    }

    #endregion HelperFunctions
}
