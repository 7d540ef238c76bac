namespace Stoercode.GUI;

/// <summary>
/// Page which shows the imprint.
/// </summary>
public partial class ImprintPage : ContentPage
{
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="ImprintPage"/> class.
	/// </summary>
	public ImprintPage() : this(new ImprintPageViewModel())
	{
	}

	public ImprintPage(ImprintPageViewModel viewModel)
	{
		BindingContext = viewModel;

		InitializeComponent();

		NavigationPage.SetHasNavigationBar(this, false);
	}

	#endregion
}
