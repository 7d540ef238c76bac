/*
 * Collects seventeen app services passed in at construction and hands each one back through its
 * own getter. Code that holds only this object can still reach dialogs, the database, the camera,
 * biometrics, updates, the current maintenance plan and the rest. Nothing is created, copied or
 * checked here. Every getter returns the exact instance the constructor stored, so all callers
 * going through one object share the same service state. Because the fields are readonly, every
 * service must be ready when the constructor runs.
 */
using Stoercode.API;

namespace Stoercode.Logic.HelperClasses
{
    /// <summary>
    /// Implements IStoercodeApi purely by delegation, so its behaviour is that of whatever
    /// instances were passed in.
    /// </summary>
    public class StoercodeApi : IStoercodeApi
    {

        /// <summary>
        /// Each field is assigned once in the constructor and never replaced, so a getter returns
        /// the same reference at any time; a null passed in stays null and is returned as null.
        /// </summary>
        private readonly IReport _report;
        private readonly IConverter _converter;
        private readonly IDialogHelper _dialogHelper;
        private readonly IAppConstants _appConstants;
        private readonly IRumbleService _rumbleService;
        private readonly ICameraPicture _cameraPicture;
        private readonly IRecorderPlayer _recorderPlayer;
        private readonly ISecurityService _securityService;
        private readonly IWartungsplanInfo _wartungsplanInfo;
        private readonly IUpdateController _updateController;
        private readonly IOrientationDevice _orientationDevice;
        private readonly IOfflineModeHelper _offlineModeHelper;
        private readonly IDatabaseConnection _databaseConnection;
        private readonly IMainTemplateViewModel _mainTemplateViewModel;
        private readonly IAlphanumComparatorFast _alphanumComparatorFast;
        private readonly IBiometricPieAuthenticate _biometricPieAuthenticate;
        private readonly IBiometricAuthenticateService _biometricAuthenticateService;

        /// <summary>
        /// Parameters are matched to fields by name, not position, so the parameter order (update
        /// controller before maintenance plan info, unlike the field list) has no effect. Adding a
        /// service means adding a field, a parameter, an assignment and a getter.
        /// </summary>
        public StoercodeApi(
            IReport report,
            IConverter converter,
            IDialogHelper dialogHelper,
            IAppConstants appConstants,
            IRumbleService rumbleService,
            ICameraPicture cameraPicture,
            IRecorderPlayer recorderPlayer,
            ISecurityService securityService,
            IUpdateController updateController,
            IWartungsplanInfo wartungsplanInfo,
            IOrientationDevice orientationDevice,
            IOfflineModeHelper offlineModeHelper,
            IDatabaseConnection databaseConnection,
            IMainTemplateViewModel mainTemplateViewModel,
            IAlphanumComparatorFast alphanumComparatorFast,
            IBiometricPieAuthenticate biometricPieAuthenticate,
            IBiometricAuthenticateService biometricAuthenticateService)
        {
            _report = report;
            _converter = converter;
            _dialogHelper = dialogHelper;
            _appConstants = appConstants;
            _rumbleService = rumbleService;
            _cameraPicture = cameraPicture;
            _recorderPlayer = recorderPlayer;
            _securityService = securityService;
            _updateController = updateController;
            _wartungsplanInfo = wartungsplanInfo;
            _orientationDevice = orientationDevice;
            _offlineModeHelper = offlineModeHelper;
            _databaseConnection = databaseConnection;
            _mainTemplateViewModel = mainTemplateViewModel;
            _alphanumComparatorFast = alphanumComparatorFast;
            _biometricPieAuthenticate = biometricPieAuthenticate;
            _biometricAuthenticateService = biometricAuthenticateService;
        }

        /// <summary>
        /// Like every getter below, it does no lookup and no null check and returns the stored
        /// reference directly.
        /// </summary>
        public IAlphanumComparatorFast GetAlphanumComparatorFast()
        {
            return _alphanumComparatorFast;
        }

        public IAppConstants GetAppConstants()
        {
            return _appConstants;
        }

        public IBiometricAuthenticateService GetBiometricAuthenticateService()
        {
            return _biometricAuthenticateService;
        }

        public IBiometricPieAuthenticate GetBiometricPieAuthenticate()
        {
            return _biometricPieAuthenticate;
        }

        public ICameraPicture GetCameraPicture()
        {
            return _cameraPicture;
        }

        public IConverter GetConverter()
        {
            return _converter;
        }

        /// <summary>
        /// Every caller of this instance receives the same connection object, so state it holds is
        /// visible to all of them.
        /// </summary>
        public IDatabaseConnection GetDatabaseConnection()
        {
            return _databaseConnection;
        }

        public IDialogHelper GetDialogHelper()
        {
            return _dialogHelper;
        }

        public IMainTemplateViewModel GetMainTemplateViewModel()
        {
            return _mainTemplateViewModel;
        }

        public IOfflineModeHelper GetOfflineModeHelper()
        {
            return _offlineModeHelper;
        }

        public IOrientationDevice GetOrientationDevice()
        {
            return _orientationDevice;
        }

        public IRecorderPlayer GetRecorderPlayer()
        {
            return _recorderPlayer;
        }

        public IReport GetReport()
        {
            return _report;
        }

        public IRumbleService GetRumbleService()
        {
            return _rumbleService;
        }

        public ISecurityService GetSecurityService()
        {
            return _securityService;
        }

        public IUpdateController GetUpdateController()
        {
            return _updateController;
        }

        /// <summary>
        /// A plan or task ID set through the returned holder by one caller is the value every other
        /// caller of this getter then reads.
        /// </summary>
        public IWartungsplanInfo GetWartungsplanInfo()
        {
            return _wartungsplanInfo;
        }
    }
}
