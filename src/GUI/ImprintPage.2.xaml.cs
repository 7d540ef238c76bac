namespace Stoercode.GUI;

using Sharpnado.Tabs;

/// <summary>
/// Page which shows the imprint.
/// </summary>
public partial class ImprintPage : ContentPage
{
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="ImprintPage"/> class.
	/// </summary>
	public ImprintPage()
	{
		this.InitializeComponent();
	}

	#endregion
}
