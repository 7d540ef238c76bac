/*
 * Code-behind that binds the page to its view model, hides the navigation bar and clears the
 * list's selection after each tap.
 */
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Stoercode.Datatypes;
using Page = Microsoft.Maui.Controls.Page;
using NavigationPage = Microsoft.Maui.Controls.NavigationPage;

namespace Stoercode.GUI;

public partial class AdditionalDocumentPage : ContentPage
{
    public AdditionalDocumentPage(AdditionalDocumentPageViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
    
    private void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
    {
        var list = (Microsoft.Maui.Controls.ListView)sender;
        // Because SelectedItem is bound OneWayToSource, this null also reaches the view model's
        // SelectedItem, so tapping the same entry again registers as a new selection.
        list.SelectedItem = null;
    }
}
