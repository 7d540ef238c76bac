using Stoercode.Datatypes;

namespace Stoercode.GUI;

public partial class NavigationElementPageViewModel : BaseViewModel
{
    public NavigationElementPageViewModel(NavigationElement navigationElement)
    {
    }
}
