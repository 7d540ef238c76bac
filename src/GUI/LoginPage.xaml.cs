/*
 * Login page that takes its view model through the constructor, binds it, builds the XAML-defined
 * layout and hides the navigation bar.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Diagnostics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using Color = Microsoft.Maui.Graphics.Color;


namespace Stoercode.GUI;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LoginPage : ContentPage
{
    public LoginPage(LoginPageViewModel viewModel)
    {
        // Set before InitializeComponent, so the elements the XAML creates inherit this view model
        // as their binding context when they are built.
        BindingContext = viewModel;
        InitializeComponent();
        // Only takes effect when the page is shown inside a NavigationPage.
        NavigationPage.SetHasNavigationBar(this, false);
    }
}
