using Stoercode.Datenmodell;

namespace Stoercode.GUI;

public partial class MenuPage : ContentPage
{
    public MenuPage(MenuPageViewModel viewModel)

    {
        InitializeComponent();

        BindingContext = viewModel;
    }
}
