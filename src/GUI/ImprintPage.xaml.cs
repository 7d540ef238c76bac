namespace Stoercode.GUI;

public partial class ImprintPage : ContentPage
{
	public ImprintPage(ImprintPageViewModel viewModel)
	{
		BindingContext = viewModel;

		InitializeComponent();

		NavigationPage.SetHasNavigationBar(this, false);
	}
}
