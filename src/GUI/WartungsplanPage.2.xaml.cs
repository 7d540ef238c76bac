using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Stoercode.Classes;
using Stoercode.Datatypes;
using StoercodeAndroid.GUI;
using StoercodeAndroid.Resources.Values;

namespace Stoercode.GUI
{
    public partial class WartungsplanPage : ContentPage
    {
    }
}
