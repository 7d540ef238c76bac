/*
 * Shows the children of one navigation element as tiles and opens the next level when one is
 * tapped. The constructor stores the element and runs Init. Init resets the breadcrumb at the
 * root, subscribes to column and favourite messages, reads the column count and the plan-button
 * visibility, and loads the sorted children. A tap sets SelectedItem, whose change hook starts
 * OpenAsync; that adds the breadcrumb, navigates deeper or to the fault codes, and clears
 * SelectedItem again. IsBusy from BaseViewModel stops overlapping taps and the plan button from
 * navigating twice.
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
///     Tiles of the children of a navigation element: the manufacturers on the home page (Id 0), below them device types
///     and models.
/// </summary>
public partial class NavigationElementPageViewModel : BaseViewModel
{
    #region Services
    /// <summary>
    /// Services are resolved once per instance while the field initialisers run, which is before
    /// the constructor body, so Init can already use them.
    /// </summary>
    private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
    private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();
    private readonly IOrientationDevice _orientationDevice = ServiceHelper.GetService<IOrientationDevice>();
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
    #endregion

    #region Properties
    [ObservableProperty]
    private NavigationElement navigationElement;
    [ObservableProperty]
    private ObservableCollection<NavigationElement> items = [];
    [ObservableProperty]
    private NavigationElement? selectedItem;
    [ObservableProperty]
    private int columnCount;
    [ObservableProperty]
    private bool wartungsplanVisibility;
    #endregion

    #region Methods
    public NavigationElementPageViewModel(NavigationElement navigationElement)
    {
        // Must be assigned before Init, which reads its Id for the breadcrumb reset, the plan
        // visibility and the child query.
        NavigationElement = navigationElement;
        Init();
    }

    private void Init()
    {
        // the home page starts the walk anew
        if (NavigationElement.Id == 0)
        {
            _navigationInfo.ResetBreadCrump();
        }
        InitializeSubscriptions();
        ColumnCount = _orientationDevice.GetColumnCount();
        // Only the visible part of the result is used here; it decides whether the plan button is
        // shown for this element.
        WartungsplanVisibility = _databaseConnection.GetLocalTable().GetWartungsplanIdVisible(NavigationElement.Id).visible;
        LoadItems();
    }

    /// <summary>
    ///     The children, favourites first, each part by SortOrder.
    /// </summary>
    private void LoadItems()
    {
        // A fresh collection is built each time, so the property setter fires and the view
        // rebinds; ThenBy keeps SortOrder ascending within each Favorit group.
        Items = new ObservableCollection<NavigationElement>(_databaseConnection.GetLocalTable().GetNavigationElements(NavigationElement)
            .OrderByDescending(element => element.Favorit).ThenBy(element => element.SortOrder));
    }

    #region MessageHandler
    private void InitializeSubscriptions()
    {
        // Recomputes the columns whenever the Navigator posts SetColumnCount.
        MessagingCenter.Subscribe<Navigator>(this, "SetColumnCount", (Navigator sender) =>
        {
            ColumnCount = _orientationDevice.GetColumnCount();
        });

        // The payload string is ignored; any favourite change simply reloads and re-sorts the
        // children.
        MessagingCenter.Subscribe<FavoriteHelper, string>(this, "FavoritItemsChanged", (FavoriteHelper sender, string data) =>
        {
            LoadItems();
        });
    }
    #endregion

    /// <summary>
    /// Hook generated for SelectedItem. The null check matters because OpenAsync sets SelectedItem
    /// back to null, which calls this hook again. The task is discarded, and OpenAsync catches and
    /// logs its own exceptions.
    /// </summary>
    partial void OnSelectedItemChanged(NavigationElement? value)
    {
        if (value != null)
        {
            _ = OpenAsync(value);
        }
    }

    /// <summary>
    ///     Puts the tapped element into the breadcrumb and opens its children, or at a leaf its fault codes.
    /// </summary>
    private async Task OpenAsync(NavigationElement element)
    {
        // A second tap while a navigation is still running is dropped.
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // The breadcrumb is pushed before navigating, so it is recorded even when the
            // navigation throws.
            _navigationInfo.AddBreadCrump("#:i>" + element.Label);
            // Elements with children open another tile page for them; leaves go to the fault code
            // page.
            if (_databaseConnection.GetLocalTable().AreChildrenAvailable(element))
            {
                await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.NavigationElement, element);
            }
            else
            {
                await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Errorcode, element);
            }
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(OpenAsync));
        }
        finally
        {
            // Clearing the selection lets the same tile be tapped again later.
            SelectedItem = null;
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
            // stores this element's plan id, which a page opened meanwhile may have replaced
            _databaseConnection.GetLocalTable().GetWartungsplanIdVisible(NavigationElement.Id);
            // Opens the plan page without passing an element.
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
}
