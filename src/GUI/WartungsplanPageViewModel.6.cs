using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Graphics;
using Mopups.Services;
using Mopups.Hosting;
using Stoercode.GUI.Models;
using Stoercode.GUI.Pages;
using System;
using System.Threading.Tasks;
namespace Stoercode.GUI;

public partial class WartungsplanPageViewModel : BaseViewModel
{
    public static LocalDatabaseService Service { get; set; }

    [ObservableProperty]
    string taskVon;
    [ObservableProperty]
    string taskCheckText;
    [ObservableProperty]
    Color taskCheckTextColor;

    [ObservableProperty]
    bool backIsEnabled;
    [ObservableProperty]
    double backOpacity;

    [ObservableProperty]
    bool skipIsEnabled;
    [ObservableProperty]
    double skipOpacity;

    [ObservableProperty]
    bool nextIsEnabled;
    [ObservableProperty]
    bool nextIsVisible;
    [ObservableProperty]
    double nextOpacity;

    [ObservableProperty]
    bool editMode;

    [ObservableProperty]
    int lastIndex;

    [ObservableProperty]
    string einheit;


    [ObservableProperty]
    bool inputValueCheckBox0;


    [ObservableProperty]
    bool inputValueMultiCheckBox0;
    [ObservableProperty]
    bool inputValueMultiCheckBox1;
    [ObservableProperty]
    bool inputValueMultiCheckBox2;
    [ObservableProperty]
    bool inputValueMultiCheckBox3;
    [ObservableProperty]
    bool inputValueMultiCheckBox4;
    [ObservableProperty]
    bool inputValueMultiCheckBox5;
    [ObservableProperty]
    bool inputValueMultiCheckBox6;
    [ObservableProperty]
    bool inputValueMultiCheckBox7;
    [ObservableProperty]
    bool inputValueMultiCheckBox8;
    [ObservableProperty]
    bool inputValueMultiCheckBox9;


    [ObservableProperty]
    bool inputValueRadioBox0;
    [ObservableProperty]
    bool inputValueRadioBox1;
    [ObservableProperty]
    bool inputValueRadioBox2;
    [ObservableProperty]
    bool inputValueRadioBox3;
    [ObservableProperty]
    bool inputValueRadioBox4;
    [ObservableProperty]
    bool inputValueRadioBox5;
    [ObservableProperty]
    bool inputValueRadioBox6;
    [ObservableProperty]
    bool inputValueRadioBox7;
    [ObservableProperty]
    bool inputValueRadioBox8;
    [ObservableProperty]
    bool inputValueRadioBox9;

    [ObservableProperty]
    string inputValueTextFeld;


    protected async Task<bool> BeginMaintenenceAsync(MaintenenceIOItem KTask, MaintenencePlan KWartung, LocalDatabaseService KService)
    {
        TaskVon = KTask.TaskVon;
        TaskCheckText = KTask.TaskCheckText;
        TaskCheckTextColor = Color.FromArgb("#989898");
        Einheit = "";
        BackOpacity = 0;
        BackIsEnabled = false;
        SkipOpacity = 0;
        SkipIsEnabled = false;
        NextOpacity = 0;
        NextIsEnabled = false;
        NextIsVisible = true;
        EditMode = false;

        TaskCheckTextColor = Color.FromArgb("#989898");
        LastIndex = KWartung.Items.Count;

        switch (KTask.TaskTypeIndex)
        {
            case 0: // Legacy Progressbar
                break;
            case 1: // CheckBox
                InputValueCheckBox0 = false;
                break;
            case 2: // MultiCheckBox
                InputValueMultiCheckBox0 = InputValueMultiCheckBox1 = InputValueMultiCheckBox2 = InputValueMultiCheckBox3
                                       = InputValueMultiCheckBox4 = InputValueMultiCheckBox5 = InputValueMultiCheckBox6
                                       = InputValueMultiCheckBox7 = InputValueMultiCheckBox8 = InputValueMultiCheckBox9 = false;
                break;
            case 3: // RadioBox
                InputValueRadioBox0 = InputValueRadioBox1 = InputValueRadioBox2 = InputValueRadioBox3 = InputValueRadioBox4
                                    = InputValueRadioBox5 = InputValueRadioBox6 = InputValueRadioBox7 = InputValueRadioBox8
                                    = InputValueRadioBox9 = false;
                break;
            case 4: // Timer

                break;
            case 5: // Einheit
                Einheit = KTask.TaskEinheit;
                InputValueTextFeld = "";
                break;
            case 6: // TextFeld

                break;

        }
        return true;
    }


    private async Task BeginMaintenence(MaintenenceIOItem KTask, MaintenencePlan KWartung, LocalDatabaseService KService)
    {
        await BeginMaintenenceAsync(KTask, KWartung, KService);
    }

}
