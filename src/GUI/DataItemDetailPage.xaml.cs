/*
 * Shows the detail page bound to an injected view model, with no navigation bar.
 */
using Stoercode.GUI;

namespace Stoercode.GUI;

public partial class DataItemDetailPage : ContentPage
{
    public DataItemDetailPage(DataItemDetailPageViewModel viewModel)
    {
        // Set before InitializeComponent, so the XAML bindings have their source as soon as they
        // load.
        BindingContext = viewModel;
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
}
