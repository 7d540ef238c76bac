/*
 * Collects a feedback report made of device details, up to five photos and a voice recording, and
 * hands it to the report service. The details arrive through MessagingCenter messages, or they are
 * prefilled from the navigation breadcrumb; prefilling also marks each filled field read-only. A
 * photo slot is filled by SelectImage, then SetPickedPicture, then the gallery or camera helper,
 * then ProcessAndSaveImageAsync, which fixes orientation, limits width to 1920 px and writes a
 * JPEG into app data. The path is stored in the property and in CameraPictureStore. DatenSenden
 * asks for confirmation, reads those files as Base64 and sends everything with the app version.
 * The subscription guard and the media-picker flag are static, so all instances share them.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Stoercode.API;
using Stoercode.GUI;
using Stoercode.Logic.HelperClasses;
using Microsoft.Maui.Storage;


namespace Stoercode.Logic;

public partial class CameraPictureController : BaseViewModel, ICameraPicture
{
    //INIT SERVER CONNECTION TRANSFER REPORTDATA
    private readonly IReport _report = ServiceHelper.GetService<IReport>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
    private readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
    private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();
    private readonly ILoadingService _loadingService = ServiceHelper.GetService<ILoadingService>();
    private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
    private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();
    /// <summary>
    /// The generated VoiceStream property holds the recording as raw bytes. It starts as an empty
    /// array, and DatenSenden converts it to Base64. A null value would make that conversion throw,
    /// and the surrounding catch would log it.
    /// </summary>
    [ObservableProperty] 
    private byte[] voiceStream;
    /// <summary>
    /// Slots 1 to 5 hold full file paths of the processed JPEGs. An empty string means the slot is
    /// free. GetBase64Image sends an empty string for a blank slot.
    /// </summary>
    [ObservableProperty] 
    private string filePath1; 
    [ObservableProperty] 
    private string filePath2; 
    [ObservableProperty] 
    private string filePath3; 
    [ObservableProperty] 
    private string filePath4; 
    [ObservableProperty] 
    private string filePath5;
  
    /// <summary>
    /// These text fields make up the report body. Blank values are replaced by the no-entry default
    /// in GetOrDefault before formatting.
    /// </summary>
    [ObservableProperty] 
    private string hersteller; 
    [ObservableProperty] 
    private string geraeteTypText; 
    [ObservableProperty] 
    private string modelText; 
    [ObservableProperty] 
    private string versionText; 
    [ObservableProperty] 
    private string fehlerCodeText; 
    [ObservableProperty] 
    private string grundText; 
    [ObservableProperty] 
    private string bemerkungText;
    /// <summary>
    /// ReadOnly0 to ReadOnly4 line up with element indexes 0 to 4 in
    /// PreFillFeedbackMessageWithInfos. Each one becomes true only when breadcrumb data prefilled
    /// that field.
    /// </summary>
    [ObservableProperty]
    private bool readOnly0 = false;
    [ObservableProperty] 
    private bool readOnly1 = false;
    [ObservableProperty] 
    private bool readOnly2 = false;
    [ObservableProperty] 
    private bool readOnly3 = false;
    [ObservableProperty] 
    private bool readOnly4 = false;
    

    /// <summary>
    /// Construction registers the message subscriptions, but only for the first instance, and then
    /// resets the voice and image state.
    /// </summary>
    public CameraPictureController()
    {
        Init();
    }

    public void SendFeedback() => DatenSenden();
    public void ResolveImage1() => SelectImage(1);
    public void ResolveImage2() => SelectImage(2);
    public void ResolveImage3() => SelectImage(3);
    public void ResolveImage4() => SelectImage(4);
    public void ResolveImage5() => SelectImage(5);

    /// <summary>
    /// This sets only the bound properties. The paths already recorded in CameraPictureStore are
    /// left as they were.
    /// </summary>
    public void ResetAllImages()
    {
        FilePath1 = "";
        FilePath2 = ""; 
        FilePath3 = ""; 
        FilePath4 = ""; 
        FilePath5 = "";
    }

    /// <summary>
    /// Both flags are static. The subscription guard therefore stays set after the first instance,
    /// and later instances never subscribe themselves. The picker flag is a single value shared by
    /// every instance.
    /// </summary>
    static bool _isInitializeSubscriptions = false;
    static bool _mediaPickerNotInProgress = true;

    //SET In And Out
    void Init()
    {
        if (!_isInitializeSubscriptions)
        {
            InitializeSubscriptions();
            _isInitializeSubscriptions = true;
        }

        InitializeParamerters();
    }
    /// <summary>
    /// Each lambda writes into the generated property, so the view gets a change notification. Only
    /// messages whose sender is of the named type are delivered, so this class's own Send calls do
    /// not reach these handlers.
    /// </summary>
    void InitializeSubscriptions()
    {
        //SETTER
        MessagingCenter.Subscribe<RecorderPlayerController, byte[]>(this, "SetVoiceMail", (sender, data) => { VoiceStream = data; });
        MessagingCenter.Subscribe<CodesPageViewModel, string>(this, "SetHersteller", (sender, data) => { Hersteller = data; });
        MessagingCenter.Subscribe<CodesPageViewModel, string>(this, "SetGeraeteTypText", (sender, data) => { GeraeteTypText = data; });
        MessagingCenter.Subscribe<CodesPageViewModel, string>(this, "SetModelText", (sender, data) => { ModelText = data; });
        MessagingCenter.Subscribe<CodesPageViewModel, string>(this, "SetVersionText", (sender, data) => { VersionText = data; });
        MessagingCenter.Subscribe<CodesPageViewModel, string>(this, "SetFehlerCodeText", (sender, data) => { FehlerCodeText = data; });
        MessagingCenter.Subscribe<CodesPageViewModel, string>(this, "SetGrundText", (sender, data) => { GrundText = data; });
        MessagingCenter.Subscribe<CodesPageViewModel, string>(this, "SetBemerkungText", (sender, data) => { BemerkungText = data; });
    }
    void InitializeParamerters()
    {
        VoiceStream = Array.Empty<byte>();
        FilePath1 = ""; FilePath2 = ""; FilePath3 = ""; FilePath4 = ""; FilePath5 = "";
    }

    /// <summary>
    /// The work is dispatched to the main thread because it opens a dialog. A vibration warning
    /// comes first, and nothing is sent unless the user confirms.
    /// </summary>
    void DatenSenden()
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            _rumbleService.RumbleWarning();
            bool result = await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_FEEDBACK_SEND_TITLE(), _appConstants.Get_FEEDBACK_SEND_MESSAGE(), _appConstants.Get_BTN_SEND(), _appConstants.Get_BTN_CANCEL());

            if (result)
            {
                try
                {
                    // The loading overlay is disposed when the try block ends, whether the
                    // transfer finished or threw.
                    await using var loadingDisposer = await _loadingService.Show("Verarbeite...");
                    
                    var subject = BuildSubject();
                    var content = BuildContent();
                    var voiceStream = Convert.ToBase64String(VoiceStream);
                    var img1 = GetBase64Image(FilePath1);
                    var img2 = GetBase64Image(FilePath2);
                    var img3 = GetBase64Image(FilePath3);
                    var img4 = GetBase64Image(FilePath4);
                    var img5 = GetBase64Image(FilePath5);

                    // The argument order is subject, body, five image strings, voice data and app
                    // version. A blank image slot is passed as an empty string, not as null.
                    _report.TransferReportDataDirect(subject, content, img1, img2, img3, img4, img5, voiceStream, _appConstants.Get_APP_VERSION());
                    // The shared flag is restored to "not in progress" only after a successful
                    // transfer call. When an exception occurs, this line is skipped.
                    SetIsMediaPickerNotInProgress(true);
                }
                catch (Exception e)
                {
                    DebugLogger.LogException(e, "Fehler beim Senden der Daten");
                }
            }
        });
    }

    /// <summary>
    /// The format constant receives one argument, the reason text, or the no-entry default when
    /// GrundText is blank.
    /// </summary>
    string BuildSubject()
    {
        return string.Format(_appConstants.Get_FORMAT_STRING_FEEDBACK_REASON(), GetOrDefault(GrundText));
    }

    /// <summary>
    /// The format constant may refer to positions 0 to 6: manufacturer, device type, model,
    /// version, fault code, remark and current username, in that order. A higher position would
    /// make string.Format throw, which DatenSenden catches.
    /// </summary>
    string BuildContent()
    {
        string content = _appConstants.Get_FORMAT_STRING_FEEDBACK_DATA();

        var values = new object[]
        {
            GetOrDefault(Hersteller),
            GetOrDefault(GeraeteTypText),
            GetOrDefault(ModelText),
            GetOrDefault(VersionText),
            GetOrDefault(FehlerCodeText),
            GetOrDefault(BemerkungText),
            _securityService.GetUsername()
        };

        return string.Format(content, values);
    }

    /// <summary>
    /// Null, empty and whitespace-only input all map to the same placeholder constant. Any other
    /// value is passed through unchanged, including leading or trailing spaces.
    /// </summary>
    string GetOrDefault(string input)
    {
        return string.IsNullOrWhiteSpace(input) ? _appConstants.Get_FEEDBACK_NO_ENTRY_DEFAULT() : input;
    }

    string GetBase64Image(string path)
    {
        // The whitespace check here covers null paths, which can occur after
        // CheckAndResetIfPictureIsSet. GetImageStream by itself only tests for an exact empty
        // string.
        return string.IsNullOrWhiteSpace(path) ? "" : GetImageStream(path);
    }

    string GetImageStream(string filePath)
    {
        try
        {
            // The whole file is read into memory and Base64-encoded. A missing or unreadable file
            // is logged and becomes an empty string, so one bad slot does not stop the report.
            return filePath != "" ? Convert.ToBase64String(File.ReadAllBytes(filePath)) : "";
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "Fehler beim Konvertieren des Bildes");
            return "";
        }
    }

    /// <summary>
    /// The shared flag is set to false before the dialog flow starts. That flow runs later on the
    /// main thread, so exceptions thrown inside it do not reach this catch.
    /// </summary>
    void SelectImage(int index)
    {
        try
        {
            SetIsMediaPickerNotInProgress(false);
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // An occupied slot needs an extra confirmation before it is replaced. A free slot
                // goes straight to source selection.
                if (CheckIfPictureIsSet(index))
                {
                    _rumbleService.RumbleWarning();
                    bool result = await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_CHANGE_PICTURE_TITLE(), _appConstants.Get_CHANGE_PICTURE_MESSAGE(), _appConstants.Get_BTN_CHANGE(), _appConstants.Get_BTN_CANCEL());

                    if (result)
                    {
                        if (CheckIfPictureSelectionIsAllowed())
                        {
                            SetPickedPicture(index);
                        }
                    }
                }
                else
                {
                    if (CheckIfPictureSelectionIsAllowed())                    
                        SetPickedPicture(index);
                }
            });
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "Fehler beim Auswählen des Bildes");
        }
    }

    /// <summary>
    /// Any value other than exactly "" counts as set, so a null path counts as occupied. An index
    /// outside 1 to 5 returns false.
    /// </summary>
    bool CheckIfPictureIsSet(int index)
    {
        switch (index)
        {
            case 1:
                return FilePath1 != "";
            case 2:
                return FilePath2 != "";
            case 3:
                return FilePath3 != "";
            case 4:
                return FilePath4 != "";
            case 5:
                return FilePath5 != "";
        }
        return false;
    }

    /// <summary>
    /// Always true, so both selection paths in SelectImage always continue to SetPickedPicture.
    /// </summary>
    bool CheckIfPictureSelectionIsAllowed()
    {
        return true;
    }

    /// <summary>
    /// This checks only whether the platform reports capture support. No permission is requested
    /// here.
    /// </summary>
    bool CheckIfCameraIsThereAndAllowed()
    {
        return MediaPicker.Default.IsCaptureSupported;
    }

    /// <summary>
    /// Sets the chosen slot to null right before SetPictureAndFilePath writes the new path into it.
    /// An index outside 1 to 5 changes nothing.
    /// </summary>
    void CheckAndResetIfPictureIsSet(int index)
    {
        switch (index)
        {
            case 1:
                FilePath1 = null;
                break;
            case 2:
                FilePath2 = null;
                break;
            case 3:
                FilePath3 = null;
                break;
            case 4:
                FilePath4 = null;
                break;
            case 5:
                FilePath5 = null;
                break;
        }
    }

    void SetPickedPicture(int index)
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                // The sheet returns the text of the tapped button. It is mapped back by comparing
                // it with the same constants, so the labels and the comparisons must stay the
                // same.
                var action = await _displayAlertHelper.GetCustomActionSelection(_appConstants.Get_CHOOSE_SOURCE_FOR_PICTURE_TITLE(), _appConstants.Get_BTN_CANCEL(), _appConstants.Get_SAVED_PICTURE(), _appConstants.Get_CAMERA());

                FileResult file = null;

                // Any text that is neither the saved-picture label nor the camera label maps to
                // NO_MEDIA, and that includes cancel. A null result throws on Equals and is
                // handled by the catch below.
                switch (action.Equals(_appConstants.Get_SAVED_PICTURE()) ? SourceOfMedia.SAVED_PICTURE : action.Equals(_appConstants.Get_CAMERA()) ? SourceOfMedia.CAMERA : SourceOfMedia.NO_MEDIA)
                {
                    case SourceOfMedia.SAVED_PICTURE:
                        file = await PickFotoFromMediaGalerieAsync(file);
                        break;

                    case SourceOfMedia.CAMERA:
                        if (CheckIfCameraIsThereAndAllowed())
                        {
                            file = await TakePictureWithCameraAsync(file);
                        }
                        else
                        {
                            // Without capture support, file stays null, so the method returns
                            // after the toast and leaves the slot untouched.
                            await _toastService.ShowNoDispose(_appConstants.Get_PERMISSION_CAMERA_NOT_FOUND());
                        }
                        break;

                    case SourceOfMedia.NO_MEDIA:
                        await _toastService.ShowNoDispose(_appConstants.Get_SELECTION_ABORTED());
                        return;
                }

                // A null file means the user closed the picker or processing failed before a
                // FileResult was built. The slot then keeps its old value.
                if (file == null) return;

                var newPlace = GetNextFreeImageIndex();

                // The slot is cleared and then refilled with the new path. The index from
                // GetNextFreeImageIndex plays no part in where the picture is placed.
                CheckAndResetIfPictureIsSet(index);
                SetPictureAndFilePath(index, file);
            }
            catch (Exception e)
            {
                DebugLogger.LogException(e, "Fehler beim Auswählen des Bildes");
                await _toastService.ShowNoDispose(_appConstants.Get_SELECTION_ABORTED());
            }
        });
    }

    /// <summary>
    /// The incoming file, which callers pass as null, is returned unchanged when the user cancels
    /// the picker or an exception is thrown. The overlay is shown only while the picked photo is
    /// being processed.
    /// </summary>
    async Task<FileResult> PickFotoFromMediaGalerieAsync(FileResult file)
    {
        try
        {
            FileResult photo = await MediaPicker.Default.PickPhotoAsync();
            if (photo != null)
            {
                await using var loadingDisposer = await _loadingService.Show("Lade...");
                
                string compressedFilePath = await ProcessAndSaveImageAsync(photo);
                file = new FileResult(compressedFilePath)
                {
                    ContentType = "image/jpeg"
                };
            }
            return file;
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "Fehler beim Auswählen des Bildes");
            return file;
        }
    }

    /// <summary>
    /// Copies the picked file into memory, decodes it on a worker thread, applies orientation and
    /// resizing, and writes the result as a JPEG named with a new GUID in the app data directory.
    /// Any failure is logged and the method returns an empty string.
    /// </summary>
    private async Task<string> ProcessAndSaveImageAsync(FileResult tempFile)
    {

        byte[] imageData;
        try
        {
            string compressedPath = Path.Combine(FileSystem.AppDataDirectory, $"{Guid.NewGuid()}.jpg");
            using (var sourceStream = File.OpenRead(tempFile.FullPath))
            {
                using (var memoryStream = new MemoryStream())
                {
                    await sourceStream.CopyToAsync(memoryStream);
                    imageData = memoryStream.ToArray();//IMAGE DATA COMING FROM TEMPFILE, NO MODIFICATION BEYOND

                    byte[] compressedData = await Task.Run(() =>
                    {
                        var skData = new SkiaSharp.SKMemoryStream(imageData);
                        using var codec = SkiaSharp.SKCodec.Create(skData);

                        // The encoded origin comes from the file's orientation metadata. Any
                        // origin other than TopLeft is passed to RotateBitmap so the saved pixels
                        // are upright.
                        var origin = codec.EncodedOrigin;

                        using var originalBitmap = SkiaSharp.SKBitmap.Decode(codec);

                        using var corrected =
                            origin != SkiaSharp.SKEncodedOrigin.TopLeft
                                ? RotateBitmap(originalBitmap, origin)
                                : originalBitmap;

                        // Width is measured after rotation. For example, a 4000×3000 image gives a
                        // ratio of 1920/4000 = 0.48 and a new height of (int)(3000×0.48) = 1440,
                        // so the result is 1920×1440. A tall image of 1500×2000 is not resized,
                        // because only the width is limited.
                        const int maxDim = 1920;

                        // ---------- PIXEL SCALE FIRST ----------
                        if (corrected.Width > maxDim)
                        {
                            float ratio = (float)maxDim / corrected.Width;
                            int newHeight = (int)(corrected.Height * ratio);

                            using var resized = new SkiaSharp.SKBitmap(maxDim, newHeight, false);

                            // Linear filtering without mipmaps is used. The target bitmap already
                            // has the final size, so ScalePixels fills all of it.
                            corrected.ScalePixels(
                                resized,
                                new SkiaSharp.SKSamplingOptions(
                                    SkiaSharp.SKFilterMode.Linear,
                                    SkiaSharp.SKMipmapMode.None)
                            );

                            using var image = SkiaSharp.SKImage.FromPixels(resized.PeekPixels());
                            // The image is encoded as JPEG at quality 100 in both branches. The
                            // saved file is therefore smaller only when the image was scaled down
                            // or the source was compressed more heavily.
                            using var encoded = image.Encode(
                                SkiaSharp.SKEncodedImageFormat.Jpeg,
                                100);

                            return encoded.ToArray();
                        }
                        else
                        {
                            using var image = SkiaSharp.SKImage.FromPixels(corrected.PeekPixels());
                            using var encoded = image.Encode(
                                SkiaSharp.SKEncodedImageFormat.Jpeg,
                                100);

                            return encoded.ToArray();
                        }
                    });

                    await File.WriteAllBytesAsync(compressedPath, compressedData);

                    return compressedPath;
                }
            }
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "Fehler beim Verarbeiten und Speichern des Bildes");
            return string.Empty;
        }
    }

    /// <summary>
    /// Works like the gallery helper, but captures a new photo. The null it was given is returned
    /// when the user cancels or when capture or processing throws.
    /// </summary>
    async Task<FileResult> TakePictureWithCameraAsync(FileResult file)
    {
        try
        {
            FileResult photo = await MediaPicker.Default.CapturePhotoAsync();
            if (photo != null)
            {
                await using var loadingDisposer = await _loadingService.Show("Lade...");

                string compressedFilePath = await ProcessAndSaveImageAsync(photo);
                file = new FileResult(compressedFilePath)
                {
                    ContentType = "image/jpeg"
                };
            }
            return file;
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "Fehler beim Aufnehmen oder Verarbeiten des Bildes");
            return file;
        }
    }

    /// <summary>
    /// Returns the first slot whose path is null or empty, in order 1 to 5. When all five are
    /// filled it falls back to 1; for example, slots 1 and 2 filled give 3.
    /// </summary>
    int GetNextFreeImageIndex()
    {
        if (string.IsNullOrEmpty(FilePath1))
            return 1;
        else if (string.IsNullOrEmpty(FilePath2))
            return 2;
        else if (string.IsNullOrEmpty(FilePath3))
            return 3;
        else if (string.IsNullOrEmpty(FilePath4))
            return 4;
        else if (string.IsNullOrEmpty(FilePath5))
            return 5;

        return 1;
    }

    /// <summary>
    /// The path is written to the shared CameraPictureStore first and then to the bound property,
    /// so both hold the same value. An index outside 1 to 5 changes neither.
    /// </summary>
    void SetPictureAndFilePath(int index, FileResult file)
    {
        switch (index)
        {
            case 1:
                CameraPictureStore.Instance.SetFilePath1(file.FullPath);
                FilePath1 = file.FullPath;
                break;
            case 2:
                CameraPictureStore.Instance.SetFilePath2(file.FullPath);
                FilePath2 = file.FullPath;
                break;
            case 3:
                CameraPictureStore.Instance.SetFilePath3(file.FullPath);
                FilePath3 = file.FullPath;
                break;
            case 4:
                CameraPictureStore.Instance.SetFilePath4(file.FullPath);
                FilePath4 = file.FullPath;
                break;
            case 5:
                CameraPictureStore.Instance.SetFilePath5(file.FullPath);
                FilePath5 = file.FullPath;
                break;
        }
    }

    /// <summary>
    /// The five slots hold manufacturer, device type, model, version and fault code. They start
    /// empty, so fields missing from the breadcrumb are cleared and left editable.
    /// </summary>
    void ClearContentAndSetInfosToSend(IEnumerable<string> breadCrumpList)
    {
        string[] element = new string[] { "", "", "", "", "" };//0 = Hersteller, 1 = Gerätetyp, 2 = Model, 3 = Version, 4 = ErrorCode

        try
        {
            CleanBreadcrumpListStringPath(breadCrumpList, element);
            PreFillFeedbackMessageWithInfos(element);
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "Fehler beim Vorbefüllen der Feedback-Nachricht");
        }
    }

    /// <summary>
    /// Reads the static flag, so the answer is the same for every instance. It is false from the
    /// moment SelectImage starts until a send completes.
    /// </summary>
    public bool GetIsMediaPickerNotInProgress()
    {
        return _mediaPickerNotInProgress;
    }

    /// <summary>
    /// The argument is stored as is, so true means "not in progress" even though the parameter is
    /// named isInProgress.
    /// </summary>
    public void SetIsMediaPickerNotInProgress(bool isInProgress)
    {
        _mediaPickerNotInProgress = isInProgress;
    }

    public void ClearContentAndSetInfosToSend()
    {
        ClearContentAndSetInfosToSend(CreateBreadcrumpList());
    }

    /// <summary>
    /// The navigation breadcrumb is preferred. The search breadcrumb is used only when the
    /// navigation one yields no entries.
    /// </summary>
    IEnumerable<string> CreateBreadcrumpList()
    {
        IEnumerable<string> breadCrumpList = _navigationInfo.GetBreadCrump();

        if (IsNeedsBreadcrump(breadCrumpList))
        {
            breadCrumpList = _navigationInfo.GetBreadCrumpFromSearch();
        }

        return breadCrumpList;
    }

    /// <summary>
    /// Returns true only when the sequence yields no items. It enumerates the whole sequence, and a
    /// null sequence would throw.
    /// </summary>
    bool IsNeedsBreadcrump(IEnumerable<string> breadCrumpList)
    {
        bool needsBreadcrump = true;
        foreach (string s in breadCrumpList)
        {
            needsBreadcrump = false;
        }

        return needsBreadcrump;
    }

    void CleanBreadcrumpListStringPath(IEnumerable<string> breadCrumpList, string[] element)
    {
        int j = 0;
        if (breadCrumpList != null)
        {
            //breadCrumpList = aktuelle Liste
            foreach (var bc in breadCrumpList)
            {
                if (bc.StartsWith(_appConstants.Get_BREADCRUMP_REGEX_STARTS_WITH_I()))
                {
                    element[j] = bc.Replace(_appConstants.Get_BREADCRUMP_REGEX_STARTS_WITH_I(), _appConstants.Get_BREADCRUMP_REGEX_REPLACE_WITH_EMPTY());
                    j++;
                }
                else if (bc.StartsWith(_appConstants.Get_BREADCRUMP_REGEX_STARTS_WITH_E()))
                {
                    element[4] = bc.Replace(_appConstants.Get_BREADCRUMP_REGEX_STARTS_WITH_E(), _appConstants.Get_BREADCRUMP_REGEX_REPLACE_WITH_EMPTY());
                    return;
                }
            }
        }
    }

    void PreFillFeedbackMessageWithInfos(string[] element)
    {
        // All flags are reset first, so fields that a previous, longer breadcrumb had locked
        // become editable again.
        ReadOnly0 = ReadOnly1 = ReadOnly2 = ReadOnly3 = ReadOnly4 = false;
        for (int i = 0; i < 5; i++)
        {
            switch (i)
            {
                case 0:
                    Hersteller = element[i];
                    // Each value is broadcast even when it is empty, so listeners are cleared too.
                    // A read-only message is sent only for non-empty values.
                    MessagingCenter.Send(this, "SetHersteller", Hersteller);

                    if (element[i] != "") 
                    {
                        ReadOnly0 = true;
                        MessagingCenter.Send(this, "SetReadOnly0", true); 
                    }
                    break;
                case 1:
                    GeraeteTypText = element[i];
                    MessagingCenter.Send(this, "SetGeraeteTypText", GeraeteTypText);

                    if (element[i] != "") 
                    {
                        ReadOnly1 = true;
                        MessagingCenter.Send(this, "SetReadOnly1", true); 
                    }
                    break;
                case 2:
                    ModelText = element[i];
                    MessagingCenter.Send(this, "SetModelText", ModelText);

                    if (element[i] != "") 
                    {
                        ReadOnly2 = true;
                        MessagingCenter.Send(this, "SetReadOnly2", true); 
                    }
                    break;
                case 3:
                    VersionText = element[i];
                    MessagingCenter.Send(this, "SetVersionText", VersionText);
  
                    if (element[i] != "") 
                    {
                        ReadOnly3 = true;
                        MessagingCenter.Send(this, "SetReadOnly3", true); 
                    }
                    break;
                case 4:
                    FehlerCodeText = element[i];
                    MessagingCenter.Send(this, "SetFehlerCodeText", FehlerCodeText);

                    if (element[i] != "") 
                    {
                        ReadOnly4 = true;
                        MessagingCenter.Send(this, "SetReadOnly4", true); 
                    }
                    break;
            }
        }
    }
    
    /// <summary>
    /// RightTop is rotated 90° clockwise, BottomRight 180° and LeftBottom 270°. The 90° and 270°
    /// cases swap width and height; a 4000×3000 source becomes a 3000×4000 bitmap.
    /// </summary>
    SkiaSharp.SKBitmap RotateBitmap(SkiaSharp.SKBitmap src, SkiaSharp.SKEncodedOrigin origin)
    {
        switch (origin)
        {
            case SkiaSharp.SKEncodedOrigin.RightTop:
                var rotated90 = new SkiaSharp.SKBitmap(src.Height, src.Width);
                using (var canvas = new SkiaSharp.SKCanvas(rotated90))
                {
                    // Translating by the new width before rotating keeps the rotated image on the
                    // canvas. Without it the drawing would land at negative x and the bitmap would
                    // stay blank.
                    canvas.Translate(rotated90.Width, 0);
                    canvas.RotateDegrees(90);
                    canvas.DrawBitmap(src, 0, 0);
                }
                return rotated90;

            case SkiaSharp.SKEncodedOrigin.BottomRight:
                var rotated180 = new SkiaSharp.SKBitmap(src.Width, src.Height);
                using (var canvas = new SkiaSharp.SKCanvas(rotated180))
                {
                    canvas.Translate(rotated180.Width, rotated180.Height);
                    canvas.RotateDegrees(180);
                    canvas.DrawBitmap(src, 0, 0);
                }
                return rotated180;

            case SkiaSharp.SKEncodedOrigin.LeftBottom:
                var rotated270 = new SkiaSharp.SKBitmap(src.Height, src.Width);
                using (var canvas = new SkiaSharp.SKCanvas(rotated270))
                {
                    canvas.Translate(0, rotated270.Height);
                    canvas.RotateDegrees(270);
                    canvas.DrawBitmap(src, 0, 0);
                }
                return rotated270;
        }

        // Mirrored and other origins fall through and return the source bitmap unrotated, so those
        // images keep their stored orientation.
        return src;
    }
}
