using Stoercode.Datatypes;

namespace Stoercode.GUI;

public partial class ImprintPageViewModel : BaseViewModel
{
    public ImprintPageViewModel()
    {
    }
}
