using Stoercode.Helfer;

namespace Stoercode.GUI;

public partial class WartungsplanPage : ContentPage
{
	public WartungsplanPage()
	{
		InitializeComponent();
	}
}
