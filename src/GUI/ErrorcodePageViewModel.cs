/*
 * Builds the device page for one navigation element. Once, at construction, it reads the element's
 * fault codes and its ContactData, AccessData, SparepartData, Manual and VendorNote lists from the
 * local table, and turns each list's emptiness into an on or off icon colour. Tapping a code
 * records it in the breadcrumb, decrypts its content and opens the detail page. The footer
 * commands either join a list's decrypted entries into one HTML page or open the document, codes
 * or Wartungsplan page. All commands share IsBusy, so while one runs any further tap returns at
 * once.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic.HelperClasses;
using Stoercode.Services;

namespace Stoercode.GUI;

/// <summary>
///     The device page: the fault codes of a leaf of the tree in natural order, and a footer with the device's hotline,
///     access codes, spare parts, documents and vendor notes.
/// </summary>
public partial class ErrorcodePageViewModel : BaseViewModel
{
    #region Services
    private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();
    private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
    private readonly IIOSSaveSpaceHelper _iOSSaveSpaceHelper = ServiceHelper.GetService<IIOSSaveSpaceHelper>();
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
    /// <summary>
    /// Field initialisers run before the constructor calls Init, so every service is resolved by
    /// the time Init reads from them.
    /// </summary>
    private readonly IAlphanumComparatorFast _alphanumComparatorFast = ServiceHelper.GetService<IAlphanumComparatorFast>();
    #endregion

    #region Properties
    [ObservableProperty]
    private NavigationElement navigationElement;
    [ObservableProperty]
    private ObservableCollection<Errorcode> items = [];
    [ObservableProperty]
    private Errorcode? selectedItem;
    [ObservableProperty]
    private double iOSSaveSpace;
    [ObservableProperty]
    private bool wartungsplanVisibility;
    [ObservableProperty]
    private Color hotlineColor;
    [ObservableProperty]
    private Color zugangColor;
    [ObservableProperty]
    private Color ersatzteileColor;
    [ObservableProperty]
    private Color downloadsColor;
    [ObservableProperty]
    private Color meldungenColor;

    /// <summary>
    /// Filled by Init and read by the footer commands; an empty list means its command does nothing
    /// and its icon shows the off colour.
    /// </summary>
    private List<ContactData> _contactDatas = [];
    private List<AccessData> _accessDatas = [];
    private List<SparepartData> _sparepartDatas = [];
    private List<Manual> _manuals = [];
    private List<VendorNote> _vendorNotes = [];
    #endregion

    #region Methods
    public ErrorcodePageViewModel(NavigationElement navigationElement)
    {
        NavigationElement = navigationElement;
        Init();
    }

    private void Init()
    {
        var localTable = _databaseConnection.GetLocalTable();
        // Distinct keeps the first of each group that EqualityComparer treats as equal, in input
        // order; ToList gives a list that Sort can reorder in place.
        var errorcodes = localTable.GetErrorcodes(NavigationElement).Distinct<Errorcode>(new EqualityComparer()).ToList();
        // Sort runs after Distinct, so the comparer sees each code once; List.Sort is not stable,
        // so codes that the comparer ranks equal may end up in any order.
        errorcodes.Sort(_alphanumComparatorFast.Compare);
        Items = new ObservableCollection<Errorcode>(errorcodes);

        _contactDatas = localTable.GetContactDatas(NavigationElement, true);
        _accessDatas = localTable.GetAccessDatas(NavigationElement, true);
        _sparepartDatas = localTable.GetSparepartDatas(NavigationElement);
        _manuals = localTable.GetManuals(NavigationElement);
        _vendorNotes = localTable.GetVendorNotes(NavigationElement);
        // Each colour constant is parsed as a hex string: the ON value is used as soon as the list
        // has one entry, the OFF value when it has none.
        HotlineColor = Color.FromArgb(_contactDatas.Count > 0 ? _appConstants.Get_ICON_HOTLINE_ON() : _appConstants.Get_ICON_HOTLINE_OFF());
        ZugangColor = Color.FromArgb(_accessDatas.Count > 0 ? _appConstants.Get_ICON_ZUGANGSCODE_ON() : _appConstants.Get_ICON_ZUGANGSCODE_OFF());
        ErsatzteileColor = Color.FromArgb(_sparepartDatas.Count > 0 ? _appConstants.Get_ICON_ERSATZTEILE_ON() : _appConstants.Get_ICON_ERSATZTEILE_OFF());
        DownloadsColor = Color.FromArgb(_manuals.Count > 0 ? _appConstants.Get_ICON_DOWNLOADS_ON() : _appConstants.Get_ICON_DOWNLOADS_OFF());
        MeldungenColor = Color.FromArgb(_vendorNotes.Count > 0 ? _appConstants.Get_ICON_MELDUNGEN_ON() : _appConstants.Get_ICON_MELDUNGEN_OFF());

        // Only the visible flag of the returned tuple is used here; WartungsplanAsync calls the
        // same method again before it navigates.
        WartungsplanVisibility = localTable.GetWartungsplanIdVisible(NavigationElement.Id).visible;
        IOSSaveSpace = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(true);
    }

    partial void OnSelectedItemChanged(Errorcode? value)
    {
        if (value != null)
        {
            // Fire-and-forget because the change hook is synchronous; OpenErrorcodeAsync logs its
            // own exceptions.
            _ = OpenErrorcodeAsync(value);
        }
    }

    /// <summary>
    ///     Puts the tapped fault code into the breadcrumb and shows its decrypted text.
    /// </summary>
    private async Task OpenErrorcodeAsync(Errorcode errorcode)
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // The code's label is added with the "#:e>" prefix before navigating, so the
            // breadcrumb already holds it when the detail page reads the breadcrumb string for
            // sharing.
            _navigationInfo.AddBreadCrump("#:e>" + errorcode.Label);
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.DataItemDetail, _securityService.Decrypt(errorcode.Content));
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(OpenErrorcodeAsync));
        }
        finally
        {
            // Clearing the selection lets the same code be tapped again; the resulting change hook
            // sees null and does nothing.
            SelectedItem = null;
            IsBusy = false;
        }
    }

    #region Footer
    /// <summary>
    /// The four list commands differ only in the list they pass; the downloads command has its own
    /// page.
    /// </summary>
    [RelayCommand]
    private Task HotlineAsync() => ShowDataItemsAsync(_contactDatas);

    [RelayCommand]
    private Task ZugangAsync() => ShowDataItemsAsync(_accessDatas);

    [RelayCommand]
    private Task ErsatzteileAsync() => ShowDataItemsAsync(_sparepartDatas);

    [RelayCommand]
    private Task MeldungenAsync() => ShowDataItemsAsync(_vendorNotes);

    /// <summary>
    ///     Shows the entries (label and decrypted content) in the detail page; nothing happens when there are none.
    /// </summary>
    private async Task ShowDataItemsAsync(IEnumerable<IDataItem> dataItems)
    {
        // An empty list returns before IsBusy is set, so a tap on an off icon does nothing.
        if (IsBusy || !dataItems.Any())
        {
            return;
        }
        try
        {
            IsBusy = true;
            // Entries are joined in list order, each as its label in an h3 heading followed by its
            // decrypted content: labels "A" and "B" give "<h3>A</h3>" + text of A + "<h3>B</h3>" +
            // text of B. All entries are decrypted before navigating, so one failure cancels the
            // whole page and is only logged.
            string content = string.Concat(dataItems.Select(item => "<h3>" + item.Label + "</h3>" + _securityService.Decrypt(item.Content)));
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.DataItemDetail, content);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(ShowDataItemsAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task DownloadsAsync()
    {
        if (IsBusy || _manuals.Count == 0)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // The navigation element is passed rather than the loaded manuals, so the document
            // page reads the manuals from the local table itself.
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.AdditionalDocument, NavigationElement);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(DownloadsAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task CodesButtonAsync()
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Codes);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(CodesButtonAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task WartungsplanAsync()
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // stores this device's plan id, which a page opened meanwhile may have replaced
            _databaseConnection.GetLocalTable().GetWartungsplanIdVisible(NavigationElement.Id);
            // No argument is passed here, so the call above has to come before this navigation.
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Wartungsplan);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(WartungsplanAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }
    #endregion
    #endregion
}
