/*
 * Implements IAppConstants as a flat set of getters, nearly all returning fixed literals, so
 * callers take server addresses, setting key names, limits, colours, icons and German user texts
 * from an instance instead of spelling them out. The server base address is the one value read
 * from outside the code: built once per process from an environment variable, it feeds the API and
 * password-reset addresses. Several getters are composed from others, such as the version text,
 * the offline warning and the double grace periods, so editing the base getter changes them too.
 * Two boolean flags, behind paired Set_ and Get_ methods, are the only mutable state.
 */
using System;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;

namespace Stoercode;

/// <summary>
///     Constants of the app: server addresses, config keys, durations, icons and the German user texts
/// </summary>
public class AppConstants : IAppConstants
{
    /// <summary>
    ///     Base address of the server, read once from the environment variable STOERCODE_SERVER;
    ///     always ends with a slash
    /// </summary>
    private static readonly string ServerBaseAddress =
        (Environment.GetEnvironmentVariable("STOERCODE_SERVER") is { } server && !string.IsNullOrWhiteSpace(server)
            ? server.Trim()
            : "http://127.0.0.1:5080").TrimEnd('/') + "/";

    /// <summary>
    /// Mutable flag read by Get_RESET_UPDATE_NOTIFICATION and written by its setter; it starts
    /// false and, being an instance field, is seen only by callers that share this same
    /// AppConstants instance.
    /// </summary>
    private bool _resetUpdateNotification;
    /// <summary>
    /// Second mutable flag, handled like the one above through its own Get_/Set_ pair; it is also
    /// false until it is set.
    /// </summary>
    private bool _isCommingFromPopupMenuAndAskingForUpdate;

    #region GetConstants

