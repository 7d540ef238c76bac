/*
 * Shows search results bound to a view model and, when a list row is tapped, stores that row's Id
 * as the active element in the shared navigation service.
 */
using Microsoft.Maui.Controls;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.GUI;

public partial class SearchResultPage : ContentPage
{
    private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();

    public SearchResultPage(SearchResultPageViewModel viewModel)
    {
        // Set before InitializeComponent so the bindings it creates resolve against the view model
        // from the start.
        BindingContext = viewModel;

        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
    
    
    
    private void FlowListView_OnItemTapped(object sender, ItemTappedEventArgs e)
    {
        // check if Item is NavigationElement
        var tapped = e.Item as NavigationElement;
        // if Item is Errorcode, then this is a SearchResult
        var tappedError = e.Item as Errorcode;
        
        // An Errorcode item is checked first; any other tapped item is read as a
        // NavigationElement.
        if (tappedError != null)
        {
            _navigationInfo.SetActiveElementID(tappedError.Id);
        }
        else
        {
            _navigationInfo.SetActiveElementID(tapped.Id);
        }
        
        
        
        // clear selection:
        ((ListView)sender).SelectedItem = null;
    }
}
