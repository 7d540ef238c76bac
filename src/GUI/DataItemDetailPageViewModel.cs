using Stoercode.Datatypes;

namespace Stoercode.GUI;

public partial class DataItemDetailPageViewModel : BaseViewModel
{
    public DataItemDetailPageViewModel(string content)
    {
    }
}
