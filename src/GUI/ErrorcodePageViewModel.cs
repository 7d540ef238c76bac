using Stoercode.Datatypes;

namespace Stoercode.GUI;

public partial class ErrorcodePageViewModel : BaseViewModel
{
    public ErrorcodePageViewModel(NavigationElement navigationElement)
    {
    }
}
