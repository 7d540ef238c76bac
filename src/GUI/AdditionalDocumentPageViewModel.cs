using Stoercode.Datatypes;

namespace Stoercode.GUI;

public partial class AdditionalDocumentPageViewModel : BaseViewModel
{
    public AdditionalDocumentPageViewModel(NavigationElement navigationElement)
    {
    }
}
