/*
 * Shows a full-screen page, without a navigation bar, whose circular progress control binds to the
 * injected view model.
 */
using Stoercode.Logic.HelperClasses.Controlls;

namespace Stoercode.Logic.HelperClasses.Controlls;

public partial class CircularProgressBarPage : ContentPage
{
    public CircularProgressBarPage(CircularProgressBarViewModel viewModel)
    {
        InitializeComponent();
        // This runs after InitializeComponent so the injected view model replaces the one the
        // markup creates.
        BindingContext = viewModel;
        NavigationPage.SetHasNavigationBar(this, false);
    }
}
