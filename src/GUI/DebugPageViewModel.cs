/*
 * Backs a live debug-log screen: it holds the logger's log collection, exposes it as one
 * newline-joined text rebuilt on each read, and sends save, open and share commands to
 * DebugLogger.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;
using System.Collections.ObjectModel;
namespace Stoercode.GUI
{
    public partial class DebugPageViewModel : BaseViewModel
    {

        /// <summary>
        /// Replacing the whole collection raises a change notice for JoinedDebugLogs, but adding
        /// entries does not; the constructor's CollectionChanged handler covers that case.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(JoinedDebugLogs))]
        private ObservableCollection<string> debugLogs = new ObservableCollection<string>();

        public bool SearchButtonVisibility => false;
        public bool MenuButtonVisibility => false;
        public bool BadgeVisibility => false;

        public string JoinedDebugLogs => string.Join(Environment.NewLine, DebugLogs);

        /// <summary>
        /// The debugging state held by _debugService, as the page's status line.
        /// </summary>
        public string DebugStatusText => _debugService.IsDebuggingEnabled() ? "Debugging ist aktiviert" : "Debugging ist deaktiviert";

        [RelayCommand]
        private async Task SaveLogsAsync()
        {
            await DebugLogger.SaveLogsAsync();
        }

        [RelayCommand]
        private async Task OpenLogAsync()
        {
            await DebugLogger.OpenLastLogAsync();
        }

        [RelayCommand]
        private async Task ShareLogAsync()
        {
            await DebugLogger.ShareLastLogAsync();
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the services are resolved before
        /// the user and version are logged.
        /// </summary>
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
        private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
        private readonly IDebugService _debugService = ServiceHelper.GetService<IDebugService>();

        public DebugPageViewModel()
        {
            DebugLogs = DebugLogger.Logs;
            DebugLogger.Log("DebugPage geöffnet");
            DebugLogger.Log($"User: {_securityService.GetUsername()}");
            DebugLogger.Log($"App-Version: {_appConstants.Get_APP_VERSION()}");
            // This is subscribed after the opening entries are logged, and those entries need no
            // notice because the joined text is computed when read.
            DebugLogs.CollectionChanged += (_, _) => OnPropertyChanged(nameof(JoinedDebugLogs));

        }
    }
}
