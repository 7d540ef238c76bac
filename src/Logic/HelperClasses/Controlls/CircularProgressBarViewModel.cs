/*
 * A source generator turns each marked field into a public PascalCase property that raises change
 * notifications, so a bound view redraws whenever any value is set.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Graphics;
using Stoercode.GUI;

namespace Stoercode.Logic.HelperClasses.Controlls
{
    public partial class CircularProgressBarViewModel : BaseViewModel
    {
        [ObservableProperty]
        double progress;

        [ObservableProperty]
        string text = "Lade...";

        [ObservableProperty]
        string title = "Update";

        [ObservableProperty]
        Color progressColorEnd = Colors.Green;

        [ObservableProperty]
        Color progressColorStart = Colors.LightGray;

        /// <summary>
        /// Starts at zero, like the stroke width and text size, until assigned.
        /// </summary>
        [ObservableProperty]
        double circleDiameter;

        [ObservableProperty]
        double strokeWidth;

        [ObservableProperty]
        double textSize;

        [ObservableProperty]
        Color textColor = Colors.Black;

        public CircularProgressBarViewModel()
        {
        }
    }
}
