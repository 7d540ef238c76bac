/*
 * Declares one contract through which the app reads its fixed values: dialog titles and messages,
 * button captions, legal-notice texts, icon and color strings, links, format strings, numeric
 * limits and default times. Nearly every member is a parameterless getter, so callers depend on an
 * implementation instead of literals. The two Set_ methods, each paired with a Get_ method of the
 * same name, make two boolean flags writable, so an implementation holds state that lasts between
 * calls. A few getters take a long or int and return a text built from it. Return types vary:
 * string, int, long, double, bool and DateTime.
 */
using System;

namespace Stoercode.API
{
    /// <summary>
    /// IAppConstants
    /// </summary>
    public interface IAppConstants
    {
        #region GetConstants

        /// <summary>
        /// Get_APP_VERSION_INFO, Get_VERSION and Get_APP_VERSION are three separate string getters,
        /// and nothing in the interface ties their values together, so a version change may need
        /// updating in each implementation method.
        /// </summary>
        public string Get_APP_VERSION_INFO();
        /// <summary>
        /// Get_STOERCODE HTTP Request URI
        /// </summary>
        public string Get_REQUEST_URI();
        /// <summary>
        /// Get_STOERCODE HTTP Request URI to reset the password of the user
        /// </summary>
        public string Get_PASSWORD_RESET_LINK();
        /// <summary>
        /// Get_STOERCODE Webseite
        /// </summary>
        public string Get_STOERCODE_WEBSITE_LINK();
        /// <summary>
        /// These link getters return plain strings, the same type as the URI parameter of
        /// IDialogHelper.OpenLink; their names match the URI_PRICE and URI_REGISTER values of
        /// IDialogHelper.State.
        /// </summary>
        public string Get_STOERCODE_WEBSITE_LINK_PRICE();
        public string Get_STOERCODE_WEBSITE_LINK_REGISTER();
        /// <summary>
        /// Colors are returned as strings, not as a color type, so any parsing into a color object
        /// is left to the caller.
        /// </summary>
        public string Get_COLOR_STOERCODE_ORANGE();
        public string Get_COLOR_STOERCODE_DARK();
        /// <summary>
        /// These two return strings, while Get_DEFAULT_DATABASE_UPDATE_INTERVAL and
        /// Get_DEFAULT_DATABASE_UPDATE_KOMPRIMIERUNG return long, so the two forms are not
        /// interchangeable without a conversion.
        /// </summary>
        public string Get_DATABASE_UPDATE_INTERVAL();
        public string Get_DATABASE_UPDATE_KOMPRIMIERUNG();
        public string Get_DATABASE_VERSION();
        /// <summary>
        /// The last-check and last-update values are strings, while Get_DEFAULT_STARTING_TIME
        /// returns a DateTime; code that compares them has to convert between the two types.
        /// </summary>
        public string Get_LAST_ACCESS_CHECKED();
        public string Get_LAST_DATABASE_UPDATE();
        public string Get_LAST_DATABASE_UPDATE_QUESTION();
        public string Get_LOGIN_SUCCESSFULL();
        public string Get_VERSION();
        public string Get_APP_VERSION();
        /// <summary>
        /// DEFAULT_STARTING_TIME
        /// </summary>
        public DateTime Get_DEFAULT_STARTING_TIME();
        /// <summary>
        /// DEFAULT_DATABASE_UPDATE_INTERVAL
        /// </summary>
        public long Get_DEFAULT_DATABASE_UPDATE_INTERVAL();
        /// <summary>
        /// DEFAULT_DATABASE_UPDATE_KOMPRIMIERUNG
        /// </summary>
        public long Get_DEFAULT_DATABASE_UPDATE_KOMPRIMIERUNG();
        /// <summary>
        /// RESET_UPDATE_NOTIFICATION
        /// </summary>
        public bool Get_RESET_UPDATE_NOTIFICATION();
        /// <summary>
        /// SET_RESET_UPDATE_NOTIFICATION
        /// </summary>
        public void Set_RESET_UPDATE_NOTIFICATION(Boolean resetUpdateNotification);
        /// <summary>
        /// IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE
        /// </summary>
        public bool Get_IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE();
        /// <summary>
        /// SET_IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE
        /// </summary>
        public void Set_IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE(Boolean isCommingFromPopupMenuAndAskingForUpdate);
        /// <summary>
        /// KULANZ_TIME_TILL_LOGOUT
        /// </summary>
        public double Get_KULANZ_TIME_TILL_LOGOUT_DOUBLE();
        /// <summary>
        /// KULANZ_TIME_TILL_LOGOUT
        /// </summary>
        public long Get_KULANZ_TIME_TILL_LOGOUT_LONG();
        /// <summary>
        /// OFFLINE_TIME_TILL_LOGOUT
        /// </summary>
        public double Get_OFFLINE_TIME_TILL_LOGOUT_DOUBLE();
        /// <summary>
        /// OFFLINE_TIME_TILL_LOGOUT
        /// </summary>
        public long Get_OFFLINE_TIME_TILL_LOGOUT_LONG();
        /// <summary>
        /// Returns an int, while the logout periods are offered as double and long. The 14-day
        /// texts further down take no argument, so changing this number does not change what those
        /// texts say.
        /// </summary>
        public int Get_FOURTEEN_DAYS_RULE();
        /// <summary>
        /// SCREEN_ORIENTAION_MODE_PORTRAIT Phone
        /// </summary>
        public int Get_PORTRAIT_PHONE();
        /// <summary>
        /// SCREEN_ORIENTAION_MODE_LANDSCAPE Phone
        /// </summary>
        public int Get_LANDSCAPE_PHONE();
        /// <summary>
        /// SCREEN_ORIENTAION_MODE_PORTRAIT Tablet
        /// </summary>
        public int Get_PORTRAIT_TABLET();
        /// <summary>
        /// SCREEN_ORIENTAION_MODE_LANDSCAPE Tablet
        /// </summary>
        public int Get_LANDSCAPE_TABLET();
        public string Get_VERSION_INFO_COPYRIGHT();
        /// <summary>
        /// iOS TouchID
        /// </summary>
        public string Get_LOGIN_IOS_TOUCH_ID();
        /// <summary>
        /// iOS FaceID
        /// </summary>
        public string Get_LOGIN_IOS_FACE_ID();
        /// <summary>
        /// iOS None
        /// </summary>
        public string Get_LOGIN_IOS_NONE();
        /// <summary>
        /// Android none and error
        /// </summary>
        public string Get_ANDROID_FINGER_PRINT_AUTHENTICATION_FAILED();
        /// <summary>
        /// Android success
        /// </summary>
        public string Get_ANDROID_FINGER_PRINT_AUTHENTICATION_SUCCESS();
        /// <summary>
        /// Short forms of the fingerprint results, declared alongside the longer success and
        /// failure strings, so the implementation has to keep both forms consistent.
        /// </summary>
        public string Get_ANDROID_FINGER_FAIL_SHORT();
        public string Get_ANDROID_FINGER_SUCCESS_SHORT();
        public string Get_FEEDBACK_NO_ENTRY_DEFAULT();
        public string Get_BREADCRUMP_REGEX_REPLACE_WITH_EMPTY();
        public string Get_BREADCRUMP_REGEX_STARTS_WITH_I();
        public string Get_BREADCRUMP_REGEX_STARTS_WITH_E();
        public int Get_MAX_RECORDING_TIME();
        public string Get_RECORDER_TIMER_TIME_FORMAT();
        public string Get_RECORDER_TIMER_TIME_INITIAL();
        public string Get_RECORDER_TIMER_ICON_INITIAL();
        public string Get_RECORDER_TIMER_ICON_RECORDING();
        public string Get_RECORDER_TIMER_ICON_PLAYING();
        public string Get_RECORD_ICON_RECORDING();
        public string Get_RECORD_ICON_TRASH();
        public string Get_FILTER_SYMBOL();
        public string Get_ICON_DOWNLOADS_PEN_AND_PAPER();
        /// <summary>
        /// Both limits are plain ints with no unit or range in the signature. The interface does
        /// not guard against zero or negative values, so that check rests with the implementation
        /// or the caller.
        /// </summary>
        public int Get_MAX_WIDTH_HEIGHT();
        public int Get_COMPRESSION_QUALITY();
        public string Get_ONLINE_LICENSE_CHECK_FAILED();
        public string Get_ONLINE_LICENSE_CHECK();
        public string Get_FILTER_STOERCODE();
        public string Get_FILTER_GERAET();
        public string Get_API_KEY();
        public string Get_EMAIL_TO();
        public string Get_LOCAL_FILEPATH_TO_STOERCODE_DB();
        public string Get_URL_PREFIX();
        public string Get_FORMAT_STRING_FEEDBACK_REASON();
        public string Get_FORMAT_STRING_FEEDBACK_DATA();
        public string Get_DEFAULT_DATEFORMAT();
        public string Get_DEFAULT_DATEFORMAT_WITH_TIMESTAMP();
        /// <summary>
        /// The template is split across two getters, so no single member returns the whole template
        /// and callers must combine the parts themselves.
        /// </summary>
        public string Get_HTML_TEMPLATE_FOR_INITIALISATION_OF_DATAITEMPAGE_PART_ONE();
        public string Get_HTML_TEMPLATE_FOR_INITIALISATION_OF_DATAITEMPAGE_PART_TWO();
        public string Get_FORMAT_TEST_REPORT_STRING_AND_SEND();
        public string Get_FORMAT_TEST_RESULT_STRING_AND_SEND();
        /// <summary>
        /// The progress texts from here through Get_UPDATE_DONE are all parameterless, so none of
        /// them can carry counts or percentages; any numbers shown must be added by the caller.
        /// </summary>
        public string Get_LOADING_UPDATES_MESSAGE();
        public string Get_LOADING_UPDATES_FAILED_MESSAGE();
        public string Get_PREPAIRING_UPDATE();
        public string Get_UPDATING_MANUFACTURER();
        public string Get_UPDATING_TILES();
        public string Get_UPDATING_NAVIGATION();
        public string Get_UPDATING_ERRORCODES();
        public string Get_UPDATING_CATEGORY_PICTURES();
        public string Get_UPDATING_DOCUMENTS();
        public string Get_UPDATING_SERVICE_PLANS();
        public string Get_NEARLY_DONE();
        public string Get_UPDATE_DONE();
        public string Get_SEARCH_NEW_ERROR_CODES();
        public string Get_IS_ONLINE();
        public string Get_IS_OFFLINE();
        public string Get_DO_CALL_TITLE();
        public string Get_SEND_MAIL_TITLE();
        public string Get_WEB_VIEW_LINK_TITLE();
        public string Get_WEB_VIEW_LINK_MESSAGE();
        public string Get_EMPTY_FEEDBACK_TITLE();
        public string Get_EMPTY_FEEDBACK_MESSAGE();
        public string Get_EMPTY_FEEDBACK_MESSAGE_UWP();
        public string Get_YOU_ARE_OFFLINE_TITLE();
        public string Get_YOU_ARE_OFFLINE_LOGIN_MESSAGE();
        public string Get_YOU_ARE_OFFLINE_FEEDBACK_MESSAGE();
        public string Get_SAVED_PICTURE();
        public string Get_CAMERA();
        public string Get_CHOOSE_SOURCE_FOR_PICTURE_TITLE();
        public string Get_DIALOG_BEFORE_SENDING_TITLE();
        public string Get_DIALOG_BEFORE_SENDING_WARTUNGSPLAN_MESSAGE();
        public string Get_INFORMATION_TITLE();
        public string Get_REPORT_SENDING_SUCCESSFULLY_MESSAGE();
        public string Get_REPORT_SENDING_FAILED_MESSAGE();
        public string Get_REPORT_SENDING_NOT_COMPLETLY_DONE();
        public string Get_KEINE_NEUEN_STOERCODES_TITLE();
        public string Get_KEINE_NEUEN_STOERCODES_MESSAGE();
        public string Get_NEUE_STOERCODES_TITLE();
        public string Get_NEUE_STOERCODES_SINGLE_TITLE();
        public string Get_NEUE_STOERCODES_MESSAGE();
        public string Get_NEUE_STOERCODE_VERSION_TITLE();
        public string Get_NEUE_STOERCODE_VERSION_MESSAGE();
        public string Get_ERSTE_SCHRITTE_TITLE();
        public string Get_ERSTE_SCHRITTE_MESSAGE();
        public string Get_MOBILE_CONNECTION_DETECTED();
        public string Get_MOBILE_CONNECTION_MESSAGE();
        public string Get_NO_HIT_AFTER_SEARCH();
        public string Get_NO_HIT_AFTER_SEARCH_MESSAGE();
        public string Get_CONNECTION_LOST_TITLE();
        public string Get_CONNECTION_LOST_MESSAGE();
        public string Get_NO_ERROR_CODES_LOADED_TITLE();
        public string Get_NO_ERROR_CODES_LOADED_MESSAGE();
        public string Get_LOG_OFF_TITLE();
        public string Get_LOG_OFF_MESSAGE();
        public string Get_DATA_TRANSPORT_DURATION_MESSAGE();
        public string Get_SEARCH_ITEMS_FOUND_TITLE();
        public string Get_SEARCH_ITEMS_FOUND_MESSAGE();
        public string Get_FEEDBACK_SEND_TITLE();
        public string Get_FEEDBACK_SEND_MESSAGE();
        public string Get_UPDATE_DONE_TITLE();
        public string Get_UPDATE_DONE_MESSAGE();
        public string Get_CHANGE_PICTURE_TITLE();
        public string Get_CHANGE_PICTURE_MESSAGE();
        public string Get_LOGIN_ERROR_NO_CONNECTION_TITLE();
        public string Get_LOGIN_ERROR_NO_CONNECTION_MESSAGE();
        public string Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_TITLE();
        public string Get_LOGIN_ERROR_AUTO_AUTHENTICATION_NOT_POSIBLE_MESSAGE();
        public string Get_OFFLINE_MODE_TITLE();
        /// <summary>
        /// Unlike the title getter before it, this one takes a long, so the returned text depends
        /// on a number the caller supplies.
        /// </summary>
        public string Get_OFFLINE_MODE_MESSAGE(long message);
        public string Get_YOUR_OFFLINE_MESSAGE();
        public string Get_OFFLINE_AFTER_THREE_DAYS_TITLE();
        public string Get_OFFLINE_AFTER_THREE_DAYS_MESSAGE();
        public string Get_GOOGLE_NO_COCKIES_URL();
        /// <summary>
        /// Takes a long, restTage, so the caller supplies the number and the implementation builds
        /// the text around it.
        /// </summary>
        public string Get_LICENSE_REVOKED_KULANZ_RUNNING_MESSAGE(long restTage);
        public string Get_NO_NETWORK_CONNECTION_START_UP_PAGE();
        public string Get_NO_NETWORK_CONNECTION_APP_PAGE();
        public string Get_LAST_CHECK_14_DAYS_START_UP_PAGE();
        public string Get_LAST_CHECK_14_DAYS_APP_PAGE();
        public string Get_LAST_CHECK_NOT_14_DAYS_START_UP_PAGE();
        public string Get_LAST_CHECK_NOT_14_DAYS_APP_PAGE();
        public string Get_DAYS_LEFT_START_UP_PAGE();
        public string Get_DAYS_LEFT_APP_PAGE();
        public string Get_DELETE_BLOCKING_WARTUNGSPLAENE_TITLE();
        public string Get_DELETE_BLOCKING_WARTUNGSPLAENE_MESSAGE();
        public string Get_REPAIR_WARTUNGSCHECKLISTEN_MODUL_TITLE();
        public string Get_REPAIR_WARTUNGSCHECKLISTEN_MODUL_MESSAGE();
        public string Get_REPAIR_ERRORCODES_MODUL_TITLE();
        public string Get_REPAIR_ERRORCODES_MODUL_MESSAGE();
        public string Get_REPAIR_DATABASE_TITLE();
        public string Get_REPAIR_DATABASE_MESSAGE();
        public string Get_DELETED_BLOCKING_WARTUNGSPLAENE_MESSAGE();
        public string Get_OFFLINE_MODE_AUTHENTICATION_SUCCESSFULL();
        public string Get_OFFLINE_MODE_LAST_OFFLINE_CHECK_MORE_THAN_14_DAYS();
        public string Get_OFFLINE_MODE_LAST_OFFLINE_CHECK_LESS_THAN_14_DAYS();
        public string Get_OFFLINE_MODE_DAYS_TILL_LOGOUT();
        public string Get_LABEL_WARTUNGSPLAN_UPDATE_RUNNING();
        public string Get_LABEL_WARTUNGSPLAN_NOT_FOUND();
        public string Get_STATUS_UNGEPRÜFT_SETTINGS();
        public string Get_LOGIN_ERROR_NO_ACCOUNT();
        /// <summary>
        /// Empty input, wrong input and wrong input three times each get a separate message. The
        /// interface keeps no attempt counter, so counting attempts to choose among them is up to
        /// the caller.
        /// </summary>
        public string Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_EMPTY_INPUT_MESSAGE();
        public string Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_WRONG_INPUT_MESSAGE();
        public string Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_WRONG_INPUT_THREE_TIMES_MESSAGE();
        public string Get_LICENSE_REVOKED_TITLE();
        public string Get_LICENSE_REVOKED_MESSAGE();
        public string Get_LICENSE_CHECK_MANDATORY_TITLE();
        public string Get_LICENSE_CHECK_MANDATORY();
        public string Get_LICENSE_REVOKED_KULANZ_TITLE();
        /// <summary>
        /// Button captions are strings, matching the string button parameters of
        /// IDialogHelper.GetDisplayAlert and IDisplayAlertHelper.GetCustomDisplayAlert.
        /// </summary>
        public string Get_BTN_CALL();
        public string Get_BTN_OPEN();
        public string Get_BTN_LADEN();
        public string Get_BTN_LOGIN();
        public string Get_BTN_SPAETER();
        public string Get_BTN_CANCEL();
        public string Get_BTN_CONTINUE();
        public string Get_BTN_EMAIL();
        public string Get_BTN_OK();
        public string Get_BTN_REGISTER();
        public string Get_BTN_RESET_PASSWORD();
        public string Get_BTN_PRICE();
        public string Get_BTN_SEND();
        public string Get_BTN_LOGOUT();
        public string Get_BTN_CHANGE();
        public string Get_BTN_DELETE();

