/*
 * Hosts the startup screen. The page takes its view model from the caller, binds to it and hides
 * the navigation bar so the startup screen fills the display.
 */
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using Stoercode.Services;
using Mopups.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace Stoercode.GUI;
public partial class StartupPage : ContentPage
{
    public StartupPage(StartupPageViewModel viewModel)
    {
        // The binding context is set before the XAML loads, so the bindings resolve against the
        // view model as soon as they are created.
        BindingContext = viewModel;
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
}
