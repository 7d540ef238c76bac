using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Stoercode.GUI {
#line hidden

    public partial class WartungsplanPage : global::Microsoft.Maui.Controls.ContentPage {
        
        private static object csf(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 142 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Stoercode.Datatypes.DropDownEntry>, bool> csg(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? new global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Stoercode.Datatypes.DropDownEntry>, bool>(
#nullable restore
#line 74 "GUI/WartungsplanPage.xaml"
                                                              b.DropDownData
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static void csh(global::Stoercode.ViewModels.WartungsplanPageViewModel b, global::System.Collections.ObjectModel.ObservableCollection<global::Stoercode.Datatypes.DropDownEntry> d) { if (b!=null) b.DropDownData = d; }
        
        private static object csi(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 72 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<int, bool> csj(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? new global::System.ValueTuple<int, bool>(
#nullable restore
#line 79 "GUI/WartungsplanPage.xaml"
                         b.SelectedDropdownIndex
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static void csk(global::Stoercode.ViewModels.WartungsplanPageViewModel b, int d) { if (b!=null) b.SelectedDropdownIndex = d; }
        
        private static object csl(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 70 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<object, bool> csm(global::Microsoft.Maui.Controls.ContentPage b) => (b!=null) ? new global::System.ValueTuple<object, bool>(
#nullable restore
#line 126 "GUI/WartungsplanPage.xaml"
                                  b.BindingContext
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static void csn(global::Microsoft.Maui.Controls.ContentPage b, object d) { if (b!=null) b.BindingContext = d; }
        
        private static object cso(global::Microsoft.Maui.Controls.ContentPage b) => 
        
#nullable restore
#line 126 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool> csp(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool>(
#nullable restore
#line 80 "GUI/WartungsplanPage.xaml"
                                           b.ComboBox_ValueChangedCommand
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static object csq(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 80 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> csr(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 81 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 81 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlSelect, true) : default)) : default;
        
        private static void css(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlSelect = d; }
        
        private static object cst(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 81 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object csu(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 81 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<object>, bool> csv(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<object>, bool>(
#nullable restore
#line 83 "GUI/WartungsplanPage.xaml"
                                                     b.FokusToPickerCommand
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static object csw(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 83 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> csx(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 84 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 84 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void csy(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object csz(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 84 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cta(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 84 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> ctb(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 86 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 86 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void ctc(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object ctd(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 86 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cte(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 86 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<object, bool> ctf(global::Microsoft.Maui.Controls.ContentPage b) => (b!=null) ? new global::System.ValueTuple<object, bool>(
#nullable restore
#line 176 "GUI/WartungsplanPage.xaml"
                                    b.BindingContext
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static void ctg(global::Microsoft.Maui.Controls.ContentPage b, object d) { if (b!=null) b.BindingContext = d; }
        
        private static object cth(global::Microsoft.Maui.Controls.ContentPage b) => 
        
#nullable restore
#line 176 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<global::Microsoft.Maui.Controls.TextChangedEventArgs>, bool> cti(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<global::Microsoft.Maui.Controls.TextChangedEventArgs>, bool>(
#nullable restore
#line 90 "GUI/WartungsplanPage.xaml"
                                                                       b.Objectfieldentry_TextChangedCommand
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static object ctj(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 90 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> ctk(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 91 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 91 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlSelect, true) : default)) : default;
        
        private static void ctl(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlSelect = d; }
        
        private static object ctm(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 91 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object ctn(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 91 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> cto(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 93 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 93 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void ctp(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object ctq(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 93 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object ctr(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 93 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<bool, bool> cts(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<bool, bool>)((
#nullable restore
#line 95 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<bool, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 95 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ValueCheckBox0, true) : default)) : default;
        
        private static void ctt(global::Stoercode.ViewModels.WartungsplanPageViewModel b, bool d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ValueCheckBox0 = d; }
        
        private static object ctu(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 95 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object ctv(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 95 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> ctw(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 96 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 96 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void ctx(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object cty(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 96 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object ctz(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 96 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<object, bool> cua(global::Microsoft.Maui.Controls.ContentPage b) => (b!=null) ? new global::System.ValueTuple<object, bool>(
#nullable restore
#line 181 "GUI/WartungsplanPage.xaml"
                                    b.BindingContext
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static void cub(global::Microsoft.Maui.Controls.ContentPage b, object d) { if (b!=null) b.BindingContext = d; }
        
        private static object cuc(global::Microsoft.Maui.Controls.ContentPage b) => 
        
#nullable restore
#line 181 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<global::Microsoft.Maui.Controls.CheckedChangedEventArgs>, bool> cud(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<global::Microsoft.Maui.Controls.CheckedChangedEventArgs>, bool>(
#nullable restore
#line 98 "GUI/WartungsplanPage.xaml"
                                                                    b.CheckBox0_CheckedChangedCommand
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static object cue(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 98 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> cuf(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 99 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 99 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void cug(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object cuh(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 99 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cui(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 99 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> cuj(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 101 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 101 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void cuk(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object cul(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 101 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cum(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 101 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<bool, bool> cun(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<bool, bool>)((
#nullable restore
#line 103 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<bool, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 103 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ValueMultiCheckBox0, true) : default)) : default;
        
        private static void cuo(global::Stoercode.ViewModels.WartungsplanPageViewModel b, bool d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ValueMultiCheckBox0 = d; }
        
        private static object cup(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 103 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cuq(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 103 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> cur(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 104 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 104 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void cus(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object cut(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 104 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cuu(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 104 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<object, bool> cuv(global::Microsoft.Maui.Controls.ContentPage b) => (b!=null) ? new global::System.ValueTuple<object, bool>(
#nullable restore
#line 186 "GUI/WartungsplanPage.xaml"
                                    b.BindingContext
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static void cuw(global::Microsoft.Maui.Controls.ContentPage b, object d) { if (b!=null) b.BindingContext = d; }
        
        private static object cux(global::Microsoft.Maui.Controls.ContentPage b) => 
        
#nullable restore
#line 186 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<global::Microsoft.Maui.Controls.CheckedChangedEventArgs>, bool> cuy(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<global::Microsoft.Maui.Controls.CheckedChangedEventArgs>, bool>(
#nullable restore
#line 106 "GUI/WartungsplanPage.xaml"
                                                                    b.MultiCheckBox0_CheckedChangedCommand
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static object cuz(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 106 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> cva(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 107 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 107 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void cvb(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object cvc(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 107 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cvd(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 107 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> cve(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 109 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 109 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void cvf(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object cvg(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 109 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cvh(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 109 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<bool, bool> cvi(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<bool, bool>)((
#nullable restore
#line 111 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<bool, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 111 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ValueMultiCheckBox1, true) : default)) : default;
        
        private static void cvj(global::Stoercode.ViewModels.WartungsplanPageViewModel b, bool d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ValueMultiCheckBox1 = d; }
        
        private static object cvk(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 111 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cvl(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 111 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> cvm(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 112 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 112 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
        
        private static void cvn(global::Stoercode.ViewModels.WartungsplanPageViewModel b, string d) { if (b!=null && b.WartungsPlaeneTask!=null) ((global::Stoercode.Datatypes.WartungsplanTask)b.WartungsPlaeneTask).ControlValues = d; }
        
        private static object cvo(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 112 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static object cvp(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 112 "GUI/WartungsplanPage.xaml"
b.WartungsPlaeneTask;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<object, bool> cvq(global::Microsoft.Maui.Controls.ContentPage b) => (b!=null) ? new global::System.ValueTuple<object, bool>(
#nullable restore
#line 191 "GUI/WartungsplanPage.xaml"
                                    b.BindingContext
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static void cvr(global::Microsoft.Maui.Controls.ContentPage b, object d) { if (b!=null) b.BindingContext = d; }
        
        private static object cvs(global::Microsoft.Maui.Controls.ContentPage b) => 
        
#nullable restore
#line 191 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<global::Microsoft.Maui.Controls.CheckedChangedEventArgs>, bool> cvt(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand<global::Microsoft.Maui.Controls.CheckedChangedEventArgs>, bool>(
#nullable restore
#line 114 "GUI/WartungsplanPage.xaml"
                                                                    b.MultiCheckBox1_CheckedChangedCommand
#line default
#line hidden

#nullable disable
        , true) : default;
        
        private static object cvu(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => 
        
#nullable restore
#line 114 "GUI/WartungsplanPage.xaml"
b;

#line default
#line hidden

#nullable disable
        
        private static global::System.ValueTuple<string, bool> cvv(global::Stoercode.ViewModels.WartungsplanPageViewModel b) => (b!=null) ? ((global::System.ValueTuple<string, bool>)((
#nullable restore
#line 115 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )!=null ? new global::System.ValueTuple<string, bool>(((global::Stoercode.Datatypes.WartungsplanTask)(
#nullable restore
#line 115 "GUI/WartungsplanPage.xaml"
                                        b.WartungsPlaeneTask
#line default
#line hidden

#nullable disable
        )).ControlValues, true) : default)) : default;
    }
}