        public string Get_DEFAULT_LOGO();
        public string Get_DEFAULT_IMAGE_NOT_CONVERTED();
        /// <summary>
        /// Most legal-notice sections come as a TITLE getter plus a TEXTBLOCK getter, so adding
        /// such a section means declaring and implementing both.
        /// </summary>
        public string Get_IMPRESSUM_ADDRESSE_ORT();
        public string Get_IMPRESSUM_TELEPHONE();
        public string Get_IMPRESSUM_FAX();
        public string Get_IMPRESSUM_EMAIL();
        public string Get_IMPRESSUM_OWNER();
        public string Get_IMPRESSUM_HANDELSREGISTER();
        public string Get_IMPRESSUM_TITLE_VERBRAUCHERSCHLICHTUNG();
        public string Get_IMPRESSUM_TEXTBLOCK_VERBRAUCHERSCHLICHTUNG();
        public string Get_IMPRESSUM_FIRST_TITLE();
        public string Get_IMPRESSUM_FIRST_TEXTBLOCK();
        public string Get_IMPRESSUM_SECOND_TITLE();
        public string Get_IMPRESSUM_SECOND_TEXTBLOCK();
        public string Get_IMPRESSUM_THIRD_TITLE();
        public string Get_IMPRESSUM_THIRD_TEXTBLOCK();
        public string Get_IMPRESSUM_FOURTH_TITLE();
        public string Get_IMPRESSUM_FOURTH_TEXTBLOCK();
        public string Get_IMPRESSUM_FIFTH_TITLE();
        public string Get_IMPRESSUM_FIFTH_TEXTBLOCK();
        public string Get_IMPRESSUM_PICTURES_INFO_TITLE();
        public string Get_IMPRESSUM_PICTURES_INFO_TEXTBLOCK();
        public string Get_IMPRESSUM_DATACOLLECTION_BASIC_INFO_TITLE();
        public string Get_IMPRESSUM_DATACOLLECTION_BASIC_INFO_TEXTBLOCK();
        public string Get_IMPRESSUM_DATA_INFO();
        public string Get_IMPRESSUM_DATACOLLECTION_FIRST_TITLE();
        public string Get_IMPRESSUM_DATACOLLECTION_FIRST_TEXTBLOCK();
        public string Get_IMPRESSUM_DATACOLLECTION_SECOND_TITLE();
        public string Get_IMPRESSUM_DATACOLLECTION_SECOND_TEXTBLOCK();
        public string Get_IMPRESSUM_DATACOLLECTION_THIRD_TITLE();
        public string Get_IMPRESSUM_DATACOLLECTION_THIRD_TEXTBLOCK();
        public string Get_IMPRESSUM_DATACOLLECTION_FOURTH_TITLE();
        public string Get_IMPRESSUM_DATACOLLECTION_FOURTH_TEXTBLOCK();
        public string Get_IMPRESSUM_DATACOLLECTION_FIFTH_TITLE();
        public string Get_IMPRESSUM_DATACOLLECTION_FIFTH_TEXTBLOCK();
        public string Get_IMPRESSUM_DATACOLLECTION_SIXTH_TITLE();
        public string Get_IMPRESSUM_DATACOLLECTION_SIXTH_TEXTBLOCK();
        public string Get_IMPRESSUM_DEVELOPMENT();
        public string Get_IMPRESSUM_DEVELOPMENT_INFO();
        public string Get_IMPRESSUM_CONTACT_SEND_EMAIL_TITLE();
        public string Get_IMPRESSUM_CONTACT_SEND_EMAIL_MESSAGE();
        public string Get_IMPRESSUM_EMAIL_TITLE();
        public string Get_IMPRESSUM_EMAIL_PLACEHOLDER();
        public string Get_IMPRESSUM_CANT_OPEN_EMAIL_APP_TITLE();
        public string Get_IMPRESSUM_CANT_OPEN_EMAIL_APP_MESSAGE();
        public string Get_IMPRESSUM_CANT_OPEN_BROWSER_APP_TITLE();
        public string Get_IMPRESSUM_CANT_OPEN_BROWSER_APP_MESSAGE();
        /// <summary>
        /// The five icons in this block each come as an ON/OFF pair of strings, so adding an icon
        /// here means adding both getters.
        /// </summary>
        public string Get_ICON_HOTLINE_ON();
        public string Get_ICON_HOTLINE_OFF();
        public string Get_ICON_ZUGANGSCODE_ON();
        public string Get_ICON_ZUGANGSCODE_OFF();
        public string Get_ICON_ERSATZTEILE_ON();
        public string Get_ICON_ERSATZTEILE_OFF();
        public string Get_ICON_DOWNLOADS_ON();
        public string Get_ICON_DOWNLOADS_OFF();
        public string Get_ICON_MELDUNGEN_ON();
        public string Get_ICON_MELDUNGEN_OFF();
        public string Get_IMPRESSUM_TITLE();
        public string Get_IMPRESSUM_ADDRESSE_NAME();
        /// <summary>
        /// These two break the Get_ naming pattern and return double instead of string or int.
        /// </summary>
        public double GetLabelFontSizeLarge();
        public double GetLabelFontSizeMedium();
        /// <summary>
        /// The permission groups do not share one set of outcomes: media adds NOT_POSSIBLE and
        /// camera adds NOT_FOUND, while microphone and galery have only ASK, DENIED and ALLOWED.
        /// </summary>
        public string Get_PERMISSION_MEDIA_ASK();
        public string Get_PERMISSION_MEDIA_DENIED();
        public string Get_PERMISSION_MEDIA_NOT_POSSIBLE();
        public string Get_PERMISSION_MEDIA_ALLOWED();
        public string Get_PERMISSION_MICROPHONE_ASK();
        public string Get_PERMISSION_MICROPHONE_DENIED();
        public string Get_PERMISSION_MICROPHONE_ALLOWED();
        public string Get_PERMISSION_CAMERA_ASK();
        public string Get_PERMISSION_CAMERA_NOT_FOUND();
        public string Get_PERMISSION_CAMERA_DENIED();
        public string Get_PERMISSION_CAMERA_ALLOWED();
        public string Get_PERMISSION_GALERY_ASK();
        public string Get_PERMISSION_GALERY_DENIED();
        public string Get_PERMISSION_GALERY_ALLOWED();
        public string Get_SELECTION_ABORTED();
        public string Get_RECORDING_DELETED();
        public string Get_WARTUNGSPLAN_NOT_FOUND();
        /// <summary>
        /// Takes an int repairCounter, so the returned text can vary with how often the caller has
        /// repeated the search.
        /// </summary>
        public string Get_WARTUNGSPLAN_NOT_FOUND_START_SEARCH(int repairCounter);
        public string Get_LOADING_UPDATE();
        public string Get_UPDATE_NOT_DONE();
        public string Get_REPAIRING_WARTUNGS_MODUL_DONE();
        public string Get_REPAIRING_ERRORCODES_MODUL_DONE();
        public string Get_REPAIRING_DATABASE_DONE();
        public string Get_E_MAIL_TO_RESET_EMPTY();
        public string Get_REPAIRING_PLACEHOLDER();
        public string Get_COMPANY_LOGO_LOADED();
        public string Get_SOMETHING_WENT_WRONG();
        public string Get_CANT_LOAD_DATA();
        public string Get_NO_BROWSER_FOUND();
        #endregion

    }
}