    /// <summary>
    /// Built from Get_APP_VERSION, so with the current value it reads "Version 1.0.0"; change the
    /// number there, not here.
    /// </summary>
    public string Get_APP_VERSION_INFO() => "Version " + Get_APP_VERSION();
    /// <summary>
    /// The base address comes from STOERCODE_SERVER when that variable holds non-whitespace text,
    /// otherwise from the local default. It is trimmed, stripped of every trailing slash and given
    /// exactly one back, so a value ending in two slashes and one ending in none both yield base +
    /// "/". This getter therefore returns base/api with no doubled slash. Because the field is
    /// static readonly, the variable is read once per process, and later changes to it are ignored
    /// until the process restarts.
    /// </summary>
    public string Get_REQUEST_URI() => ServerBaseAddress + "api";
    /// <summary>
    /// Uses the same normalised base address, so the result ends in /reset just as the API address
    /// ends in /api.
    /// </summary>
    public string Get_PASSWORD_RESET_LINK() => ServerBaseAddress + "reset";
    public string Get_STOERCODE_WEBSITE_LINK() => "https://www.example.com/";
    public string Get_STOERCODE_WEBSITE_LINK_PRICE() => "https://www.example.com/preise";
    public string Get_STOERCODE_WEBSITE_LINK_REGISTER() => "https://www.example.com/registrieren";
    public string Get_COLOR_STOERCODE_ORANGE() => "#FB4425";
    public string Get_COLOR_STOERCODE_DARK() => "#333333";
    /// <summary>
    /// These six getters return the names of setting keys, not setting values. Each key equals the
    /// getter's name in PascalCase, so editing one string changes the key itself.
    /// </summary>
    public string Get_DATABASE_UPDATE_INTERVAL() => "DatabaseUpdateInterval";
    public string Get_DATABASE_UPDATE_KOMPRIMIERUNG() => "DatabaseUpdateKomprimierung";
    public string Get_DATABASE_VERSION() => "DatabaseVersion";
    public string Get_LAST_ACCESS_CHECKED() => "LastAccessChecked";
    public string Get_LAST_DATABASE_UPDATE() => "LastDatabaseUpdate";
    public string Get_LAST_DATABASE_UPDATE_QUESTION() => "LastDatabaseUpdateQuestion";
    public string Get_LOGIN_SUCCESSFULL() => "Login erfolgreich";
    /// <summary>
    ///     Expected version of the local database; a stored version that differs counts as a rollout
    /// </summary>
    public string Get_VERSION() => "1";
    /// <summary>
    /// Release number of the app itself, independent of the database version from Get_VERSION;
    /// nothing in this class ties the two together.
    /// </summary>
    public string Get_APP_VERSION() => "1.0.0";
    /// <summary>
    /// Creates a new value on each call: midnight of a fixed day with DateTimeKind.Unspecified,
    /// which is neither UTC nor local.
    /// </summary>
    public DateTime Get_DEFAULT_STARTING_TIME() => new DateTime(2000, 1, 1);
    /// <summary>
    ///     One day in ticks, the first entry ("Täglich") of the interval picker on the Menu page
    /// </summary>
    public long Get_DEFAULT_DATABASE_UPDATE_INTERVAL() => TimeSpan.FromDays(1).Ticks;
    public long Get_DEFAULT_DATABASE_UPDATE_KOMPRIMIERUNG() => 0;
    /// <summary>
    /// Getter and setter pairs for the two mutable flags; each call reads or writes the instance
    /// field directly, with no other side effect.
    /// </summary>
    public bool Get_RESET_UPDATE_NOTIFICATION() => _resetUpdateNotification;
    public void Set_RESET_UPDATE_NOTIFICATION(Boolean resetUpdateNotification) => _resetUpdateNotification = resetUpdateNotification;
    public bool Get_IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE() => _isCommingFromPopupMenuAndAskingForUpdate;
    public void Set_IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE(Boolean isCommingFromPopupMenuAndAskingForUpdate) => _isCommingFromPopupMenuAndAskingForUpdate = isCommingFromPopupMenuAndAskingForUpdate;
    /// <summary>
    ///     Days of grace after the licence was revoked
    /// </summary>
    public double Get_KULANZ_TIME_TILL_LOGOUT_DOUBLE() => Get_KULANZ_TIME_TILL_LOGOUT_LONG();
    /// <summary>
    /// The double getter above delegates here, so both grace-period forms always agree; 7 becomes
    /// 7.0 through implicit long-to-double conversion.
    /// </summary>
    public long Get_KULANZ_TIME_TILL_LOGOUT_LONG() => 7;
    /// <summary>
    ///     Days the app may run offline after the last successful online licence check
    /// </summary>
    public double Get_OFFLINE_TIME_TILL_LOGOUT_DOUBLE() => Get_OFFLINE_TIME_TILL_LOGOUT_LONG();
    /// <summary>
    /// Same pairing as the grace period: the double form delegates here, and
    /// Get_OFFLINE_AFTER_THREE_DAYS_MESSAGE interpolates this number, so changing 3 updates that
    /// text too.
    /// </summary>
    public long Get_OFFLINE_TIME_TILL_LOGOUT_LONG() => 3;
    /// <summary>
    /// The 14-day texts further down, for example Get_LAST_CHECK_14_DAYS_START_UP_PAGE, spell out
    /// 14 literally instead of calling this getter, so changing the rule alone leaves those
    /// messages saying 14.
    /// </summary>
    public int Get_FOURTEEN_DAYS_RULE() => 14;
    /// <summary>
    /// Four plain integers keyed by device form and orientation: phone portrait is lowest at 2,
    /// tablet landscape highest at 4, and phone landscape and tablet portrait share 3.
    /// </summary>
    public int Get_PORTRAIT_PHONE() => 2;
    public int Get_LANDSCAPE_PHONE() => 3;
    public int Get_PORTRAIT_TABLET() => 3;
    public int Get_LANDSCAPE_TABLET() => 4;
    public string Get_VERSION_INFO_COPYRIGHT() => "© Musterfirma GmbH";
    /// <summary>
    /// These three return plain identifiers for the biometric login options, kept apart from the
    /// German messages that follow.
    /// </summary>
    public string Get_LOGIN_IOS_TOUCH_ID() => "TouchId";
    public string Get_LOGIN_IOS_FACE_ID() => "FaceId";
    public string Get_LOGIN_IOS_NONE() => "None";
    public string Get_ANDROID_FINGER_PRINT_AUTHENTICATION_FAILED() => "Die Anmeldung per Fingerabdruck ist fehlgeschlagen.";
    public string Get_ANDROID_FINGER_PRINT_AUTHENTICATION_SUCCESS() => "Die Anmeldung per Fingerabdruck war erfolgreich.";
    public string Get_ANDROID_FINGER_FAIL_SHORT() => "Fail";
    public string Get_ANDROID_FINGER_SUCCESS_SHORT() => "Success";
    public string Get_FEEDBACK_NO_ENTRY_DEFAULT() => "keine Angabe";
    public string Get_BREADCRUMP_REGEX_REPLACE_WITH_EMPTY() => "";
    public string Get_BREADCRUMP_REGEX_STARTS_WITH_I() => "#:i>";
    public string Get_BREADCRUMP_REGEX_STARTS_WITH_E() => "#:e>";
    /// <summary>
    ///     Longest voice memo in seconds
    /// </summary>
    public int Get_MAX_RECORDING_TIME() => 120;
    /// <summary>
    /// TimeSpan custom format, in which the colon must be escaped because TimeSpan formats accept
    /// no unescaped literals; 125 seconds renders as 02:05, and the 120-second recording limit
    /// renders as 02:00.
    /// </summary>
    public string Get_RECORDER_TIMER_TIME_FORMAT() => @"mm\:ss";
    /// <summary>
    /// Matches what the format above produces for a zero TimeSpan, so the display does not jump
    /// when the timer starts.
    /// </summary>
    public string Get_RECORDER_TIMER_TIME_INITIAL() => "00:00";
    public string Get_RECORDER_TIMER_ICON_INITIAL() => "\uf130"; // Font Awesome: microphone
    /// <summary>
    /// Unlike the raw code points used for the initial icon and the filter symbol, these come from
    /// FontIcons. The recorder's recording icon and Get_RECORD_ICON_RECORDING share
    /// FontIcons.Aufnahme, so changing it there changes both.
    /// </summary>
    public string Get_RECORDER_TIMER_ICON_RECORDING() => FontIcons.Aufnahme;
    public string Get_RECORDER_TIMER_ICON_PLAYING() => FontIcons.Wiedergabe;
    public string Get_RECORD_ICON_RECORDING() => FontIcons.Aufnahme;
    public string Get_RECORD_ICON_TRASH() => FontIcons.Löschen;
    public string Get_FILTER_SYMBOL() => "\uf0b0"; // Font Awesome: filter
    public string Get_ICON_DOWNLOADS_PEN_AND_PAPER() => "\uf044"; // Font Awesome: edit
    public int Get_MAX_WIDTH_HEIGHT() => 1920;
    public int Get_COMPRESSION_QUALITY() => 100;
    public string Get_ONLINE_LICENSE_CHECK_FAILED() => "Die Online-Lizenzprüfung ist fehlgeschlagen.";
    public string Get_ONLINE_LICENSE_CHECK() => "Lizenz wird online geprüft...";
    public string Get_FILTER_STOERCODE() => "Störcode";
    public string Get_FILTER_GERAET() => "Gerät";
    public string Get_API_KEY() => "PLACEHOLDER_API_KEY";
    public string Get_EMAIL_TO() => "support@example.com";
    /// <summary>
    /// A bare file name with no directory; the folder it ends up in depends on the caller that
    /// combines it with a path.
    /// </summary>
    public string Get_LOCAL_FILEPATH_TO_STOERCODE_DB() => "StoercodeDB.db";
    public string Get_URL_PREFIX() => "https://";
    /// <summary>
    ///     Subject of a feedback mail; {0} = reason
    /// </summary>
    public string Get_FORMAT_STRING_FEEDBACK_REASON() => "Feedback zur Störcode-App: {0}";
    /// <summary>
    ///     Text of a feedback mail; {0} manufacturer, {1} device type, {2} model, {3} version, {4} fault code, {5} remark, {6} user
    /// </summary>
    public string Get_FORMAT_STRING_FEEDBACK_DATA() =>
        "Hersteller: {0}\nGerätetyp: {1}\nModell: {2}\nVersion: {3}\nFehlercode: {4}\n\nBemerkung:\n{5}\n\nGesendet von: {6}";
    /// <summary>
    /// Both formats put the year first, with two-digit month and day, and HH is the 24-hour clock,
    /// so strings in either format sort lexically in time order.
    /// </summary>
    public string Get_DEFAULT_DATEFORMAT() => "yyyy-MM-dd";
    public string Get_DEFAULT_DATEFORMAT_WITH_TIMESTAMP() => "yyyy-MM-dd HH:mm:ss";
    /// <summary>
    /// Opening half of an HTML page, with charset, mobile viewport and inline CSS, ending in an
    /// open body tag; content goes between this and part two. The CSS colours repeat the values of
    /// Get_COLOR_STOERCODE_DARK and Get_COLOR_STOERCODE_ORANGE as literals, so a colour change must
    /// be made in both places.
    /// </summary>
    public string Get_HTML_TEMPLATE_FOR_INITIALISATION_OF_DATAITEMPAGE_PART_ONE() =>
        "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><meta name=\"viewport\" content=\"width=device-width, initial-scale=1\">"
        + "<style>body{font-family:sans-serif;color:#333333;}a{color:#FB4425;}</style></head><body>";
    /// <summary>
    /// Closes exactly the body and html elements that part one leaves open; the two form complete
    /// HTML only when used together.
    /// </summary>
    public string Get_HTML_TEMPLATE_FOR_INITIALISATION_OF_DATAITEMPAGE_PART_TWO() => "</body></html>";
    /// <summary>
    /// Single-placeholder format strings for string.Format; any literal brace added to them would
    /// have to be doubled.
    /// </summary>
    public string Get_FORMAT_TEST_REPORT_STRING_AND_SEND() => "Prüfbericht: {0}";
    public string Get_FORMAT_TEST_RESULT_STRING_AND_SEND() => "Prüfergebnis: {0}";
    public string Get_LOADING_UPDATES_MESSAGE() => "Updates werden geladen...";
    public string Get_LOADING_UPDATES_FAILED_MESSAGE() => "Die Updates konnten nicht geladen werden.";
    /// <summary>
    /// Status texts for the update, one per data area: manufacturers, tiles, navigation, error
    /// codes, category pictures, documents and service plans.
    /// </summary>
    public string Get_PREPAIRING_UPDATE() => "Update wird vorbereitet...";
    public string Get_UPDATING_MANUFACTURER() => "Hersteller werden aktualisiert...";
    public string Get_UPDATING_TILES() => "Kacheln werden aktualisiert...";
    public string Get_UPDATING_NAVIGATION() => "Navigation wird aktualisiert...";
    public string Get_UPDATING_ERRORCODES() => "Störcodes werden aktualisiert...";
    public string Get_UPDATING_CATEGORY_PICTURES() => "Kategoriebilder werden aktualisiert...";
    public string Get_UPDATING_DOCUMENTS() => "Dokumente werden aktualisiert...";
    public string Get_UPDATING_SERVICE_PLANS() => "Wartungspläne werden aktualisiert...";
    public string Get_NEARLY_DONE() => "Fast fertig...";
    public string Get_UPDATE_DONE() => "Update abgeschlossen";
    public string Get_SEARCH_NEW_ERROR_CODES() => "Nach neuen Störcodes suchen";
    public string Get_IS_ONLINE() => "Online";
    public string Get_IS_OFFLINE() => "Offline";
    public string Get_DO_CALL_TITLE() => "Anrufen?";
    public string Get_SEND_MAIL_TITLE() => "E-Mail schreiben?";
    public string Get_WEB_VIEW_LINK_TITLE() => "Link öffnen?";
    public string Get_WEB_VIEW_LINK_MESSAGE() => "Möchten Sie den Link im Browser öffnen?";
    public string Get_EMPTY_FEEDBACK_TITLE() => "Bemerkung fehlt";
    public string Get_EMPTY_FEEDBACK_MESSAGE() => "Bitte geben Sie eine Bemerkung ein, bevor Sie das Feedback senden.";
    /// <summary>
    /// Same request as the message above in slightly different wording, for the platform variant
    /// named in the getter.
    /// </summary>
    public string Get_EMPTY_FEEDBACK_MESSAGE_UWP() => "Bitte tragen Sie eine Bemerkung ein, bevor Sie das Feedback senden.";
    public string Get_YOU_ARE_OFFLINE_TITLE() => "Sie sind offline";
    public string Get_YOU_ARE_OFFLINE_LOGIN_MESSAGE() => "Für diese Funktion wird eine Internetverbindung benötigt.";
    public string Get_YOU_ARE_OFFLINE_FEEDBACK_MESSAGE() => "Zum Senden des Feedbacks wird eine Internetverbindung benötigt.";
    public string Get_SAVED_PICTURE() => "Gespeichertes Bild";
    public string Get_CAMERA() => "Kamera";
    public string Get_CHOOSE_SOURCE_FOR_PICTURE_TITLE() => "Bildquelle wählen";
    public string Get_DIALOG_BEFORE_SENDING_TITLE() => "Bericht senden?";
    public string Get_DIALOG_BEFORE_SENDING_WARTUNGSPLAN_MESSAGE() => "Möchten Sie den Wartungsbericht jetzt senden?";
    public string Get_INFORMATION_TITLE() => "Information";
    public string Get_REPORT_SENDING_SUCCESSFULLY_MESSAGE() => "Die Daten wurden erfolgreich gesendet.";
    public string Get_REPORT_SENDING_FAILED_MESSAGE() => "Die Daten konnten nicht gesendet werden. Sie wurden im Postausgang gespeichert.";
    public string Get_REPORT_SENDING_NOT_COMPLETLY_DONE() => "Es konnten nicht alle Daten gesendet werden. Die übrigen bleiben im Postausgang.";
    public string Get_KEINE_NEUEN_STOERCODES_TITLE() => "Keine neuen Störcodes";
    public string Get_KEINE_NEUEN_STOERCODES_MESSAGE() => "Es sind keine neuen Störcodes vorhanden.";
    public string Get_NEUE_STOERCODES_TITLE() => "Neue Störcodes";
    public string Get_NEUE_STOERCODES_SINGLE_TITLE() => "Neuer Störcode";
    public string Get_NEUE_STOERCODES_MESSAGE() => "Es sind neue Störcodes verfügbar. Möchten Sie sie jetzt laden?";
    public string Get_NEUE_STOERCODE_VERSION_TITLE() => "Neue Datenbankversion";
    public string Get_NEUE_STOERCODE_VERSION_MESSAGE() => "Eine neue Version der Störcode-Datenbank muss geladen werden, bevor Sie die App weiter nutzen können.";
    public string Get_ERSTE_SCHRITTE_TITLE() => "Erste Schritte";
    public string Get_ERSTE_SCHRITTE_MESSAGE() => "Wählen Sie einen Hersteller und ein Gerät oder suchen Sie direkt nach einem Störcode.";
    public string Get_MOBILE_CONNECTION_DETECTED() => "Mobile Datenverbindung";
    public string Get_MOBILE_CONNECTION_MESSAGE() => "Sie sind nicht mit einem WLAN verbunden. Das Update kann größere Datenmengen übertragen. Jetzt laden?";
    public string Get_NO_HIT_AFTER_SEARCH() => "Keine Treffer";
    public string Get_NO_HIT_AFTER_SEARCH_MESSAGE() => "Zu Ihrer Suche wurden keine Einträge gefunden.";
    public string Get_CONNECTION_LOST_TITLE() => "Verbindung unterbrochen";
    public string Get_CONNECTION_LOST_MESSAGE() => "Die Verbindung zum Server wurde unterbrochen. Bitte versuchen Sie es später erneut.";
    public string Get_NO_ERROR_CODES_LOADED_TITLE() => "Keine Störcodes geladen";
    public string Get_NO_ERROR_CODES_LOADED_MESSAGE() => "Es wurden noch keine Störcodes geladen. Bitte führen Sie ein Update durch.";
    public string Get_LOG_OFF_TITLE() => "Abmelden";
    public string Get_LOG_OFF_MESSAGE() => "Möchten Sie sich wirklich abmelden?";
    public string Get_DATA_TRANSPORT_DURATION_MESSAGE() => "Die Übertragung kann je nach Verbindung einige Sekunden dauern.";
    /// <summary>
    /// Paired with Get_SEARCH_ITEMS_FOUND_MESSAGE, whose text starts with a space, so a hit count
    /// of 5 followed by it reads "5 Treffer gefunden".
    /// </summary>
    public string Get_SEARCH_ITEMS_FOUND_TITLE() => "Suchergebnis";
    /// <summary>
    ///     Appended to the number of hits
    /// </summary>
    public string Get_SEARCH_ITEMS_FOUND_MESSAGE() => " Treffer gefunden";
    public string Get_FEEDBACK_SEND_TITLE() => "Feedback senden?";
    public string Get_FEEDBACK_SEND_MESSAGE() => "Möchten Sie Ihr Feedback jetzt senden?";
    public string Get_UPDATE_DONE_TITLE() => "Update abgeschlossen";
    public string Get_UPDATE_DONE_MESSAGE() => "Die Daten wurden erfolgreich aktualisiert.";
    public string Get_CHANGE_PICTURE_TITLE() => "Bild ändern?";
    public string Get_CHANGE_PICTURE_MESSAGE() => "Möchten Sie das vorhandene Bild ersetzen?";
    public string Get_LOGIN_ERROR_NO_CONNECTION_TITLE() => "Keine Verbindung";
    public string Get_LOGIN_ERROR_NO_CONNECTION_MESSAGE() => "Der Server ist nicht erreichbar. Bitte prüfen Sie Ihre Internetverbindung und versuchen Sie es erneut.";
    public string Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_TITLE() => "Anmeldung fehlgeschlagen";
    public string Get_LOGIN_ERROR_AUTO_AUTHENTICATION_NOT_POSIBLE_MESSAGE() => "Die automatische Anmeldung ist nicht möglich. Bitte melden Sie sich mit Benutzername und Passwort an.";
    public string Get_OFFLINE_MODE_TITLE() => "Offline-Modus";
    /// <summary>
    /// Inserts the argument unchanged, so 2 yields "noch 2 Tag(e)"; zero or negative values are
    /// shown as they are.
    /// </summary>
    public string Get_OFFLINE_MODE_MESSAGE(long message) => $"Sie können die App noch {message} Tag(e) offline nutzen. Bitte verbinden Sie sich rechtzeitig mit dem Internet.";
    public string Get_YOUR_OFFLINE_MESSAGE() => "Sie sind offline.";
    public string Get_OFFLINE_AFTER_THREE_DAYS_TITLE() => "Lizenzprüfung erforderlich";
    /// <summary>
    /// Interpolates Get_OFFLINE_TIME_TILL_LOGOUT_LONG on each call, so the text follows that value
    /// and currently reads "länger als 3 Tage".
    /// </summary>
    public string Get_OFFLINE_AFTER_THREE_DAYS_MESSAGE() => $"Sie waren länger als {Get_OFFLINE_TIME_TILL_LOGOUT_LONG()} Tage offline. Bitte melden Sie sich mit Internetverbindung erneut an.";
    public string Get_GOOGLE_NO_COCKIES_URL() => "https://tools.google.com/dlpage/gaoptout?hl=de";
    /// <summary>
    /// Same pattern as the offline message: 4 yields "noch 4 Tag(e)", and the number is not checked
    /// against Get_KULANZ_TIME_TILL_LOGOUT_LONG.
    /// </summary>
    public string Get_LICENSE_REVOKED_KULANZ_RUNNING_MESSAGE(long restTage) => $"Ihre Lizenz ist abgelaufen. Sie können die App noch {restTage} Tag(e) nutzen.";
    /// <summary>
    /// In each start-up page and app page pair below, both getters return identical text, but they
    /// are separate, so one screen's wording can change without touching the other.
    /// </summary>
    public string Get_NO_NETWORK_CONNECTION_START_UP_PAGE() => "Keine Netzwerkverbindung";
    public string Get_NO_NETWORK_CONNECTION_APP_PAGE() => "Keine Netzwerkverbindung";
    public string Get_LAST_CHECK_14_DAYS_START_UP_PAGE() => "Die letzte Lizenzprüfung liegt mehr als 14 Tage zurück.";
    public string Get_LAST_CHECK_14_DAYS_APP_PAGE() => "Die letzte Lizenzprüfung liegt mehr als 14 Tage zurück.";
    public string Get_LAST_CHECK_NOT_14_DAYS_START_UP_PAGE() => "Die letzte Lizenzprüfung liegt weniger als 14 Tage zurück.";
    public string Get_LAST_CHECK_NOT_14_DAYS_APP_PAGE() => "Die letzte Lizenzprüfung liegt weniger als 14 Tage zurück.";
    /// <summary>
    /// Ends in a colon and a space so that a day count can be appended directly, for example
    /// "Verbleibende Offline-Tage: 2".
    /// </summary>
    public string Get_DAYS_LEFT_START_UP_PAGE() => "Verbleibende Offline-Tage: ";
    public string Get_DAYS_LEFT_APP_PAGE() => "Verbleibende Offline-Tage: ";
    /// <summary>
    /// Title and message pairs for clearing the outbox and for the three repair actions; each TITLE
    /// getter has a MESSAGE getter with the matching name.
    /// </summary>
    public string Get_DELETE_BLOCKING_WARTUNGSPLAENE_TITLE() => "Postausgang leeren?";
    public string Get_DELETE_BLOCKING_WARTUNGSPLAENE_MESSAGE() => "Alle noch nicht gesendeten Meldungen und Wartungsberichte werden gelöscht.";
    public string Get_REPAIR_WARTUNGSCHECKLISTEN_MODUL_TITLE() => "Wartungsmodul reparieren?";
    public string Get_REPAIR_WARTUNGSCHECKLISTEN_MODUL_MESSAGE() => "Die Wartungschecklisten werden neu vom Server geladen.";
    public string Get_REPAIR_ERRORCODES_MODUL_TITLE() => "Störcodes reparieren?";
    public string Get_REPAIR_ERRORCODES_MODUL_MESSAGE() => "Die Störcodes werden neu vom Server geladen.";
    public string Get_REPAIR_DATABASE_TITLE() => "Datenbank reparieren?";
    public string Get_REPAIR_DATABASE_MESSAGE() => "Alle Daten werden neu vom Server geladen. Das kann einige Minuten dauern.";
    /// <summary>
    ///     The number of deleted entries is appended
    /// </summary>
    public string Get_DELETED_BLOCKING_WARTUNGSPLAENE_MESSAGE() => "Gelöschte Einträge: ";
    public string Get_OFFLINE_MODE_AUTHENTICATION_SUCCESSFULL() => "Offline angemeldet";
    /// <summary>
    /// Repeats the 14-day texts above, again with 14 written out; the days-till-logout text ends in
    /// ": " so that a count can be appended.
    /// </summary>
    public string Get_OFFLINE_MODE_LAST_OFFLINE_CHECK_MORE_THAN_14_DAYS() => "Die letzte Lizenzprüfung liegt mehr als 14 Tage zurück.";
    public string Get_OFFLINE_MODE_LAST_OFFLINE_CHECK_LESS_THAN_14_DAYS() => "Die letzte Lizenzprüfung liegt weniger als 14 Tage zurück.";
    public string Get_OFFLINE_MODE_DAYS_TILL_LOGOUT() => "Tage bis zur Abmeldung: ";
    public string Get_LABEL_WARTUNGSPLAN_UPDATE_RUNNING() => "Die Wartungspläne werden gerade aktualisiert.";
    public string Get_LABEL_WARTUNGSPLAN_NOT_FOUND() => "Kein Wartungsplan gefunden.";
    public string Get_STATUS_UNGEPRÜFT_SETTINGS() => "UNGEPRÜFT";
    public string Get_LOGIN_ERROR_NO_ACCOUNT() => "Zu diesen Zugangsdaten wurde kein Konto gefunden. Sie können sich auf unserer Website registrieren.";
    public string Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_EMPTY_INPUT_MESSAGE() => "Bitte geben Sie Benutzername und Passwort ein.";
    public string Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_WRONG_INPUT_MESSAGE() => "Benutzername oder Passwort ist falsch. Bitte versuchen Sie es erneut.";
    /// <summary>
    /// Mentions three wrong entries only as text; the number of attempts is neither held nor
    /// checked here.
    /// </summary>
    public string Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_WRONG_INPUT_THREE_TIMES_MESSAGE() => "Die Zugangsdaten wurden dreimal falsch eingegeben. Möchten Sie Ihr Passwort zurücksetzen?";
    public string Get_LICENSE_REVOKED_TITLE() => "Lizenz ungültig";
    public string Get_LICENSE_REVOKED_MESSAGE() => "Ihre Lizenz ist nicht mehr gültig. Bitte wenden Sie sich an den Support.";
    public string Get_LICENSE_CHECK_MANDATORY_TITLE() => "Lizenzprüfung erforderlich";
    public string Get_LICENSE_CHECK_MANDATORY() => "Bitte verbinden Sie sich mit dem Internet, damit Ihre Lizenz geprüft werden kann.";
    public string Get_LICENSE_REVOKED_KULANZ_TITLE() => "Lizenz abgelaufen";
    public string Get_BTN_CALL() => "Anrufen";
    public string Get_BTN_OPEN() => "Öffnen";
    public string Get_BTN_LADEN() => "Laden";
    public string Get_BTN_LOGIN() => "Login";
    public string Get_BTN_SPAETER() => "Später";
    public string Get_BTN_CANCEL() => "Abbrechen";
    public string Get_BTN_CONTINUE() => "Weiter";
    public string Get_BTN_EMAIL() => "E-Mail";
    public string Get_BTN_OK() => "OK";
    public string Get_BTN_REGISTER() => "Registrieren";
    public string Get_BTN_RESET_PASSWORD() => "Passwort zurücksetzen";
    public string Get_BTN_PRICE() => "Preise";
    public string Get_BTN_SEND() => "Senden";
    public string Get_BTN_LOGOUT() => "Abmelden";
    public string Get_BTN_CHANGE() => "Ändern";
    public string Get_BTN_DELETE() => "Löschen";

