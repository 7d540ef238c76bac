/*
 * Runs one search against the local table while the page is being constructed and shows the hits
 * in an observable list; choosing a hit navigates onward. The constructor passes the search text,
 * a parent element and a filter code to RunSearch, which removes duplicates, filters, trims and
 * sorts the hits, then hands them to the main thread. An empty result triggers an error rumble and
 * an alert, navigates to the element with Id 0, and sends a message about the search bar.
 * Otherwise the hits fill Items and a message carries their count. Changing SelectedItem calls
 * SelectItemFromList, which chooses a target by the item's runtime type.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic.HelperClasses;
using System.Collections.ObjectModel;

namespace Stoercode.GUI;

public partial class SearchResultPageViewModel : BaseViewModel
{
    [ObservableProperty]
    public object selectedItem;
    /// <summary>
    /// Always false, with no setter and no change notification.
    /// </summary>
    public bool SearchButtonVisibility { get { return false; } }
    [ObservableProperty]
    public ObservableCollection<IListableItem> items = new ObservableCollection<IListableItem>();

    /// <summary>
    /// Field initializers run before the constructor body, so every service is resolved before Init
    /// starts the search.
    /// </summary>
    private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
    private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
    private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
    private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();
    private readonly ILoadingService _loadingService = ServiceHelper.GetService<ILoadingService>();
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
    private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();

    public SearchResultPageViewModel(NavigationElement navigationElement, string searchString, string selectedFilter)
    {
        Init(navigationElement, searchString, selectedFilter);
    }

    private void Init(NavigationElement navigationElement, string searchString, string selectedFilter)
    {
        RunSearch(navigationElement, searchString, selectedFilter);
    }

    private void RunSearch(NavigationElement navigationElement, string searchString, string selectedFilter)
    {
        try
        {
            // A null parent is replaced with a default NavigationElement so that its Id can still
            // be read for the search.
            if (navigationElement == null)
            {
                navigationElement = new NavigationElement();
            }
            // The key is the runtime type plus Id. An Errorcode and a NavigationElement that both
            // have Id 5 are both kept, but two Errorcodes with Id 5 collapse into the first one.
            var searchResult = Search(searchString, navigationElement.Id).DistinctBy(hit => (hit.GetType(), hit.Id)).ToList();
            FilterEntries(searchResult, selectedFilter);
            // Trimming happens after filtering and before sorting, so the comparer sees trimmed
            // labels. A null Label throws here.
            searchResult.ForEach(element => element.Label = element.Label.Trim());
            searchResult.Sort(new ListableItemComparer(true));
            StartUITaskForResult(searchResult);
        }
        catch (Exception ex)
        {
            // Any failure, including one in the search or the trim, is only logged. The page then
            // gets no items and no message.
            DebugLogger.LogException(ex, "RunSearch");
        }
    }

    private List<IListableItem> Search(string title, int PID)
    {
        return _databaseConnection.GetLocalTable().Search(title, PID);
    }

    /// <summary>
    /// Removes items from the caller's list in place. "0" keeps only Errorcode hits and "1" keeps
    /// only NavigationElement hits. Any other value, including null, falls to default and acts like
    /// "0".
    /// </summary>
    private void FilterEntries(List<IListableItem> searchResult, string selectedFilter)
    {
        //Hier wird die Suche nach dem ausgewählten Filter gefiltert
        switch (selectedFilter)
        {
            case "0":
                searchResult.RemoveAll(x => !(x is Errorcode));
                break;
            case "1":
                searchResult.RemoveAll(x => !(x is NavigationElement));
                break;
            default:
                searchResult.RemoveAll(x => !(x is Errorcode));
                break;
        }
    }

    private void StartUITaskForResult(List<IListableItem> searchResult)
    {
        // Queued on the main thread, so it runs after the constructor has returned.
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            if (searchResult.Count() == 0)
            {
                //Hardwarerückmeldung
                _rumbleService.RumbleError();

                //Displayausgabe
                await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_NO_HIT_AFTER_SEARCH(), _appConstants.Get_NO_HIT_AFTER_SEARCH_MESSAGE(), _appConstants.Get_BTN_OK());

                //Navigation
                await _navigator.NavigateToAsync
                    (INavigator.NavigatableViewModel.NavigationElement, new NavigationElement
                    {
                        Id = 0
                    }, true);
                // Sent only after the navigation has been awaited.
                MessagingCenter.Send(this, "SetSearchBarVisibility");
            }
            else
            {
                // Each Add raises its own change notification. The count is sent once all items
                // have been added.
                searchResult.ForEach(element => Items.Add(element));

                _rumbleService.RumbleSuccess();

                MessagingCenter.Send(this, "SetSearchResult", Items.Count());
            }
        });
    }

    /// <summary>
    /// The NavigationElement test comes first, so it wins for a type that is also an IDataItem. Any
    /// other item, or null, does nothing.
    /// </summary>
    private void SelectItemFromList(object item)
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                if (item is NavigationElement)
                {
                    // The await using disposes the loading indicator when the branch ends, whether
                    // it navigates or throws.
                    await using var loading = await _loadingService.Show("Lade...");
                    // a hit adds no "#:" crumb, so that feedback takes its path from the search; Back still takes one away
                    _navigationInfo.AddBreadCrump("SearchResultPage>" + (item as NavigationElement).Label);

                    // An element with children opens the next level of the tree. A leaf element
                    // instead opens the error code view.
                    if (_databaseConnection.GetLocalTable().AreChildrenAvailable(item as NavigationElement))
                    {
                        await _navigator.NavigateToAsync
                        (INavigator.NavigatableViewModel.NavigationElement, item as NavigationElement);

                    }
                    else
                    {
                        //Wenn keine Unterelemente vorhanden sind, muss der EC angezeigt werden.
                        await _navigator.NavigateToAsync
                        (INavigator.NavigatableViewModel.Errorcode, item as NavigationElement);
                    }
                }
                else if (item is IDataItem)
                {
                    await using var loading = await _loadingService.Show("Fehlercode...");
                    await _navigator.NavigateToAsync
                        (INavigator.NavigatableViewModel.DataItemDetail, _securityService.Decrypt((item as IDataItem).Content));
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "SelectItemFromList");
            }
        });
    }

    /// <summary>
    /// Called by the generated setter only when the value changes, so picking the same item again
    /// does not navigate a second time. Clearing the selection to null is ignored.
    /// </summary>
    partial void OnSelectedItemChanged(object value)
    {
        if (value != null)
        {
            SelectItemFromList(SelectedItem);
        }
    }
}
