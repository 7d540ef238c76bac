/*
 * Fills the imprint page's texts once in the constructor, each read from IAppConstants. It also
 * offers two commands: one asks for confirmation and then opens a mail draft to the imprint
 * address, the other opens a given address in the browser. Both catch any failure, log it and tell
 * the user with an OK alert instead of throwing.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.GUI;

/// <summary>
/// The imprint's texts, and the commands of its mail address and web link.
/// </summary>
public partial class ImprintPageViewModel : BaseViewModel
{
    readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    /// <summary>
    /// Field initialisers run before the constructor body, so both services are ready when the
    /// texts are read.
    /// </summary>
    readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();

    #region Texts

    /// <summary>
    /// Plain auto properties without change notification: the page sees the values set in the
    /// constructor, and later assignments would not update a bound view.
    /// </summary>
    public string IMPRESSUM_TITLE { get; set; }
    public string IMPRESSUM_ADDRESSE_NAME { get; set; }
    public string IMPRESSUM_ADDRESSE_ORT { get; set; }
    public string IMPRESSUM_TELEPHONE { get; set; }
    public string IMPRESSUM_FAX { get; set; }
    public string IMPRESSUM_EMAIL { get; set; }
    public string IMPRESSUM_OWNER { get; set; }
    public string IMPRESSUM_HANDELSREGISTER { get; set; }
    public string IMPRESSUM_TITLE_VERBRAUCHERSCHLICHTUNG { get; set; }
    public string IMPRESSUM_TEXTBLOCK_VERBRAUCHERSCHLICHTUNG { get; set; }
    public string IMPRESSUM_FIRST_TITLE { get; set; }
    public string IMPRESSUM_FIRST_TEXTBLOCK { get; set; }
    public string IMPRESSUM_SECOND_TITLE { get; set; }
    public string IMPRESSUM_SECOND_TEXTBLOCK { get; set; }
    public string IMPRESSUM_THIRD_TITLE { get; set; }
    public string IMPRESSUM_THIRD_TEXTBLOCK { get; set; }
    public string IMPRESSUM_FOURTH_TITLE { get; set; }
    public string IMPRESSUM_FOURTH_TEXTBLOCK { get; set; }
    public string IMPRESSUM_FIFTH_TITLE { get; set; }
    public string IMPRESSUM_FIFTH_TEXTBLOCK { get; set; }
    public string IMPRESSUM_PICTURES_INFO_TITLE { get; set; }
    public string IMPRESSUM_PICTURES_INFO_TEXTBLOCK { get; set; }
    public string IMPRESSUM_DATACOLLECTION_BASIC_INFO_TITLE { get; set; }
    public string IMPRESSUM_DATACOLLECTION_BASIC_INFO_TEXTBLOCK { get; set; }
    public string IMPRESSUM_DATACOLLECTION_FIRST_TITLE { get; set; }
    public string IMPRESSUM_DATACOLLECTION_FIRST_TEXTBLOCK { get; set; }
    public string IMPRESSUM_DATACOLLECTION_SECOND_TITLE { get; set; }
    public string IMPRESSUM_DATACOLLECTION_SECOND_TEXTBLOCK { get; set; }
    public string IMPRESSUM_DATACOLLECTION_THIRD_TITLE { get; set; }
    public string IMPRESSUM_DATACOLLECTION_THIRD_TEXTBLOCK { get; set; }
    public string IMPRESSUM_DATACOLLECTION_FOURTH_TITLE { get; set; }
    public string IMPRESSUM_DATACOLLECTION_FOURTH_TEXTBLOCK { get; set; }
    public string IMPRESSUM_DATACOLLECTION_FIFTH_TITLE { get; set; }
    public string IMPRESSUM_DATACOLLECTION_FIFTH_TEXTBLOCK { get; set; }
    /// <summary>
    /// Read like the texts; LinkAsync does not use it directly, because it takes its address as the
    /// command parameter.
    /// </summary>
    public string GOOGLE_NO_COCKIES_URL { get; set; }
    public string IMPRESSUM_DATACOLLECTION_SIXTH_TITLE { get; set; }
    public string IMPRESSUM_DATACOLLECTION_SIXTH_TEXTBLOCK { get; set; }
    public string IMPRESSUM_DEVELOPMENT { get; set; }
    public string IMPRESSUM_DEVELOPMENT_INFO { get; set; }

    #endregion

    /// <summary>
    /// Both are filled in the constructor with the commands generated from MailtoAsync and
    /// LinkAsync, giving them a second name to bind to.
    /// </summary>
    public ICommand EmailCommand { get; set; }
    public ICommand ClickCommand { get; set; }

    /// <summary>
    /// Fixed false values that hide the header's search and menu buttons and the badge on this
    /// page.
    /// </summary>
    public bool SearchButtonVisibility => false;
    public bool MenuButtonVisibility => false;
    public bool BadgeVisibility => false;

    public ImprintPageViewModel()
    {
        /* Category Imprint */
        IMPRESSUM_TITLE = _appConstants.Get_IMPRESSUM_TITLE();
        // The assignments follow the page's sections, and each property takes the constant of the
        // same name.
        IMPRESSUM_ADDRESSE_NAME = _appConstants.Get_IMPRESSUM_ADDRESSE_NAME();
        IMPRESSUM_ADDRESSE_ORT = _appConstants.Get_IMPRESSUM_ADDRESSE_ORT();
        IMPRESSUM_TELEPHONE = _appConstants.Get_IMPRESSUM_TELEPHONE();
        IMPRESSUM_FAX = _appConstants.Get_IMPRESSUM_FAX();
        // This address is also the only recipient of the draft built in MailtoAsync.
        IMPRESSUM_EMAIL = _appConstants.Get_IMPRESSUM_EMAIL();
        // MailtoCommand is generated by the toolkit from MailtoAsync, with the Async suffix
        // dropped from its name.
        EmailCommand = MailtoCommand;
        IMPRESSUM_OWNER = _appConstants.Get_IMPRESSUM_OWNER();
        IMPRESSUM_HANDELSREGISTER = _appConstants.Get_IMPRESSUM_HANDELSREGISTER();
        IMPRESSUM_TITLE_VERBRAUCHERSCHLICHTUNG = _appConstants.Get_IMPRESSUM_TITLE_VERBRAUCHERSCHLICHTUNG();
        IMPRESSUM_TEXTBLOCK_VERBRAUCHERSCHLICHTUNG = _appConstants.Get_IMPRESSUM_TEXTBLOCK_VERBRAUCHERSCHLICHTUNG();
        IMPRESSUM_FIRST_TITLE = _appConstants.Get_IMPRESSUM_FIRST_TITLE();
        IMPRESSUM_FIRST_TEXTBLOCK = _appConstants.Get_IMPRESSUM_FIRST_TEXTBLOCK();
        IMPRESSUM_SECOND_TITLE = _appConstants.Get_IMPRESSUM_SECOND_TITLE();
        IMPRESSUM_SECOND_TEXTBLOCK = _appConstants.Get_IMPRESSUM_SECOND_TEXTBLOCK();
        IMPRESSUM_THIRD_TITLE = _appConstants.Get_IMPRESSUM_THIRD_TITLE();
        IMPRESSUM_THIRD_TEXTBLOCK = _appConstants.Get_IMPRESSUM_THIRD_TEXTBLOCK();
        IMPRESSUM_FOURTH_TITLE = _appConstants.Get_IMPRESSUM_FOURTH_TITLE();
        IMPRESSUM_FOURTH_TEXTBLOCK = _appConstants.Get_IMPRESSUM_FOURTH_TEXTBLOCK();
        IMPRESSUM_FIFTH_TITLE = _appConstants.Get_IMPRESSUM_FIFTH_TITLE();
        IMPRESSUM_FIFTH_TEXTBLOCK = _appConstants.Get_IMPRESSUM_FIFTH_TEXTBLOCK();
        IMPRESSUM_PICTURES_INFO_TITLE = _appConstants.Get_IMPRESSUM_PICTURES_INFO_TITLE();
        IMPRESSUM_PICTURES_INFO_TEXTBLOCK = _appConstants.Get_IMPRESSUM_PICTURES_INFO_TEXTBLOCK();
        IMPRESSUM_DATACOLLECTION_BASIC_INFO_TITLE = _appConstants.Get_IMPRESSUM_DATACOLLECTION_BASIC_INFO_TITLE();
        IMPRESSUM_DATACOLLECTION_BASIC_INFO_TEXTBLOCK = _appConstants.Get_IMPRESSUM_DATACOLLECTION_BASIC_INFO_TEXTBLOCK();
        IMPRESSUM_DATACOLLECTION_FIRST_TITLE = _appConstants.Get_IMPRESSUM_DATACOLLECTION_FIRST_TITLE();
        IMPRESSUM_DATACOLLECTION_FIRST_TEXTBLOCK = _appConstants.Get_IMPRESSUM_DATACOLLECTION_FIRST_TEXTBLOCK();
        IMPRESSUM_DATACOLLECTION_SECOND_TITLE = _appConstants.Get_IMPRESSUM_DATACOLLECTION_SECOND_TITLE();
        IMPRESSUM_DATACOLLECTION_SECOND_TEXTBLOCK = _appConstants.Get_IMPRESSUM_DATACOLLECTION_SECOND_TEXTBLOCK();
        IMPRESSUM_DATACOLLECTION_THIRD_TITLE = _appConstants.Get_IMPRESSUM_DATACOLLECTION_THIRD_TITLE();
        IMPRESSUM_DATACOLLECTION_THIRD_TEXTBLOCK = _appConstants.Get_IMPRESSUM_DATACOLLECTION_THIRD_TEXTBLOCK();
        IMPRESSUM_DATACOLLECTION_FOURTH_TITLE = _appConstants.Get_IMPRESSUM_DATACOLLECTION_FOURTH_TITLE();
        IMPRESSUM_DATACOLLECTION_FOURTH_TEXTBLOCK = _appConstants.Get_IMPRESSUM_DATACOLLECTION_FOURTH_TEXTBLOCK();
        IMPRESSUM_DATACOLLECTION_FIFTH_TITLE = _appConstants.Get_IMPRESSUM_DATACOLLECTION_FIFTH_TITLE();
        IMPRESSUM_DATACOLLECTION_FIFTH_TEXTBLOCK = _appConstants.Get_IMPRESSUM_DATACOLLECTION_FIFTH_TEXTBLOCK();
        // Only stored for binding; the constructor does not open or check this address.
        GOOGLE_NO_COCKIES_URL = _appConstants.Get_GOOGLE_NO_COCKIES_URL();
        // LinkCommand is generated from LinkAsync and takes a string parameter, which becomes the
        // url argument.
        ClickCommand = LinkCommand;
        IMPRESSUM_DATACOLLECTION_SIXTH_TITLE = _appConstants.Get_IMPRESSUM_DATACOLLECTION_SIXTH_TITLE();
        IMPRESSUM_DATACOLLECTION_SIXTH_TEXTBLOCK = _appConstants.Get_IMPRESSUM_DATACOLLECTION_SIXTH_TEXTBLOCK();
        IMPRESSUM_DEVELOPMENT = _appConstants.Get_IMPRESSUM_DEVELOPMENT();
        IMPRESSUM_DEVELOPMENT_INFO = _appConstants.Get_IMPRESSUM_DEVELOPMENT_INFO();
    }

    /// <summary>
    /// Asks, then opens the mail app with a message to the imprint's address.
    /// </summary>
    [RelayCommand]
    async Task MailtoAsync()
    {
        try
        {
            // The four-argument alert is awaited for the user's choice; false, from the cancel
            // button, ends the command before any mail app opens.
            if (!await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_IMPRESSUM_CONTACT_SEND_EMAIL_TITLE(),
                                                                 _appConstants.Get_IMPRESSUM_CONTACT_SEND_EMAIL_MESSAGE(),
                                                                 _appConstants.Get_BTN_EMAIL(),
                                                                 _appConstants.Get_BTN_CANCEL()))
                return;

            // The draft is plain text with a fixed subject and placeholder body; if the device
            // cannot compose mail, the exception goes to the catch below.
            await Email.Default.ComposeAsync(new EmailMessage
            {
                Subject = _appConstants.Get_IMPRESSUM_EMAIL_TITLE(),
                Body = _appConstants.Get_IMPRESSUM_EMAIL_PLACEHOLDER(),
                BodyFormat = EmailBodyFormat.PlainText,
                To = new List<string> { IMPRESSUM_EMAIL }
            });
        }
        catch (Exception ex)
        {
            // The error is logged first, then the user gets the cannot-open-mail alert.
            DebugLogger.LogException(ex, nameof(MailtoAsync));

            // The three-argument alert shows a single OK button, and its result is not used.
            await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_IMPRESSUM_CANT_OPEN_EMAIL_APP_TITLE(), _appConstants.Get_IMPRESSUM_CANT_OPEN_EMAIL_APP_MESSAGE(), _appConstants.Get_BTN_OK());
        }
    }

    /// <summary>
    /// Opens the given address in the browser.
    /// </summary>
    [RelayCommand]
    async Task LinkAsync(string url)
    {
        try
        {
            // new Uri throws for a null, relative or malformed string, and those errors also go to
            // the catch and end in the browser alert.
            await Browser.Default.OpenAsync(new Uri(url));
        }
        catch (Exception ex)
        {
            // The error is logged first, then the user gets the cannot-open-browser alert.
            DebugLogger.LogException(ex, nameof(LinkAsync));

            // Only one button is offered here, so the awaited alert just ends the command.
            await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_IMPRESSUM_CANT_OPEN_BROWSER_APP_TITLE(), _appConstants.Get_IMPRESSUM_CANT_OPEN_BROWSER_APP_MESSAGE(), _appConstants.Get_BTN_OK());
        }
    }
}
