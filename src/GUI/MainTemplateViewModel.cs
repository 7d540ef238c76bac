/*
 * Holds the state that the page header templates bind to: visibility flags, the unsent-item badge,
 * update progress, the customer logo, and the search text and filter. The constructor resolves its
 * services, subscribes to MessagingCenter messages and page-stack events that keep this state
 * current, then seeds every property from those services. Each command checks and sets the shared
 * IsBusy flag, so while one runs, the others return at once. The search command and a filter
 * change both go through SearchFilterAsync, which opens the search result page only when the
 * search text is not empty. The logo comes from base64 in the local table, with a repair-and-retry
 * path and a default logo as fallback.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Mopups.Interfaces;
using Mopups.Pages;
using Sharpnado.Tasks;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using Stoercode.Model;
using Stoercode.Services;

using Application = Microsoft.Maui.Controls.Application;

namespace Stoercode.GUI;

public partial class MainTemplateViewModel : BaseViewModel, IMainTemplateViewModel
{
    #region Services
    /// <summary>
    /// The services are resolved in field initializers, so they exist before the constructor body
    /// calls Init, which reads several of them.
    /// </summary>
    private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
    private readonly IDebugService _debugService = ServiceHelper.GetService<IDebugService>();
    private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();
    private readonly ILoadingService _loadingService = ServiceHelper.GetService<ILoadingService>();
    private readonly IPopupNavigation _popupNavigation = ServiceHelper.GetService<IPopupNavigation>();
    private readonly ILogicController _logicController = ServiceHelper.GetService<ILogicController>();
    private readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();
    private readonly IStringExtensions _stringExtensions = ServiceHelper.GetService<IStringExtensions>();
    private readonly IIOSSaveSpaceHelper _iOSSaveSpaceHelper = ServiceHelper.GetService<IIOSSaveSpaceHelper>();
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
    #endregion

    #region Properties
    /// <summary>
    /// Each [ObservableProperty] field generates a capitalised public property, such as
    /// IOSSaveSpace, that raises PropertyChanged; the bindings and this class's own code use those
    /// properties, not the fields.
    /// </summary>
    [ObservableProperty]
    private double iOSSaveSpace;
    [ObservableProperty]
    private NavigationElement? navElement;
    [ObservableProperty]
    private long badgeCounter;
    [ObservableProperty]
    private int searchResult;
    [ObservableProperty]
    private ImageSource? customerLogo;
    /// <summary>
    /// Every new value of BackButtonVisibility makes BackButtonCommand re-query CanGoBack, so the
    /// page-stack handlers that set it also refresh whether the command is enabled.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(BackButtonCommand))]
    private bool backButtonVisibility;
    [ObservableProperty]
    private bool topMenuVisibility;
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(OpenDebugPageCommand))]
    private bool debuggingAktiviert;
    [ObservableProperty]
    private bool menuButtonVisibility;
    [ObservableProperty]
    private bool searchBarVisibility;
    [ObservableProperty]
    private bool searchButtonVisibility;
    [ObservableProperty]
    private bool progressBarVisibility;
    [ObservableProperty]
    private string? phoneIconImageSource;
    [ObservableProperty]
    private string? searchString;
    [ObservableProperty]
    private string? selectedFilter;
    [ObservableProperty]
    private string? filterSymbol;
    /// <summary>
    /// Starts empty and is replaced in InitializeParameters with the display names of the Filter
    /// enum.
    /// </summary>
    [ObservableProperty]
    private List<string>? filterName = [];
    [ObservableProperty]
    private double progressBarProgress;
    #endregion

    #region Methods
    /// <summary>
    ///     The app's one header view model (the service provider's singleton), which the header templates of all pages bind
    ///     to, so its message subscriptions exist once.
    /// </summary>
    public static MainTemplateViewModel Instance => ServiceHelper.GetService<MainTemplateViewModel>();

    public MainTemplateViewModel()
    {
        Init();
    }

    #region IMainTemplateViewModel Members
    public bool GetFailedFourteenDaysInARow()
    {
        // The rule passes while the last access check plus the rule's day count is not earlier
        // than today. With a value of 14 and a check on the 1st at 10:00, the sum is the 15th at
        // 10:00; that is not before midnight of the 15th, so the rule first fails on the 16th.
        DateTime lastCheckDate = _databaseConnection.GetLocalTable().GetTimeOfLastAccessCheck();
        return lastCheckDate.AddDays(_appConstants.Get_FOURTEEN_DAYS_RULE()).CompareTo(DateTime.Today) < 0;
    }

    public bool IsFourteenDaysRule()
    {
        // Gives the same result as GetFailedFourteenDaysInARow under the interface's second name.
        return GetFailedFourteenDaysInARow();
    }
    #endregion

    #region Main
    [RelayCommand]
    private async Task MenuButtonAsync()
    {
        // A tap that arrives while another command holds IsBusy is dropped, not queued; the
        // finally block always releases the flag, even after a logged exception.
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Menu, false);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(MenuButtonAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// The command system disables the back button whenever CanGoBack returns false; it re-asks
    /// when BackButtonVisibility changes.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanGoBack))]
    private async Task BackButtonAsync()
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            await _navigator.GoBackAsync();
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(BackButtonAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    private bool CanGoBack()
    {
        return _navigator.CanGoBack();
    }

    [RelayCommand(CanExecute = nameof(CanGoToDebug))]
    private async Task OpenDebugPageAsync()
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Debug, false);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(OpenDebugPageAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Reads the debug service live, so the command follows the current setting rather than the
    /// cached DebuggingAktiviert value.
    /// </summary>
    private bool CanGoToDebug()
    {
        return _debugService.IsDebuggingEnabled();
    }

    [RelayCommand]
    private void SearchButton()
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // Only toggles the bar; the command holds IsBusy just for this one synchronous step.
            SearchBarVisibility = !SearchBarVisibility;
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(SearchButton));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task SearchAsync(NavigationElement navigationElement)
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // Resetting to zero means the toast below shows only if a SetSearchResult message with
            // a positive count arrived during this search.
            SearchResult = 0;
            // A null argument keeps the previously stored NavElement, so a repeated search returns
            // to the same element.
            if (navigationElement != null)
            {
                NavElement = navigationElement;
            }
            // The finally block closes the loading screen even if the search throws; the null
            // check covers Show returning no handle.
            IAsyncDisposable? loadingScreen = await _loadingService.Show("Suche...");
            try
            {
                await SearchFilterAsync();
            }
            finally
            {
                if (loadingScreen != null)
                {
                    await loadingScreen.DisposeAsync();
                }
            }
            if (SearchResult > 0)
            {
                // The count is prepended to the configured message text, for example 3 plus the
                // message.
                await _toastService.ShowNoDispose(SearchResult.ToString() + _appConstants.Get_SEARCH_ITEMS_FOUND_MESSAGE());
            }
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(SearchAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task HomeAsync()
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // The always-on display mode is switched off before the stack returns to its root
            // page.
            DisplayAlwaysOnHelper.TurnOffDisplayAlwaysOn();
            await _navigator?.GoToRootAsync();
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(HomeAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    private void FokusToPicker(object obj)
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // On Android the picker is focused and then unfocused at once; other platforms only
            // focus it. A non-Picker argument throws an invalid cast, which is caught and logged.
            if (DeviceInfo.Platform.Equals(DevicePlatform.Android))
            {
                Picker picker = (Picker)obj;
                picker.Focus();
                picker.Unfocus();
            }
            else
                ((Picker)obj).Focus();
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(FokusToPicker));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task ShowPopupMenuAsync(object obj)
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // Each tap builds a fresh popup page and view model and pushes it with animation.
            await _popupNavigation.PushAsync(new PopupMenuPage(new PopupMenuPageViewModel()), true);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(ShowPopupMenuAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }
    #endregion
    #region PropertyChangedEvents
    /// <summary>
    /// This generated hook is async void, so its exceptions must be caught here. It runs no search
    /// while IsBusy is set, which keeps a filter change made during SearchAsync from starting a
    /// second search. A null value passes the check, and then SearchFilterAsync still requires
    /// search text.
    /// </summary>
    async partial void OnSelectedFilterChanged(string value)
    {
        //only update when real work was selected
        if (value != "" && !IsBusy)
        {
            try
            {
                IsBusy = true;
                await SearchFilterAsync();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, nameof(OnSelectedFilterChanged));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
    #endregion

    private async Task RunSearchAsync(NavigationElement? navElement)
    {
        // The target page receives the element, the current text and the current filter; it
        // reports its hit count back through the SetSearchResult message.
        await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.SearchResult, navElement, SearchString, SelectedFilter, false);
    }

    private void Init()
    {
        // Both steps run once, from the constructor.
        InitializeSubscriptions();
        InitializeParameters();
    }

    #region MessageHandler
    private void InitializeSubscriptions()
    {
        // The update page sends percentages, which are scaled to the 0–1 range of the progress
        // bar, so 45 becomes 0.45.
        MessagingCenter.Subscribe<UpdatePageController, double>(this, "SetProgressBarProgress", (UpdatePageController sender, double data) =>
        {
            ProgressBarProgress = data * 0.01;
        });

        // The update page's message also reloads the logo from the local table, besides refreshing
        // the progress bar state.
        MessagingCenter.Subscribe<UpdatePageController>(this, "ShowProgressBar", (UpdatePageController sender) =>
        {
            ProgressBarVisibility = _updateController.GetIsUpdateRunning();
            CustomerLogo = GetCustomerLogo();
        });

        MessagingCenter.Subscribe<Navigator>(this, "ShowProgressBar", (Navigator sender) =>
        {
            ProgressBarVisibility = _updateController.GetIsUpdateRunning();
        });

        MessagingCenter.Subscribe<MenuPageViewModel>(this, "ShowProgressBar", (MenuPageViewModel sender) =>
        {
            ProgressBarVisibility = _updateController.GetIsUpdateRunning();
        });

        MessagingCenter.Subscribe<LogicController, long>(this, "SetBadgeCounter", (LogicController sender, long data) =>
        {
            BadgeCounter = data;
        });

        // The message flips the current visibility rather than setting a fixed value.
        MessagingCenter.Subscribe<SearchResultPageViewModel>(this, "SetSearchBarVisibility", (SearchResultPageViewModel sender) =>
        {
            SearchBarVisibility = !SearchBarVisibility;
        });

        MessagingCenter.Subscribe<SearchResultPageViewModel, int>(this, "SetSearchResult", (SearchResultPageViewModel sender, int data) =>
        {
            SearchResult = data;
        });

        MessagingCenter.Subscribe<MenuPageViewModel>(this, "DebuggingStatusChanged", (MenuPageViewModel sender) =>
        {
            DebuggingAktiviert = _debugService.IsDebuggingEnabled();
        });

        // the one header follows each change of the page stack, the phone's back button included
        if (Application.Current?.MainPage is NavigationPage navigationPage)
        {
            // These handlers are attached only when the main page is already a NavigationPage at
            // construction; otherwise the back button keeps the value set in InitializeParameters.
            navigationPage.Pushed += (sender, args) => BackButtonVisibility = CanGoBack();
            navigationPage.Popped += (sender, args) => BackButtonVisibility = CanGoBack();
            navigationPage.PoppedToRoot += (sender, args) => BackButtonVisibility = CanGoBack();
        }
    }
    #endregion

    #region Parameters
    private void InitializeParameters()
    {
        DebuggingAktiviert = _debugService.IsDebuggingEnabled();
        BackButtonVisibility = CanGoBack();
        SearchResult = 0;
        TopMenuVisibility = false;
        SearchButtonVisibility = false;
        MenuButtonVisibility = false;
        ProgressBarVisibility = _updateController.GetIsUpdateRunning();
        // The same percentage-to-fraction scaling as the SetProgressBarProgress message, applied
        // to the update's stored progress.
        ProgressBarProgress = _updateController.GetProgressBarProgress() * 0.01;
        SearchString = "";
        CustomerLogo = GetCustomerLogo();
        FilterSymbol = _appConstants.Get_FILTER_SYMBOL();
        // Each Filter enum name is mapped through EnumValue to its display text, keeping the
        // enum's order.
        FilterName = Enum.GetNames(typeof(Filter)).Select(_stringExtensions.EnumValue).ToList();
        // The top menu starts hidden and is shown for any navigation index other than 0.
        if (_navigationInfo.GetIndex() != 0)
        {
            TopMenuVisibility = true;
        }
        // The badge starts with the count of unsent items; later values come from the
        // SetBadgeCounter message.
        BadgeCounter = _logicController.CountNonSendInformations();
        CalculateIOSSaveSpace();
    }
    #endregion
    private async Task SearchFilterAsync()
    {
        // With no search text nothing happens, so picking a filter on an empty search bar does not
        // navigate.
        if (HasSearchString())
        {
            await RunSearchAsync(NavElement);
        }
    }

    private bool HasSearchString()
    {
        // Whitespace-only text counts as present and still triggers a search.
        return SearchString != null && !SearchString.Equals("");
    }

    /// <summary>
    /// Sets CustomerLogo itself and also returns it, so callers that assign the result store the
    /// same image twice.
    /// </summary>
    private ImageSource? GetCustomerLogo()
    {
        try
        {
            // Only the first logo row is used; an empty list or empty content falls back to the
            // app's default logo.
            List<LogoData> logodata = _databaseConnection.GetLocalTable().GetLogoData();
            if (logodata.Count > 0 && !string.IsNullOrEmpty(logodata[0].Content))
            {
                byte[] logo = Convert.FromBase64String(logodata[0].Content);
                // The bytes are decoded here, so invalid base64 throws now and enters the catch
                // block; each image read gets a new MemoryStream over those bytes.
                CustomerLogo = ImageSource.FromStream(() => new MemoryStream(logo));
            }
            else
            {
                CustomerLogo = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(_appConstants.Get_DEFAULT_LOGO())));
            }
            return CustomerLogo;
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(GetCustomerLogo));
            // After logging, the logo data is repaired and read again, and the same first-row rule
            // chooses between it and the default logo.
            _updateController.RepairLogoData();
            List<LogoData> logodata = _databaseConnection.GetLocalTable().GetLogoData();
            if (logodata.Count > 0 && !string.IsNullOrEmpty(logodata[0].Content))
            {
                CustomerLogo = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(logodata[0].Content)));
                // The toast task is handed to TaskMonitor instead of being awaited, so the method
                // returns without waiting for the toast.
                _ = TaskMonitor.Create(_toastService.ShowNoDispose(_appConstants.Get_COMPANY_LOGO_LOADED()), null, null, null, true, null, false);
            }
            else
            {
                CustomerLogo = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(_appConstants.Get_DEFAULT_LOGO())));
            }
            return CustomerLogo;
        }
    }

    private void CalculateIOSSaveSpace()
    {
        // Stores the helper's computed value in IOSSaveSpace for the header bindings.
        IOSSaveSpace = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(false);
    }

    #endregion
}