    /// <summary>
    ///     Base64 of a 1x1 PNG (orange pixel), shown while no company logo is loaded
    /// </summary>
    public string Get_DEFAULT_LOGO() => "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR42mP47aIKAAOiAWUXBCwsAAAAAElFTkSuQmCC";
    /// <summary>
    ///     Base64 of a 1x1 PNG (light grey pixel), used for an image that could not be converted
    /// </summary>
    public string Get_DEFAULT_IMAGE_NOT_CONVERTED() => "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR42mM4evQoAASiAlBgrkVlAAAAAElFTkSuQmCC";
    /// <summary>
    /// Imprint and privacy texts follow as title and text-block pairs; the contact getters return
    /// display strings with prefixes such as "Telefon: " already included.
    /// </summary>
    public string Get_IMPRESSUM_ADDRESSE_ORT() => "Musterstraße 1, 12345 Musterstadt";
    public string Get_IMPRESSUM_TELEPHONE() => "Telefon: +49 123 456789-0";
    public string Get_IMPRESSUM_FAX() => "Fax: +49 123 456789-9";
    public string Get_IMPRESSUM_EMAIL() => "info@example.com";
    public string Get_IMPRESSUM_OWNER() => "Geschäftsführer: Max Mustermann";
    public string Get_IMPRESSUM_HANDELSREGISTER() => "Amtsgericht Musterstadt, HRB 12345";
    public string Get_IMPRESSUM_TITLE_VERBRAUCHERSCHLICHTUNG() => "Verbraucherschlichtung";
    public string Get_IMPRESSUM_TEXTBLOCK_VERBRAUCHERSCHLICHTUNG() => "Wir nehmen nicht an Streitbeilegungsverfahren vor einer Verbraucherschlichtungsstelle teil.";
    public string Get_IMPRESSUM_FIRST_TITLE() => "Haftung für Inhalte";
    public string Get_IMPRESSUM_FIRST_TEXTBLOCK() => "Die Inhalte dieser App werden mit Sorgfalt erstellt. Für Richtigkeit, Vollständigkeit und Aktualität übernehmen wir keine Gewähr.";
    public string Get_IMPRESSUM_SECOND_TITLE() => "Haftung für Links";
    public string Get_IMPRESSUM_SECOND_TEXTBLOCK() => "Für die Inhalte verlinkter Seiten sind ausschließlich deren Betreiber verantwortlich.";
    public string Get_IMPRESSUM_THIRD_TITLE() => "Urheberrecht";
    public string Get_IMPRESSUM_THIRD_TEXTBLOCK() => "Die Inhalte dieser App unterliegen dem Urheberrecht. Eine Verwendung außerhalb der App bedarf unserer Zustimmung.";
    public string Get_IMPRESSUM_FOURTH_TITLE() => "Herstellerangaben";
    public string Get_IMPRESSUM_FOURTH_TEXTBLOCK() => "Genannte Marken und Produktnamen gehören den jeweiligen Herstellern. Verbindlich sind die Unterlagen der Hersteller.";
    public string Get_IMPRESSUM_FIFTH_TITLE() => "Hinweis";
    public string Get_IMPRESSUM_FIFTH_TEXTBLOCK() => "Arbeiten an Geräten und Anlagen dürfen nur von Fachleuten ausgeführt werden.";
    public string Get_IMPRESSUM_PICTURES_INFO_TITLE() => "Bildnachweise";
    public string Get_IMPRESSUM_PICTURES_INFO_TEXTBLOCK() => "Die Bilder stammen von den jeweiligen Herstellern oder aus eigenen Aufnahmen.";
    public string Get_IMPRESSUM_DATACOLLECTION_BASIC_INFO_TITLE() => "Datenschutz";
    public string Get_IMPRESSUM_DATACOLLECTION_BASIC_INFO_TEXTBLOCK() => "Wir verarbeiten personenbezogene Daten nur, soweit es für den Betrieb der App erforderlich ist.";
    public string Get_IMPRESSUM_DATA_INFO() => "Weitere Informationen zum Datenschutz finden Sie auf unserer Website.";
    public string Get_IMPRESSUM_DATACOLLECTION_FIRST_TITLE() => "Anmeldung";
    public string Get_IMPRESSUM_DATACOLLECTION_FIRST_TEXTBLOCK() => "Für die Lizenzprüfung werden Benutzername, Passwort und eine Gerätekennung an unseren Server übertragen.";
    public string Get_IMPRESSUM_DATACOLLECTION_SECOND_TITLE() => "Feedback";
    public string Get_IMPRESSUM_DATACOLLECTION_SECOND_TEXTBLOCK() => "Mit einem Feedback senden Sie die eingegebenen Texte, Fotos und Sprachaufnahmen sowie Ihren Benutzernamen an uns.";
    public string Get_IMPRESSUM_DATACOLLECTION_THIRD_TITLE() => "Wartungsberichte";
    public string Get_IMPRESSUM_DATACOLLECTION_THIRD_TEXTBLOCK() => "Wartungsberichte werden mit den Prüfergebnissen und Fotos an unseren Server übertragen.";
    public string Get_IMPRESSUM_DATACOLLECTION_FOURTH_TITLE() => "Speicherung auf dem Gerät";
    public string Get_IMPRESSUM_DATACOLLECTION_FOURTH_TEXTBLOCK() => "Störcodes, Dokumente und noch nicht gesendete Meldungen werden lokal auf Ihrem Gerät gespeichert.";
    public string Get_IMPRESSUM_DATACOLLECTION_FIFTH_TITLE() => "Webanalyse";
    /// <summary>
    /// Ends with a colon, so it reads as a lead-in to whatever is shown after it.
    /// </summary>
    public string Get_IMPRESSUM_DATACOLLECTION_FIFTH_TEXTBLOCK() => "Unsere Website verwendet einen Webanalysedienst. Der Erfassung können Sie mit dem Browser-Add-on unter folgendem Link widersprechen:";
    public string Get_IMPRESSUM_DATACOLLECTION_SIXTH_TITLE() => "Ihre Rechte";
    public string Get_IMPRESSUM_DATACOLLECTION_SIXTH_TEXTBLOCK() => "Sie haben das Recht auf Auskunft, Berichtigung, Löschung und Einschränkung der Verarbeitung Ihrer Daten.";
    public string Get_IMPRESSUM_DEVELOPMENT() => "Entwicklung";
    public string Get_IMPRESSUM_DEVELOPMENT_INFO() => "Musterfirma GmbH, Musterstadt";
    public string Get_IMPRESSUM_CONTACT_SEND_EMAIL_TITLE() => "E-Mail schreiben?";
    public string Get_IMPRESSUM_CONTACT_SEND_EMAIL_MESSAGE() => "Möchten Sie uns eine E-Mail schreiben?";
    public string Get_IMPRESSUM_EMAIL_TITLE() => "Anfrage zur Störcode-App";
    public string Get_IMPRESSUM_EMAIL_PLACEHOLDER() => "Ihre Nachricht:";
    public string Get_IMPRESSUM_CANT_OPEN_EMAIL_APP_TITLE() => "Keine E-Mail-App";
    public string Get_IMPRESSUM_CANT_OPEN_EMAIL_APP_MESSAGE() => "Auf diesem Gerät konnte keine E-Mail-App geöffnet werden.";
    public string Get_IMPRESSUM_CANT_OPEN_BROWSER_APP_TITLE() => "Kein Browser";
    public string Get_IMPRESSUM_CANT_OPEN_BROWSER_APP_MESSAGE() => "Auf diesem Gerät konnte kein Browser geöffnet werden.";
    /// <summary>
    /// Each icon has an on colour and an off colour as hex strings. Every on value equals the
    /// orange from Get_COLOR_STOERCODE_ORANGE but is written separately, and every off value is the
    /// same grey.
    /// </summary>
    public string Get_ICON_HOTLINE_ON() => "#FB4425";
    public string Get_ICON_HOTLINE_OFF() => "#C5C5C5";
    public string Get_ICON_ZUGANGSCODE_ON() => "#FB4425";
    public string Get_ICON_ZUGANGSCODE_OFF() => "#C5C5C5";
    public string Get_ICON_ERSATZTEILE_ON() => "#FB4425";
    public string Get_ICON_ERSATZTEILE_OFF() => "#C5C5C5";
    public string Get_ICON_DOWNLOADS_ON() => "#FB4425";
    public string Get_ICON_DOWNLOADS_OFF() => "#C5C5C5";
    public string Get_ICON_MELDUNGEN_ON() => "#FB4425";
    public string Get_ICON_MELDUNGEN_OFF() => "#C5C5C5";
    public string Get_IMPRESSUM_TITLE() => "Impressum";
    public string Get_IMPRESSUM_ADDRESSE_NAME() => "Musterfirma GmbH";
    public double GetLabelFontSizeLarge() => 18.0;
    public double GetLabelFontSizeMedium() => 15.0;
    /// <summary>
    /// Permission texts come as ask, denied and allowed for each permission; media adds a
    /// not-possible text and camera a not-found text, while microphone and gallery have exactly
    /// three each.
    /// </summary>
    public string Get_PERMISSION_MEDIA_ASK() => "Bitte erlauben Sie den Zugriff auf Medien.";
    public string Get_PERMISSION_MEDIA_DENIED() => "Der Zugriff auf Medien wurde verweigert.";
    public string Get_PERMISSION_MEDIA_NOT_POSSIBLE() => "Der Zugriff auf Medien ist auf diesem Gerät nicht möglich.";
    public string Get_PERMISSION_MEDIA_ALLOWED() => "Der Zugriff auf Medien wurde erlaubt.";
    public string Get_PERMISSION_MICROPHONE_ASK() => "Bitte erlauben Sie den Zugriff auf das Mikrofon.";
    public string Get_PERMISSION_MICROPHONE_DENIED() => "Der Zugriff auf das Mikrofon wurde verweigert.";
    public string Get_PERMISSION_MICROPHONE_ALLOWED() => "Der Zugriff auf das Mikrofon wurde erlaubt.";
    public string Get_PERMISSION_CAMERA_ASK() => "Bitte erlauben Sie den Zugriff auf die Kamera.";
    public string Get_PERMISSION_CAMERA_NOT_FOUND() => "Auf diesem Gerät wurde keine Kamera gefunden.";
    public string Get_PERMISSION_CAMERA_DENIED() => "Der Zugriff auf die Kamera wurde verweigert.";
    public string Get_PERMISSION_CAMERA_ALLOWED() => "Der Zugriff auf die Kamera wurde erlaubt.";
    public string Get_PERMISSION_GALERY_ASK() => "Bitte erlauben Sie den Zugriff auf die Galerie.";
    public string Get_PERMISSION_GALERY_DENIED() => "Der Zugriff auf die Galerie wurde verweigert.";
    public string Get_PERMISSION_GALERY_ALLOWED() => "Der Zugriff auf die Galerie wurde erlaubt.";
    public string Get_SELECTION_ABORTED() => "Auswahl abgebrochen";
    public string Get_RECORDING_DELETED() => "Aufnahme gelöscht";
    public string Get_WARTUNGSPLAN_NOT_FOUND() => "Der Wartungsplan konnte nicht geladen werden.";
    /// <summary>
    /// Shows an attempt number one above the counter, so a counter of 0 reads "Reparaturversuch 1"
    /// and a counter of 2 reads "Reparaturversuch 3".
    /// </summary>
    public string Get_WARTUNGSPLAN_NOT_FOUND_START_SEARCH(int repairCounter) => $"Wartungsplan nicht gefunden. Reparaturversuch {repairCounter + 1} wird gestartet...";
    public string Get_LOADING_UPDATE() => "Update wird geladen...";
    public string Get_UPDATE_NOT_DONE() => "Das Update konnte nicht gestartet werden.";
    public string Get_REPAIRING_WARTUNGS_MODUL_DONE() => "Das Wartungsmodul wurde repariert.";
    public string Get_REPAIRING_ERRORCODES_MODUL_DONE() => "Die Störcodes wurden repariert.";
    public string Get_REPAIRING_DATABASE_DONE() => "Die Datenbank wurde repariert.";
    public string Get_E_MAIL_TO_RESET_EMPTY() => "Bitte geben Sie Ihre E-Mail-Adresse ein.";
    public string Get_REPAIRING_PLACEHOLDER() => "Repariere...";
    public string Get_COMPANY_LOGO_LOADED() => "Das Firmenlogo wurde geladen.";
    public string Get_SOMETHING_WENT_WRONG() => "Etwas ist schiefgelaufen.";
    public string Get_CANT_LOAD_DATA() => "Die Daten konnten nicht geladen werden.";
    public string Get_NO_BROWSER_FOUND() => "Es wurde kein Browser gefunden.";
    #endregion
}
