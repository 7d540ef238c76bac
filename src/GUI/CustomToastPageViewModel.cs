/*
 * Holds the toast's text and the colour behind it.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Stoercode.GUI;

public partial class CustomToastPageViewModel : BaseViewModel
{
    [ObservableProperty]
    private string toastText;

    [ObservableProperty]
    private Color backgroundColor;

    public CustomToastPageViewModel(string toastText)
    {
        ToastText = toastText;
        BackgroundColor = Colors.Transparent;
    }
}
