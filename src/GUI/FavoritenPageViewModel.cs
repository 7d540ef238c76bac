using Stoercode.Datatypes;

namespace Stoercode.GUI;

public partial class FavoritenPageViewModel : BaseViewModel
{
    public FavoritenPageViewModel()
    {
    }
}
