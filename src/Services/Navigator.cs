using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.GUI;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.Services;

/// <summary>
///     Navigator for navigating between pages.
/// </summary>
public class Navigator : INavigator
{
    private readonly Dictionary<INavigator.NavigatableViewModel, Tuple<Type, Type>>
        _viewModelToPageDictionary = new();

    private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();
    private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();
    private NavigationPage? _navigationPage;

    /// <summary>
    ///     Initializes the navigator with a given navigation page.
    /// </summary>
    /// <param name="navigationPage">The navigation page to be used for navigation.</param>
    public void Initialize(NavigationPage? navigationPage)
    {
        try
        {
            _navigationPage = navigationPage;
            Register(INavigator.NavigatableViewModel.Errorcode,
                new Tuple<Type, Type>(typeof(ErrorcodePageViewModel), typeof(ErrorcodePage)));

            Register(INavigator.NavigatableViewModel.DataItemDetail,
                new Tuple<Type, Type>(typeof(DataItemDetailPageViewModel), typeof(DataItemDetailPage)));

            Register(INavigator.NavigatableViewModel.Imprint,
                new Tuple<Type, Type>(typeof(ImprintPageViewModel), typeof(ImprintPage)));

            Register(INavigator.NavigatableViewModel.AdditionalDocument,
                new Tuple<Type, Type>(typeof(AdditionalDocumentPageViewModel), typeof(AdditionalDocumentPage)));

            Register(INavigator.NavigatableViewModel.NavigationElement,
                new Tuple<Type, Type>(typeof(NavigationElementPageViewModel), typeof(NavigationElementPage)));

            Register(INavigator.NavigatableViewModel.SearchResult,
                new Tuple<Type, Type>(typeof(SearchResultPageViewModel), typeof(SearchResultPage)));

            Register(INavigator.NavigatableViewModel.Startup,
                new Tuple<Type, Type>(typeof(StartupPageViewModel), typeof(StartupPage)));

            Register(INavigator.NavigatableViewModel.Update,
                new Tuple<Type, Type>(typeof(UpdatePageViewModel), typeof(UpdatePage)));

            Register(INavigator.NavigatableViewModel.Menu,
                new Tuple<Type, Type>(typeof(MenuPageViewModel), typeof(MenuPage)));

            Register(INavigator.NavigatableViewModel.Favoriten,
                new Tuple<Type, Type>(typeof(FavoritenPageViewModel), typeof(FavoritenPage)));

            Register(INavigator.NavigatableViewModel.Codes,
                new Tuple<Type, Type>(typeof(CodesPageViewModel), typeof(CodesPage)));

            Register(INavigator.NavigatableViewModel.Wartungsplan,
                new Tuple<Type, Type>(typeof(WartungsplanPageViewModel), typeof(WartungsplanPage)));

            Register(INavigator.NavigatableViewModel.WartungsplanObject,
                new Tuple<Type, Type>(typeof(WartungsplanObjectPageViewModel), typeof(WartungsplanObjectPage)));

            Register(INavigator.NavigatableViewModel.Login,
                new Tuple<Type, Type>(typeof(LoginPageViewModel), typeof(LoginPage)));

            Register(INavigator.NavigatableViewModel.ResetPassword,
                new Tuple<Type, Type>(typeof(ResetPasswordPageViewModel), typeof(ResetPasswordPage)));

            Register(INavigator.NavigatableViewModel.Debug,
                new Tuple<Type, Type>(typeof(DebugPageViewModel), typeof(DebugPage)));
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(Navigator) + "." + nameof(Initialize));
        }
    }

    /// <summary>
    ///     Navigates to the page associated with the given view model with parameters.
    /// </summary>
    /// <param name="viewModel">The view model to navigate to.</param>
    /// <param name="parameters">The parameters to be passed to the page constructor.</param>
    /// <param name="replaceRoot">Flag that indicates if nav should be the new root</param>
    public async Task NavigateToAsync(INavigator.NavigatableViewModel viewModel, object?[] parameters,
        bool replaceRoot)
    {
        try
        {
            _navigationInfo.AddBreadCrump(viewModel);
            var currentIndex = _navigationInfo.GetIndex();
            currentIndex++;
            _navigationInfo.SetIndex(currentIndex);

            // Resolve the view model and page types
            if (!_viewModelToPageDictionary.TryGetValue(viewModel, out var types))
                throw new InvalidOperationException($"No suitable constructor found for page of type {viewModel}");

            // Instantiate the view model with parameters
            var viewModelInstance = Activator.CreateInstance(types.Item1, parameters);

            if (viewModelInstance == null || types.Item2 == null) return;
            
            // Instantiate the page with the view model
            var pageInstance = (Page)Activator.CreateInstance(types.Item2, viewModelInstance);

            switch (replaceRoot)
            {
                // Navigate to the new page
                case false:
                    MessagingCenter.Send(this, "ShowProgressBar");
                    await _navigationPage.Navigation.PushAsync(pageInstance, false);
                    break;
                case true:
                {
                    MessagingCenter.Send(this, "ShowProgressBar");
                    var rootPage = _navigationPage.Navigation.NavigationStack[0];
                    _navigationPage.Navigation.InsertPageBefore(pageInstance, rootPage);
                    await _navigationPage?.Navigation?.PopToRootAsync(false);
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(Navigator) + "." + nameof(NavigateToAsync));

            await _toastService.ShowNoDispose(_appConstants.Get_SOMETHING_WENT_WRONG());

            if (CanGoBack())
                await GoBackAsync();
            else if (viewModel != INavigator.NavigatableViewModel.NavigationElement)
                await NavigateToAsync(INavigator.NavigatableViewModel.NavigationElement,
                    new NavigationElement { Id = 0 }, true);
        }
    }

    /// <summary>
    ///     Navigetes to the page the user came from
    /// </summary>
    public async Task GoBackAsync()
    {
        try
        {
            _navigationInfo?.RemoveBreadCrump();

            if (_navigationPage != null) await _navigationPage?.PopAsync(false)!;

            if (_navigationInfo?.GetIndex() > 0) _navigationInfo?.SetIndex(_navigationInfo.GetIndex() - 1);

            MessagingCenter.Send(this, "SetColumnCount");
            MessagingCenter.Send(this, "ShowProgressBar");
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(Navigator) + "." + nameof(GoBackAsync));
            await GoToRootAsync();
        }
    }

    /// <summary>
    ///     Navigetes to the page the user came from with a option to remove this page from the History
    /// </summary>
    /// <param name="removeBreadCrump">Removes the current page from the breadcrumb</param>
    public async Task GoBackAsync(bool removeBreadCrump)
    {
        try
        {
            //remove result page from history, so you cannot go back to it mistakenly
            if (removeBreadCrump) _navigationInfo?.RemoveBreadCrump();

            if (_navigationPage != null) await _navigationPage?.PopAsync(false)!;

            if (_navigationInfo?.GetIndex() > 0) _navigationInfo?.SetIndex(_navigationInfo.GetIndex() - 1);

            MessagingCenter.Send(this, "SetColumnCount");
            MessagingCenter.Send(this, "ShowProgressBar");
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(Navigator) + "." + nameof(GoBackAsync));
            await GoToRootAsync();
        }
    }

    /// <summary>
    ///     Checks if navigation to previous page is possible
    /// </summary>
    public bool CanGoBack()
    {
        try
        {
            return _navigationPage?.Navigation?.NavigationStack?.Count > 1;
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(Navigator) + "." + nameof(CanGoBack));
            return false;
        }
    }

    /// <summary>
    ///     Navigates to the root page
    /// </summary>
    public async Task GoToRootAsync()
    {
        try
        {
            await _navigationPage?.Navigation?.PopToRootAsync(false)!;
            _navigationInfo?.ResetBreadCrump();

            MessagingCenter.Send(this, "SetColumnCount");
            MessagingCenter.Send(this, "ShowProgressBar");
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(Navigator) + "." + nameof(GoToRootAsync));
            await NavigateToAsync(INavigator.NavigatableViewModel.NavigationElement,
                new NavigationElement { Id = 0 }, true);
        }
    }

    /// <summary>
    ///     Overloaded method for NavigateToAsync
    /// </summary>
    /// <param name="viewModel"></param>
    /// <param name="replaceRoot"></param>
    public async Task NavigateToAsync(INavigator.NavigatableViewModel viewModel, bool replaceRoot = false)
    {
        await NavigateToAsync(viewModel, (object?[])null!, replaceRoot);
    }

    /// <summary>
    ///     Overloaded method for NavigateToAsync
    /// </summary>
    /// <param name="viewModel"></param>
    /// <param name="parameter1"></param>
    /// <param name="replaceRoot"></param>
    public async Task NavigateToAsync(INavigator.NavigatableViewModel viewModel, object parameter1,
        bool replaceRoot = false)
    {
        await NavigateToAsync(viewModel, [parameter1], replaceRoot);
    }

    /// <summary>
    ///     Overloaded method for NavigateToAsync
    /// </summary>
    /// <param name="viewModel"></param>
    /// <param name="parameter1"></param>
    /// <param name="parameter2"></param>
    /// <param name="replaceRoot"></param>
    public async Task NavigateToAsync(INavigator.NavigatableViewModel viewModel, object parameter1, object parameter2,
        bool replaceRoot = false)
    {
        await NavigateToAsync(viewModel, [parameter1, parameter2], replaceRoot);
    }

    /// <summary>
    ///     Overloaded method for NavigateToAsync
    /// </summary>
    /// <param name="viewModel"></param>
    /// <param name="parameter1"></param>
    /// <param name="parameter2"></param>
    /// <param name="parameter3"></param>
    /// <param name="replaceRoot"></param>
    public async Task NavigateToAsync(INavigator.NavigatableViewModel viewModel, object parameter1, object parameter2,
        object parameter3, bool replaceRoot = false)
    {
        await NavigateToAsync(viewModel, [parameter1, parameter2, parameter3], replaceRoot);
    }

    /// <summary>
    ///     Overloaded method for NavigateToAsync
    /// </summary>
    /// <param name="viewModel"></param>
    /// <param name="parameter1"></param>
    /// <param name="parameter2"></param>
    /// <param name="parameter3"></param>
    /// <param name="parameter4"></param>
    /// <param name="replaceRoot"></param>
    public async Task NavigateToAsync(INavigator.NavigatableViewModel viewModel, object parameter1, object parameter2,
        object parameter3, object parameter4, bool replaceRoot = false)
    {
        await NavigateToAsync(viewModel, [parameter1, parameter2, parameter3, parameter4], replaceRoot);
    }

    /// <summary>
    ///     Overloaded method for NavigateToAsync
    /// </summary>
    /// <param name="viewModel"></param>
    /// <param name="parameter1"></param>
    /// <param name="parameter2"></param>
    /// <param name="parameter3"></param>
    /// <param name="parameter4"></param>
    /// <param name="paramter5"></param>
    /// <param name="replaceRoot"></param>
    public async Task NavigateToAsync(INavigator.NavigatableViewModel viewModel, object parameter1, object parameter2,
        object parameter3, object parameter4, object paramter5, bool replaceRoot = false)
    {
        await NavigateToAsync(viewModel, [parameter1, parameter2, parameter3, parameter4, paramter5], replaceRoot);
    }

    private void Register(INavigator.NavigatableViewModel viewModel, Tuple<Type, Type> viewModeltoPage)
    {
        _viewModelToPageDictionary.TryAdd(viewModel, viewModeltoPage);
    }
}
