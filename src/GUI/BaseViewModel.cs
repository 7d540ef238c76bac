using CommunityToolkit.Mvvm.ComponentModel;

namespace Stoercode.GUI
{
    /// <summary>
    /// Base of all view models.
    /// </summary>
    public partial class BaseViewModel : ObservableObject
    {
        [ObservableProperty]
        private bool isBusy;
    }
}
