/*
 * Declares one enum of named int constants with no explicit values, so each member's number is its
 * zero-based place in the list: RunDemo is 0, CopyOnFirstStarts 1, and so on up to
 * wmcMakeUpContour, which holds the largest value. Anything that stores or exchanges a member as a
 * number depends on that order. Anything that goes by name through ToString or Enum.Parse without
 * ignoreCase depends on exact, case-sensitive spelling. Many stretches hold members whose values
 * differ by one, so a base member plus an offset reaches the rest of its stretch.
 */
namespace Bradanor.PrivaVio.IO
{
    /// <summary>
    /// With no initializers, the first member gets 0 and each later one gets the previous value
    /// plus one: RunDemo = 0, CopyOnFirstStarts = 1, ClearColorCheck = 2. default(XmlNodes) is
    /// therefore RunDemo, so any field or new array element of this type that is left unset reads
    /// as RunDemo.
    /// </summary>
    public enum XmlNodes { RunDemo, CopyOnFirstStarts, ClearColorCheck, ShowEmptyColors, SaveAsColorDlg, SelectColorWarning, ColorSaveSuccess, 
                           /// <summary>
                           /// Counting on, AsSameName is 9 and ByInternet, ByPhone and ByEmail are
                           /// 10, 11 and 12. ScriptAddress and BuyAddress follow as 13 and 14.
                           /// </summary>
                           ClearColorizeHairButton, ErrorAddMask, AsSameName, ByInternet, ByPhone, ByEmail, ScriptAddress, BuyAddress,
                           /// <summary>
                           /// SerialLenghtWarning is 15 and ActDlgTitle is 16. The ActDlg names do
                           /// not form one unbroken run, because ActivationDlgBack (21) and
                           /// ActDialogFileError (27) sit among them just below.
                           /// </summary>
                           SerialLenghtWarning, ActDlgTitle, ActDlgTitleLabel, ActDlgHDCodeLabel, ActDlgActCodeLabel, ActDlgRegisterBtn, 
                           ActivationDlgBack, ActDlgCancelBtn, ActDlgGetCodeBtn, ActDlgIcon, ActDlgActBuyBtn, ActDlgActInstrLabel, ActDialogFileError, ActDlgEnabled,
                           /// <summary>
                           /// ActDlgByPhone, ActDlgByEmail and ActDlgByInternet are 29, 30 and 31,
                           /// in phone, email, internet order, while ByInternet, ByPhone and
                           /// ByEmail run internet, phone, email. No single offset maps one trio
                           /// onto the other: ByInternet + 19 is 29, which is ActDlgByPhone.
                           /// Convert between the trios by name.
                           /// </summary>
                           ActDlgByPhone, ActDlgByEmail, ActDlgByInternet, ActDlgRunDemoBtn, 

 /// <summary>
 /// Honorific is 33, directly after ActDlgRunDemoBtn at 32. The ByInternet...Label names that
 /// follow are consecutive up to ByInternetSendEmailBtn.
 /// </summary>
 Honorific, ByInternetTitleLabel, ByInternetHonorLabel, ByInternetNameLabel, ByInternetSurnameLabel, ByInternetEmailLabel, ByInternetCompanyLabel,
 ByInternetReservedLabel, ByInternetSerialNumber, ByInternetSendEmailBtn,

 ByPhoneTitleLabel, ByPhoneContactLabel, ByPhoneContactValues, ByPhoneHardwareCodeLabel, ByPhoneEnterCodeLabel, ByPhoneActCodeLabel, ByPhoneHardwareCodeValueEdit, ApplicationGuid, PrintMasterName,

 ByEmailTitleLabel, ByEmailContactLabel, ByEmailContactValueLabel, ByEmailHardwareCodeLabel, ByEmailHardwareCodeValueEdit, ByEmailEnterCodeLabel, ByEmailActCodeLabel, ByEmailSendRequestLabel,

 /// <summary>
 /// RegError1Warning to RegError6Warning are six consecutive values, so the nth is RegError1Warning
 /// + (n - 1) for n from 1 to 6. With n = 7 the sum is InternetProblemWarning, a different defined
 /// member, and the cast raises no error.
 /// </summary>
 FillAllFieldsWarning, FillSerialWarning, RegError1Warning, RegError2Warning, RegError3Warning, RegError4Warning, RegError5Warning, RegError6Warning, 
 InternetProblemWarning, RegSuccess, RegFailed, ActCodeError, ActCodeEmpty, ActDlgSubject, Demo, ByEmaillSent,

        WindowCorner, WindowLine, Localization, HelpFile, LiveUpdateUnit, ApplicationName, NonameFileName, AdditionalText, DataBase, Module3D,

 MalePredefinedInfo, FemalePredefinedInfo, PredefinedStyles, Images, MainToolBar, SecondaryToolBar, Hinter, HKCULocation, DataLocation, 

        HairFavouriteCheckedImage, HairFavouriteAnzeigePosition, HairFavouriteAnzeigeValue,
        /// <summary>
        /// ProjectButton through LiveUpdateButton match, in order, NormalProjectSkin through
        /// NormalLiveUpdateSkin in the run after HKeyLocalMachine. The eighth member is ExitButton
        /// here and NormalOutputSkin there. The two runs lie far apart in value, so pair them by
        /// the offset from each run's own first member.
        /// </summary>
        ProjectButton, UserProfileButton, GroupsButton, ToolsButton, PrintButton, HelpButton, LiveUpdateButton, ExitButton, UndoButton, RedoButton, ApplyFilterButton, RemoveHairstyleButton,
        /// <summary>
        /// MinimizeButton, MaximizeButton and CloseButton are consecutive. Minimize, Maximaze,
        /// Close, BtnClose and CLOSEBTN later in the list are separate members with their own
        /// numbers.
        /// </summary>
        MinimizeButton, MaximizeButton, CloseButton,ProjectPanel, GroupsPanel, ToolsPanel, Panel3D, PrintPanel,OptionsPanel, SlidePanels, StartAssistantButton, LayersButton, SnapshotButton, ZoomButton, CenterButton, MoveButton, RotateButton,
        ProgramLogo, ProgramIcon, AssistantLogo, ToolBarLogo, Background3D, WindowBackground, DialogBackground, BackButton, NextButton,
        /// <summary>
        /// The cursor names form one unbroken run, from ContourHandGripCursor here to DefaultCursor
        /// just below. A walk by value from the first to the last visits every cursor and nothing
        /// else.
        /// </summary>
        ContourHandGripCursor, ContourHandUpCursor, PreviewHandFlatCursor, PreviewHandGrabCursor, BrushCursor, CleanerCursor,
        ColorizerCursor, CombCursor, DiffuseCursor, DropperCursor, FillCursor, FreeFormerCursor, ScissorCursor, ShineCursor, ZoomCursor, CrossCursor, SizeAllCursor, SizeNWSECursor, SizeNSCursor, SizeNESWCursor, SizeWECursor, HandCursor, WaitCursor, DefaultCursor,
 /// <summary>
 /// EmailSubject, EMAIL_SUBJECT and emailSbj are three members with three different numbers. A
 /// value read back as one of them never equals either of the others.
 /// </summary>
 EmailSubject, PdfFileName,
 
 CreateButton,
        OpenButton, SaveButton, SaveAsButton, OpenPhoto, 
        ImportFromTWAINButton, ImportFromCameraButton, ExportToFileButton, ExportAsPartButton, ProjectPageHeader, ProjectPageInfo, ProjectPageProject, ProjectPageFoto, GeneralTab, NavigationTab,

 HairStylesTab, ModificatorsTab, InternetError, Facebook, FacebookButton, ApiKey, Secret, FacebookMenu, FacebookOkButton, FacebookCancelButton, FacebookHeaderLabel, 
 FacebookUsedActive, FacebookUsedAll, FacebookNewAlbum, FacebookExistAlbum, FacebookName, FacebookDescription, FacebookAlbumName, FacebookAlbumSelect, FacebookErrLoad, FacebookCancel,

 Picasa, PicasaButton, PicasaOkButton, PicasaCancelButton, PicasaHeaderLabel, PicasaUsedActive, PicasaUsedAll, PicasaNewAlbum, PicasaExistAlbum, PicasaName, PicasaDescription, 
 PicasaAlbumName, PicasaAlbumSelect, PicasaErrLoad, PicasaCancel,

 PicasaUserError,

Twitter, TwitterButton, TwitterUserError, TwitterErrLoad,

 LogInHeaderLabel, LogInUsername, LogInPassword, LogInOkButton, LogInCancelButton,

/// <summary>
/// UpButton, DownButton, LeftButton and RightButton run in up, down, left, right order. PointUp to
/// PointRight further on use the same order, so an offset from 0 to 3 names the same direction from
/// either base.
/// </summary>
Face3DButton, Side3DButton, Clear3DButton, Move3DButton, Zoom3DButton, D3DButton, UpButton, DownButton, LeftButton, RightButton, ZoomInButton, ZoomOutButton, MakePhotoButton, BrowsButton,

        /// <summary>
        /// BindEyesButton, EyesBindButton and BindToEyes are three distinct values, and so are the
        /// three matching Lips names. Enum.Parse accepts only the exact spelling of each one.
        /// </summary>
        EyesButton, NoseButton, EarsButton, LipsButton, FaceButton, Reset3DButton, MaleButton, FemaleButton, BindEyesButton, BindLipsButton, BindPartInfoButton, BindSaveButton,

        PrintWizardStartImage, PrintWizardStartTitle, PrintWizardStartHeader, PrintWizardStartContinue,
        PrintWizardFinishImage, PrintWizardFinishTitle, PrinterInstallButton, PrintOptionsButton, PrintLogoOptionsButton, PrintRunProgramm, 
        PrintBrowseButton, CurrentImageButton, PrintAllImagesButton, PrintNoFaceButton, PrintSelectAllButton, PrintUnselectAllButton, FromSelectedCatalogButton, 
 HowPrinterLabel, SelectPaperLabel, PrintLogoImageCheck, PrintRecommendationsCheck, InstallPrinterLabel, ImageLabel, PrintTemplates, PrintNumOfCopiesLabel, PrintPaperLabel, PrintCurPageLabel,
 PrintWizardTemplatesHeader, PrintWizardBackButton, PrintWizardNextButton,

 /// <summary>
 /// HinterActiveTime, SaveProjectWithSnapshots and RunWizardAtStart come directly after
 /// PrintWizardFinishButton. A walk over the PrintWizard...Button names must therefore stop at
 /// PrintWizardFinishButton.
 /// </summary>
 PrintWizardCancelButton, PrintWizardPopupButton, PrintWizardPrintButton, PrintWizardEmailButton, PrintWizardSavePdfButton, PrintWizardFinishButton, HinterActiveTime, SaveProjectWithSnapshots, RunWizardAtStart,

 GradientSwitch, NumberOfFrames, AnimationImage, LogoFile, AddLogoToInterface, LogoBrowseButton, LogoAlignment, LogoPlacement,

        Groups, Thumbs, ComboBox, ComboBoxBackground, Checkbox, Checker, Radiobox, Radio, TextStyle, WizardHeaderTextStyle, DetailTumbBoxTextStyle, Edit, ThumbsView, 

        GroupsButtonDown, GroupsButtonUp, ShowContoursButton, ApplyMakeupButton, RemoveMakeupButton, ShineScroll, IntensityScroll, ThickScroll,
        /// <summary>
        /// The ...ColorSelector names are not one run. IconPictureContainer and the two HairColor
        /// buttons lie between HairColorColorSelector and SkinRenderColorSelector.
        /// SkinRenderColorSelector through LipsOutlineColorSelector, just below, are consecutive.
        /// </summary>
        FilterColorsByColorType, ColorLabel, PaletteLabel, HairColorColorSelector, IconPictureContainer, HairColorApplyButton, HairColorRemoveButton, SkinRenderColorSelector, EyelashesColorSelector,
        EyebrowColorSelector, EyeshadeColorSelector, RougeColorSelector, PomadeColorSelector, LipsOutlineColorSelector,

        /// <summary>
        /// Each tab is followed by its header, so a header is always its tab + 1. Tab k is HairsTab
        /// + 2k for k from 0 to 3; for example, k = 2 gives AccessoriesTab and AccessoriesTab + 1
        /// gives AccessoriesTabHeader.
        /// </summary>
        Point, HairsTab, HairsTabHeader, MakeupTab, MakeupTabHeader, AccessoriesTab, AccessoriesTabHeader, StylesTab, StylesTabHeader, SaveAsStyleButton, SaveAsPartButton, ReplacePartButton, SaveNewPartDialog, NoTemplateWarning, IsNotTeplateWarning,
 /// <summary>
 /// ColorizerHair1ColorName to ColorizerHair3ColorName are consecutive, so slot s from 1 to 3 is
 /// ColorizerHair1ColorName + (s - 1). ColorizerSel1Btn to ColorizerSel3Btn, after
 /// HKeyLocalMachine, form their own separate three-value run.
 /// </summary>
 ClearSelectedColors, ColorizerPalleteLabel, ColorizerColorLabel, AmountColorizerSliderLabel, TransparentColorizerLabel, FilterLoadMaskDialog, TitleLoadMaskDialog, ColorizerHair1ColorName, ColorizerHair2ColorName, ColorizerHair3ColorName,
 ColorizerHairAnpassenBtn, ColorizerHairDropperBtn, ColorizerHairCheckBox, UsedColorizeColorAfterStandartColor,

 HairFormTab, HairColorTab, HairColorTabTabHeader, ColorizeHairText, ColorizerSliderText, SliderEraseText,
        PaintTab, PaintTabHeader, SliderBrushText, SliderSmartEraserText, SliderDeffuseText,

 /// <summary>
 /// EyelineForm1 to EyelineForm4 are four consecutive values, and EyelashForm1 follows EyelineForm4
 /// directly. EyelineForm1 + 4 is therefore EyelashForm1: an eyeline index past 4 turns into a lash
 /// form rather than failing.
 /// </summary>
 FunTab, FunTabHeader, EyelineForm1, EyelineForm2, EyelineForm3, EyelineForm4,
        /// <summary>
        /// EyelashForm1 to EyelashForm6, and EyelidForm1 to EyelidForm6 just below, are each six
        /// values in a row with no gap between the two runs. EyelashForm6 + 1 is EyelidForm1.
        /// </summary>
        EyelashForm1, EyelashForm2, EyelashForm3, EyelashForm4, EyelashForm5, EyelashForm6,
        EyelidForm1, EyelidForm2, EyelidForm3, EyelidForm4, EyelidForm5, EyelidForm6,
        BindingToolsTab, ColoursToolsTab, PaintingToolsTab, HairToolsTab, EffectsTab,

        /// <summary>
        /// ProjectFilesFilter to PdfFilesFilter are five consecutive values. They follow EffectsTab
        /// with no gap.
        /// </summary>
        ProjectFilesFilter, PartFilesFilter, ImageOpenFilesFilter, ImageSaveFilesFilter, PdfFilesFilter, // Dialog box strings
        SaveAllDataPrompt, DemoversionPrompt, DuplicatePartPromt, DuplicateStylePromt, PdfCreationFailed, NoRecommendationsForColorType,
        NoRecommendationsForColorInDemo, NoRecommendationsForForms, NoRecommendationsForFormsInDemo, ReplacePhotoPrompt, ErrorMinLimitLoaded,
        ErrorVerificationColor, ErrorLoadMaskDoAnswer, ErrorLoadMaskDoSending, CannotScanError, AdjustSilhuettePromt, EmailSendingError,
        ColorTypeIsNotCorrect, UserProfileNoProject, ErrorFaceParsingPrompt, ModelIsNotCorrectPrompt, ErrorAntropometricPrompt,
        LogoFileWarning, RemoveMakeupPrompt, PartsLocationNotFound, ColorHint, ToolApplyWarning, WaitPrompt,
        LipsPositionNotDefined, EyesPositionNotDefined, LipsPositionDefined, EyesPositionDefined, EyesLipsDefineWarning,
        OnlyForPersonal, LiveUpdateUnitNotFound, HelpFileNotFound, DataBaseNotFoundWarning, Error3D, NoItemsWarning, ErrorLoadProject,
        ErrorLoadPhoto, SaveProjectPrompt, SwitchTo3DViewPrompt, SwitchViewPrompt, FitStartedPrompt, FilterStartedPrompt, HairColorWarning,
        NoInstalledPrinterToConfigWarning, NoInstaledPrinterToNextWarning, NoOptionSelectedWarning, PrinterIsNotValidWarning, WrongSizeWarning,
        RemoveLayerWarning, NeedLoadPhotoWarning, NoPhotoWarning, MarkPhotoWarning, PhotoAlreadyExistWarning, SideAlreadyExistWarning,
        BackgroundRemovePrompt, FrontAbsentWarning, SideAbsentWarning, ClearFrontAndSideWarning, FilePartNotFound, DirectXAssemblyFailed, 
        /// <summary>
        /// LoadDescription01 comes just before LoadDescription0. LoadDescription0 to
        /// LoadDescription6 form a seven-value run, where step n is LoadDescription0 + n for n from
        /// 0 to 6. LoadDescription01 is LoadDescription0 - 1, outside that run.
        /// </summary>
        Direct3DFailedWarning, SnapshotLoadWarning, Hair3DNotFoundWarning, ScreenResolutionWarning, ScreenDialog, LoadDescription01, LoadDescription0, LoadDescription1,
        LoadDescription2, LoadDescription3, LoadDescription4, LoadDescription5, LoadDescription6, WorkAreaBackGroundImage,// From here program only messages

        /// <summary>
        /// Three separate sets of values name the same four moves: these ...Menu members, the
        /// Menu... members and the ...Item members after HKeyLocalMachine. This set runs front,
        /// back, up, down, while the other two run front, up, back, down. An offset from one base
        /// does not pick the same move in another set, so map between them by name.
        /// </summary>
        BringToFrontMenu, SendToBackMenu, BringToUpMenu, SendToDownMenu, CutMenu, CopyMenu, PasteMenu, DeleteMenu, AddToSnapshotMenu, ToggleToFrontMenu, ToggleToSideMenu, 
        MarkAsFotoMenu, DeleteSnapshotMenu, AddToFavourite, Properties,          // From here Right click menu
        RotateCloseButton,

        WaitDialog,

        /// <summary>
        /// RedScroll, GreenScroll and BlueScroll are consecutive in red, green, blue order, so
        /// channel c from 0 to 2 is RedScroll + c. SaturationScroll follows BlueScroll, so c = 3
        /// leaves the colour channels.
        /// </summary>
        ColourDialog, ColorCloseButton, TuneColorsButton, DefineColorButton, CancelColorButton, RedScroll, GreenScroll, BlueScroll, SaturationScroll, 
        HueScroll, BrightnessScroll, ContrastScroll, LayerTransparencyScroll, // From here colour dialog

        /// <summary>
        /// PickerHue, PickerSaturation and PickerLuminescence, then PickerRed, PickerGreen and
        /// PickerBlue, are six consecutive values, so PickerHue + 3 is PickerRed. The
        /// ColorPickerDlg_...Edit names later sit in name order (blue, green, hue, lum, red, sat)
        /// and are not reached from these by a fixed offset.
        /// </summary>
        ColorPickerDialog, PickerBasicColors, PickerSelectedColor, PickerCustomColors, PickerOkButton, PickerCancelButton, PickerAddCustomButton, PickerCloseButton,
                PickerLumTraveler, PickerHue, PickerSaturation, PickerLuminescence, PickerRed, PickerGreen, PickerBlue,

        LogoOptionsDialog, LogoOkButton, LogoCancelButton, LogoColorButton, LogoCloseButton, LogoAboveText, HeaderPlacement, FooterPlacement, 
        /// <summary>
        /// FontStyleRegular to FontStyleStrikeout are five consecutive values, in the same order as
        /// FontRegular to FontStrikeout after HKeyLocalMachine. The same offset k from 0 to 4 names
        /// the same style in both runs. AlignLeft, AlignCenter and AlignRight follow directly;
        /// AlignBottom and AlignTop come much later and not beside them.
        /// </summary>
        FontStyleRegular, FontStyleBold, FontStyleItalic, FontStyleUnderline, FontStyleStrikeout, AlignLeft, AlignCenter, AlignRight,

        FilterDialog, FilterCloseButton, FilterByUserParams, FilterByColorType, FilterResetFilterButton, FilterByValueName, FilterByValueNameHint,
        PartInfoOkButton, PartInfoCancelButton, PartInfoApplyButton, PartInfoCloseButton, PartInfoHeader, FilterDialogHeader, FilterStylesHeader, PartInfoAllStyles,
 FotoDialogSideHeader, FotoDialogFrontHeader,FotoDialogCloseButton, LayerManagerHeaderText, LayerManagerUpButton, LayerManagerDownButton, LayerManagerFrontButton, 
 LayerManagerBackButton, LayerManagerDeleteButton, LayerManagerCloseButton, LayerManagerDeleteErr, OpenDialogTitleProject, SaveDialogTitleProject, OpenDialogTitlePart, 
 SaveDialogTitlePart, OpenDialogTitleImage, SaveDialogTitleImage, SaveWithSnapshotsCheckbox,

        /// <summary>
        /// PointUp, PointDown, PointLeft and PointRight follow the up, down, left, right order of
        /// UpButton to RightButton. The ScrollBar... names just below do not: they go left, right,
        /// then up, down, with back and thumb names between them, so they are not one run.
        /// </summary>
        MinLimitForLoadFoto, RecognitionMessage, PointUp, PointDown, PointLeft, PointRight, RecognitionLine, ExpandedPanel, CollapsedPanel, HeaderText, ButtonUp, ButtonDown,
        Separator, ScrollBar, TuneBack, TuneThumb, SnapshotBar, ScrollBarBackHor, ScrollBarBackVert, ScrollBarLeft, ScrollBarRight, ScrollBarThumbHorizontal, ScrollBarUp,
        /// <summary>
        /// MessageBoxYes, MessageBoxNo, MessageBoxCancel and MessageBoxOk are four consecutive
        /// values. YES, No, Cancel, OK and Ok after HKeyLocalMachine have unrelated numbers.
        /// </summary>
        ScrollBarDown, ScrollBarThumbVertical, MessageBoxCloseButton, MessageBoxButton, MessageBoxWarning, MessageBoxInformation, MessageBoxQuestion, MessageBoxYes, MessageBoxNo,
        MessageBoxCancel, MessageBoxOk, ThumbBackImage, ThumbBackImageBig, StylesTumbBackImage, ProgressDialogCancelButton, ProgressBar, ProgressDialog,
        /// <summary>
        /// Undefined has a nonzero value deep in the list. An unset variable of this type reads as
        /// RunDemo, not as Undefined, so a test against Undefined does not catch a value that was
        /// never assigned.
        /// </summary>
        Hair, Undefined, HairFemale, HairMale, HairChild, Beard, Access, Necklace, Eyelash, EarRing, Eyebrow, Eyeshade, Glasses, Hat, Lens, Lips, Rouge, 
        /// <summary>
        /// Access1 to Access4 are consecutive, the nth being Access1 + (n - 1). Access itself is on
        /// the line above and not adjacent to Access1.
        /// </summary>
        Tattoo, Eyeline, Styles, Access1, Access2, Access3, Access4, PhotoBackgrounds,

        /// <summary>
        /// Region1Button to Region3Button are consecutive, and REGIONS_BUTTON_1 to REGIONS_BUTTON_3
        /// later form a separate three-value run. Names with underscores, such as Face_form and
        /// Skin_color, must be matched character for character by Enum.Parse.
        /// </summary>
        LocalPage, AdditionalPage, Style, StyleCategory, Region1Button, Region2Button, Region3Button, Face_form, Eyes_form, Lips_form, Hair_type, 
        /// <summary>
        /// HeadBrows through HeadLips run brows, eyes, face, nose, ears, lips, the same order as
        /// BrowOption through LipsOption, which follow directly. For k from 0 to 5, HeadBrows + k
        /// and BrowOption + k name the same feature, and BrowOption is HeadBrows + 6.
        /// </summary>
        Skin_color, Eyes_color, Hair_color, Lips_color, Sunburn_type, LipsOutline, Skin, Style1, Style2, Style3, HeadBrows, HeadEyes, HeadFace, HeadNose, 
        HeadEars, HeadLips, BrowOption, EyeOption, FaceOption, NoseOption, EarOption, LipsOption, PartInfoGender, PartInfoStyles, PartInfoTypes,
        PartInfoLength, PartInfoColors, PartInfoFringe, PartInfoBeardType, PartInfoBeardSize, StopImage, ColourThumbs,
// Here AssistantPage common views
        AdvancedButton, ResetButton, LayerBinderTool, EyeDefinerTool, LipsDefinerTool, BrushTool, DiffuserTool, ColorizeTool, MakeupEraseTool, StreakTool, EyeDropperTool, PaletteTool,
 /// <summary>
 /// The four ColorizeHairBtn...Border names are consecutive: plain, Down, Over, Sel.
 /// </summary>
 ColorizeHairTool, ColorizeHairSample, ColorizeHairSampleMask, ColorizeHairBtnBorder, ColorizeHairBtnDownBorder, ColorizeHairBtnOverBorder, ColorizeHairBtnSelBorder,
 FreeFormerTool, CombTool, ScissorTool, EraseTool, DodgeTool, BindToEyes, BindToLips, BindUndefined, HairColorTool, BrandColor, SliderExamplePanel, SizeScroll,

        MakeupIntensityScroll, TransparencyScroll, ColorButton, ColorSelector, ThicknessScroll, WeightScroll, DegreeScroll, CyclesScroll, FadeScroll, ExposureScroll, 
        ApplyButton, DropperButton, EyesBindButton, LipsBindButton, BindEyesSymbol, BindLipsSymbol, BindPointsSymbol, BindZoomSymbol, BindCenterSymbol, EffectShineSymbol,

 /// <summary>
 /// RotatorRightLabel, RotatorLeftLabel, RotatorFreeLabel and RotatorAllLayersLabel go right, left,
 /// free, all. TuningAllItemsBtn, TuningFreeBtn, TuningLeftBtn and TuningRightBtn, in name order
 /// later, run the exact reverse. Index k in one run matches index 3 - k in the other; for example,
 /// right is 0 here and 3 there.
 /// </summary>
 RotatorRightLabel, RotatorLeftLabel, RotatorFreeLabel, RotatorAllLayersLabel, BackgroundLabel, BlurEffect, SharpenEffect, JitterEffect, SparkleEffect, GrayscaleEffect, BackgroundChangeEffect,
 Background, BackgroundRemoveButton, BackgroundShowContoursButton,

 // Here AssistantPage specific views

 Templates, TemplateSize, LayerManThumbBack, BigImageDialogCorner, BigImageDialogLine, SnapShotImageBox,

 MarkerAssistant, MarkerPageSampleImage, MarkerPageHeader, MarkerPageInfo, MarkerPageInfoSetPoints, RecognizeButton, MarkerPageSetPointsPicture, UPFaceTypePageHeader, 

 UPColorTypePageHeader, UPColorTypePageIknow, UPColorTypePageIknowColorType, UPColorTypePageSkipStep, PictureChangeButton, PictureChangeHeader, PictureChangeInfo, PictureChangePagePicture, 

 MarkerEditSymbol, MarkerEditInfo, MarkerEditHeader, AssisMultipartPages, 

 AssistantWizard, AssistantWizardBackButton, AssistantWizardNextButton,

 AssistantWizardCancelButton, AssistantWizardFinishButton, AssisEyesLevelButton, AssisLipsLevelButton, AssisLoadPhotoButton, AssisClearEditorButton, AssisPhotoHeader,

        AssisWizardStartImage, AssisSexPageFooter, AssisSexPageMale, AssisSexPageFemale, AssisSexPagePredefined, AssisSelectSize, AssisSelectType,

        AssisBindingHeader, AssisHairTypes, AssisHairSelectType, AssisHairSelectStyle, AssisHairSelectSize, AssisHairSelectColor, AssisHairSelectOption,

        MaleImage, FemaleImage, MultiPartGroup, AssisFinishSymbol, AssisFinishHeader,

        /// <summary>
        /// UndefinedValue, Undefined and NONE are three members with three different numbers, and
        /// none of them is 0.
        /// </summary>
        HairType, HairLength, HairOption, HairSubtype, Gender, Fringe, FaceType, Height, UndefinedValue,

 AccessorType, AccessorSize, AccessorThickness, EyelashType, LensType, RougeType, AssisStartPageHeader, AssisStartPageInfo, 

 AssisPageBeardTypes, AssisPageEyelidTypes, AssisPageEarRingsTypes, AssisPageEyeBrowTypes, AssisPageEyeLashTypes, AssisPageEyeShadeTypes, 

 AssisPageAccesorTypes, AssisPageHatsTypes, AssisPageLensTypes, AssisPageLipsTypes, AssisPageNeckLacesTypes, AssisPageRougeTypes, AssisPageGlassesTypes,

 /// <summary>
 /// MalePredefined and FemalePredefined are adjacent, as are MalePredefinedInfo and
 /// FemalePredefinedInfo much earlier, but the two pairs are not linked by value. UPMale, UPFemale
 /// and UPChild are consecutive.
 /// </summary>
 MalePredefined, FemalePredefined, UPHeader, UPInformation,UPUserName, UPMaleImage, UPFemaleImage, UPMale, UPFemale, UPChild, UPEditInfo, UPEditHeader, UPEditContoursButton, UPEditFaceButton,

 UPEditColorsButton, UPGotoPrintButton, UPAddRecommendationsButton, UPAddRecommendationsLink, UPSTHeader, UPSTColorType, UPOtherRecommendations, Wiz3DBackButton,

 Wiz3DNextButton, Wiz3DCloseButton, Wiz3DFinishButton,

 /// <summary>
 /// From WizFrontHeaderHadPage on, each header is followed by its text, so text is always header +
 /// 1. Page k (Had, LeftEye, RightEye, LeftEar, RightEar, Nose, Mouth for k from 0 to 6) has its
 /// header at WizFrontHeaderHadPage + 2k. WizFrontHeaderStartPage has no text partner.
 /// </summary>
 WizFrontGeneralSymbol, WizFrontHeaderStartPage, WizFrontHeaderHadPage, WizFrontTextHadPage, WizFrontHeaderLeftEyePage, WizFrontTextLeftEyePage,

 WizFrontHeaderRightEyePage, WizFrontTextRightEyePage, WizFrontHeaderLeftEarPage, WizFrontTextLeftEarPage, WizFrontHeaderRightEarPage, WizFrontTextRightEarPage,

 WizFrontHeaderNosePage, WizFrontTextNosePage, WizFrontHeaderMouthPage, WizFrontTextMouthPage, 

 /// <summary>
 /// The side pages use the same pattern as the front pages. Page k (Had, Ear, Nose, Nostril, Eye
 /// for k from 0 to 4) has its header at WizSideHeaderHadPage + 2k and its text one higher; k = 3
 /// gives WizSideHeaderNostrilPage.
 /// </summary>
 WizSideGeneralSymbol, WizSideHeaderStartPage, WizSideHeaderHadPage, WizSideTextHadPage, WizSideHeaderEarPage, WizSideTextEarPage, WizSideHeaderNosePage, 

 WizSideTextNosePage, WizSideHeaderNostrilPage, WizSideTextNostrilPage, WizSideHeaderEyePage, WizSideTextEyePage,

 VerticalItem, HorizontalItem, ParamValue, SavePartDialog, PartIdLabel, PartTypeLabel, GenderLabel, UserParameterLabel, PartInfoText, SaveStyleDialog, StyleIdLabel, StyleNameLabel,
 StylePreviewLabel, StyleColorTypeLabel, StyleInfoText, SavePartCloseButton, SaveStyleCloseButton, PropertyLabel, SavePropertyButton,
        NewBtn, LoadBtn, SaveBtn, OptionsBtn, ExitBtn,
 DragDropDisabledWarning,

 RandomLinks, RegisterPath, RegisterError,
 AdministrativeSave,
 ExcludeReiterationName,
 MyPartsPath,
 /// <summary>
 /// NormalProjectSkin, the next member, equals HKeyLocalMachine + 1.
 /// </summary>
 HKeyLocalMachine,

 /// <summary>
 /// Keys that the other parts of the program read and that the list above lacks. They come after
 /// HKeyLocalMachine, so no earlier number moves. Each of the first four lines is a range that
 /// code walks by number (toolbar buttons in their order, eye-shadow forms, eyeliner forms from
 /// thin to thick, font styles): keep each one contiguous and in this order.
 /// </summary>
 NormalProjectSkin, NormalUserProfileSkin, NormalGroupsSkin, NormalToolsSkin, NormalPrintSkin, NormalHelpSkin,
 /// <summary>
 /// NormalOutputSkin - NormalProjectSkin is 7, so the eight skins are NormalProjectSkin + k for k
 /// from 0 to 7.
 /// </summary>
 NormalLiveUpdateSkin, NormalOutputSkin,
 /// <summary>
 /// EyeshadowForm6 - EyeshadowForm1 is 5, so form i from 1 to 6 is EyeshadowForm1 + (i - 1). This
 /// run starts directly after NormalOutputSkin and has no numeric link to EyelashForm1 or
 /// EyelidForm1.
 /// </summary>
 EyeshadowForm1, EyeshadowForm2, EyeshadowForm3, EyeshadowForm4, EyeshadowForm5, EyeshadowForm6,
 /// <summary>
 /// wmlThickEyeliner - wmlThinEyeliner is 3, so offsets 0 to 3 give thin, normal, wide and thick.
 /// Offset 4 lands on FontRegular, which is not an eyeliner.
 /// </summary>
 wmlThinEyeliner, wmlNormalEyeliner, wmlWideEyeliner, wmlThickEyeliner,
 /// <summary>
 /// FontStrikeout - FontRegular is 4. Offset 5 lands on ACCESSORIES_BUTTON, a defined member, so
 /// Enum.IsDefined does not flag a style index that is too large.
 /// </summary>
 FontRegular, FontBold, FontItalic, FontUnderline, FontStrikeout,
 /// <summary>
 /// From here to the end, the names sit in ordinal, case-sensitive order, so every capitalised name
 /// precedes every lower-case one. Putting a new name at its sorted place would raise the value of
 /// every member after it by one.
 /// </summary>
 ACCESSORIES_BUTTON, ACCESSORIES_TITLE, APPLY_BUTTON, APPLY_FILTER_BUTTON, AboutDlgCloseButton, AccessOther,
 ActPhonePanelActCode, ActPhonePanelEnterCode, ActPhonePanelHDCode, ActPhonePanelHDCodeEdit,
 ActPhonePanelNumbers, ActPhonePanelNumbersValue, ActPhonePanelStep1, ActivatedDialog, AddExternalLayersItem,
 AddToSnapShotItem, AdditionalRecomBtn, AdditionalRecomURL, AgePaleData, AlignBottom, AlignTop, AllScroll,
 Any, AppIcon, ApplicationIcon, Apply, ApplyRemovePhotoLines, Ask, AskClearColorizer, AssignedSilhouetteText,
 AssisScreenBackgroundImage, AssistantPanel, AssistantPanel_BackButton, AssistantPanel_CancelButton,
 AssistantPanel_FinishButton, AssistantPanel_NextButton, Attivazione, BACKGROUNDS_BUTTON, BORDERS_BUTTON,
 BO_ALLIMAGES, BO_BROWSEBTN, BO_CURIMAGE, BO_FROMSELCATALOG, BO_HEADERRICHEDIT, BO_INSTALLPRINTER,
 BO_LOADINGIMAGES, BO_LOGOOPTIONSBTN, BO_NOCANCELPRN, BO_NOINSTPRINT, BO_NOPRNSELECTED, BO_NOTUSINGFACE,
 BO_PRINT_IMAGE_ID, BO_PRNINSTALLBTN, BO_PRNOPTIONSBTN, BO_PRNRECOMS, BO_REQNOFACERECOM, BO_SELECTALL,
 BO_SELECTPAPER, BO_SELECTPRINTER, BO_THUMBVIEWTHUMBITEM, BO_UNSELECTALL, BTN_COMMON_CANCEL, BTN_EYES_NORMAL,
 BTN_INFO_NORMAL, BTN_LIPS_NORMAL, BTN_LOAD_CLEAR_EDITOR_OP1, BTN_LOAD_NEW_PHOTO_OP1, BTN_SAVE_NORMAL,
 BackBtn, Backgound, BackgroundRemove, BackgroundShowContour, BackgroundsCaption, Backward_Key, Bibero,
 BigImageDlgFont, BindLevelEyes, BindLevelLips, BindLevelNone, BlueLabel, Border, BottoneDefaults,
 BottoneOverride, BrightnessLabel, BringToFrontItem, BringToUpItem, Browse, BrowseImage, BtnClose, CANCEL_BTN,
 /// <summary>
 /// CANCEL_BTN, Cancel, CancelButton, cancelBtn and BTN_COMMON_CANCEL are five distinct values.
 /// Code that compares against one of them does not match the others.
 /// </summary>
 CANT_CREATE_PDF, CATEGORIES, CH_ASPECT, CH_ATMOSPHERE, CH_BODY, CH_LIGHTING, CH_SKIN_COLOR, CH_SWEAT,
 CLOSEBTN, CNL_FILTER_STYLES, COLOR, COLORS_BUTTON, COLOR_BOX, COLOR_BTN, COLOR_PROPERTY, CURRENT_PAGE,
 CYCLES, Cancel, CancelBtnNode, CancelButton, CaptionDoublePercentZero, CategoryInformation, Center,
 ChangeColorQuestionMessage, ChangesWizHeaderLabel, ChangesWizInfoLabel, ChangesWizShowImage, CheckBoxImages,
 CheckMarkImages, CheckboxIntensity, CheckboxText, ClearColorBtn, Close, CloseToolBtn, Color, ColorAnimator,
 ColorAnimatorBackground, ColorBox, ColorEditBtn, ColorList, ColorMat, ColorPage, ColorPageBody,
 ColorPickerDlg_addCustomBtn, ColorPickerDlg_basicColor, ColorPickerDlg_blueEdit, ColorPickerDlg_cancelBtn,
 ColorPickerDlg_closeBtn, ColorPickerDlg_customCol, ColorPickerDlg_greenEdit, ColorPickerDlg_hueEdit,
 ColorPickerDlg_lumEdit, ColorPickerDlg_okBtn, ColorPickerDlg_redEdit, ColorPickerDlg_satEdit,
 ColorPickerDlg_selColor, ColorProperty, ColorSetting, ColorText, ColorTypeFilterCheck, ColorType_header,
 ColorType_option1, ColorType_option2, ColorType_option3, Colorize, ColorizeButtonActive, ColorizeButtonMask,
 ColorizeButtonNormal, ColorizeButtonPressed, ColorizeButtonSelected, ColorizeDropperButton, ColorizePanel,
 ColorizerAmSel, ColorizerCleaBtn, ColorizerColorGrp, ColorizerColorPaletteGrp, ColorizerFilterFileOpen,
 ColorizerPanel, ColorizerSel1Btn, ColorizerSel2Btn, ColorizerSel3Btn, ColorizerSwitchButton,
 ColorizerTitleFileOpen, ColorizerTransparentGrp, ColorizersPanel, ColourerDialog, ComboBoxBg,
 ConfirmOverwrite, ContentText_HintOpenForeColor, ContourEditBtn, ContrastLabel, Copy, CopyrightPrint, Cut,
 DESCRIPTION, DIRECTION_HORIZONTAL, DIRECTION_VERTICAL, DOWN_ARROW_BUTTON, DOWN_ARROW_OFF, DROPPER,
 DarkButton, DefFont, DefSmallFont, DefaultUILanguage, Default_radio, Default_textbox, Degree, Delete,
 Dialog_Caption, Diffuse, DodgeExpLabel, DodgeIntesivityLabel, DodgeSizeLabel, DownBtn, DownSpinBtn,
 EBTN_LINE, EBTN_ROUND, EDIT_LIST, EMAIL_SUBJECT, EffectApplyBtn, Eraser, Error, ExternalLayersNotAvailable,
 EyesAndLipsPosHeader, EyesPosChangedText, EyesPosNotChangedText, EyeshadowApplyButton,
 EyeshadowColorAnimator, EyeshadowColorAnimatorBackground, EyeshadowColorFilter, EyeshadowColorLabel,
 EyeshadowIntensityScrollBar, EyeshadowPaletteLabel, EyeshadowRemoveButton, EyeshadowShowContourButton, FADE,
 /// <summary>
 /// FIRST_ZONE, FIRST_ZONE1, FIRST_ZONE_0 and FIRST_ZONE_1 are consecutive in that order, because
 /// '1' sorts before '_'. FIRST_ZONE1 + 2 is FIRST_ZONE_1, so a name built from a prefix and a
 /// digit must use the exact spelling.
 /// </summary>
 FEMALE_PROP_BODY, FEMALE_PROP_FILE, FILENAME, FIRST_ZONE, FIRST_ZONE1, FIRST_ZONE_0, FIRST_ZONE_1, FLT_PARTS,
 FONTS, FP_Quantity, FaceEditBtn, FaceParsingWait, FacebookBtn, FacepartExist, Favourite, FeaturesStock,
 FileExisting, FilterCancel, FilterCaption, FilterColorByType, FilterColorType, FilterReset, FilterUserParams,
 FilterWindows, Font, FrmMainLeftPanel, Fun, GLASSES_BUTTON, GRD_FILTER_STYLES, Generic, GlassOther, Global,
 Grayscale, GreenLabel, HAIR_SIZE, HAIR_TITLE, HAIR_TYPE, HATS_BUTTON, HDR_TXT, HMBUTTON, HMPULLDOWN,
 HMSELECT, HairPaint, HatOther, Header, HeaderFont, HeaderPath, HeadlineKey, HelpScreenFileError,
 HelpScreenItem, HmPartFilter, HueLabel, IDA_BASICPALCAPTION, IDA_CANCELBTN, IDA_DESCRIPTIONLABEL,
 IDA_EXISTALBUM, IDA_FACECOUNTLABEL, IDA_FACESTAT, IDA_NAMELABEL, IDA_NEWALBUM, IDA_OKBTN, IDA_SAVETOFB,
 IDA_USEDACTIVE, IDA_USEDALL, IDS_FACEBOOKERROR, IDS_NOFBACCESS, IDS_NONAME, IDS_NOSELECT, IMG_LUM,
 INF_WAIT_FOR_THUMBNAILS, IdSaveWithSnapShot, IllustrationKeyUPUNameFemale, IllustrationKeyUPUNameMale,
 ImageFileFilters, ImageLeft, ImageSelectColory, ImagesFilter, ImportLayersItem, InfoColorIsNotChosen,
 InfoLayerIsNotPart, InfoNoLayerInProject, InfoTuningApplied, Information, InformationFile, IniApplication,
 InsertPrintText, Intensity, IntensityTextBox, InvConner, InvLine, ItemsManagerDlgBackField,
 ItemsManagerDlgCloseButton, ItemsManagerDlgLayerBackButton, ItemsManagerDlgLayerDeleteButton,
 ItemsManagerDlgLayerDownButton, ItemsManagerDlgLayerFrontButton, ItemsManagerDlgLayerUpButton,
 ItemsManagerDlgMainLabel, JAES, JitterSlider_ApplyBtn, JitterSlider_Degree, Knob, LAYOUT_MAIN_OPEN_FILTER,
 LAYOUT_MAIN_OPEN_TITLE, LAYOUT_PRECONF_ITEM, LBL_LOAD_PICTURE_HEADER, LENS_BUTTON, LIST_HEADER,
 LOCALIZATION_LIST_NODE, LOGOPRN_LOGOPATH, LOGOPRN_LOGOPOS, LPanelPrint, Label, LayerPanelBlueLabel,
 LayerPanelBrightnessLabel, LayerPanelContrastLabel, LayerPanelGreenLabel, LayerPanelRedLabel, Layers,
 LayersListButton, LeftNormalScrollbarChannelSkin, Lenses, LipsIntensivityDialog, LipsPosChangedText,
 LipsPosNotChangedText, LipsShineDialog, ListDownSkin, ListUpSkin, LiveUpdateFileError, LiveUpdateItem,
 LoadActionError, LocalWebPage, LocalizationKeyUPName, LocalizationKeyUPUName, LocalizationKeyUPUNameFemale,
 LocalizationKeyUPUNameInfo, LocalizationKeyUPUNameMale, LoginDlg, LoginDlgLabel1, LoginDlgLabel2,
 LoginDlgPassWord, LoginDlgUserName, LoginFailed, Logo, LogoAbove, LogoImage, LogoOptions, LogoWarn,
 LstringMakeupColor, LstringMakeupIntensity, LstringMakeupPalette, Lunghezze, MAKEUP_TITLE, MALE_PROP_BODY,
 MALE_PROP_FILE, MESSAGES_CAPTION, MID_HDR_TXT, MSG_PARTS_DIR_NOT_EXIST, MSG_PREDEFINED_INIT,
 MY_ACCESSORIES_LABEL, MY_HAIRS_LABEL, MY_MAKEUP_LABEL, MainFormFileFinalControls, MainMenu, MakeupApply,
 MakeupColorPalette, MakeupFilter, MakeupFilterColorsByColorType, MakeupRemove, MakeupSelectColor,
 MakeupShowContour, MakeupUsePalette, MarshalCancel_Btn, MarshalUpload_Btn, MaxPictureSize, Maximaze,
 MenuAddToSnapShot, MenuAndToolItemColors, MenuBringToFront, MenuBringToUp, MenuContainer, MenuCopy, MenuCut,
 MenuDelete, MenuPaste, MenuSendToBack, MenuSendToDown, MessageBigLogoImage, MessageDlg, MessageOpenLogoFile,
 MessageOpenLogoFilter, Minimize, Move, MsgInvalidFormat, NONE, NOT_ENOUGH_SPACE, NUM_OF_COPIES, NailCutter,
 /// <summary>
 /// OK and Ok differ only in case, as do Name and name, NextBtn and nextBtn, and Undo and undo.
 /// Each pair is two distinct values, and a lookup that ignores case cannot tell the two spellings
 /// apart.
 /// </summary>
 Name, New, NextBtn, No, NoName, NormalScrollbarThumbSkin, OK, Ok, OkBtnNode, OpenPhotoNotDefined,
 OpenPhotoQuestion, OptionsAddLogoToInterface, OptionsBrowseIcon, OptionsDownBtn, OptionsFrameList,
 OptionsGradientView, OptionsHintInterval, OptionsLogoFile, OptionsNumberFrame, OptionsRunWizardOnStart,
 OptionsSaveWithSnaphosts, OptionsUpBtn, OutputFileName, PAPER_ITEM, PAPER_LIST, PAPER_SIZE, PARTS_INFO,
 PB_COMMON_CLOSE, PRINT_BUTTON, PRINT_HEADER, Paint, PanelHeader, PanelIsBlockedMessage, Panels,
 Parameter_GenderIgnore, Part, PartFilterDlg, PartId, PartInfo1, PartItemExistMsg, PartTypeInfo, Paste, Path,
 Paths, PicasaActiveImage_RadioBtn, PicasaAlbumDescription_Label, PicasaAlbumName_Label, PicasaBtn,
 PicasaConnectError_Msg, PicasaCreateAlbum_RadioBtn, PicasaExistAlbum_RadioBtn, PicasaInsertAlbumName_Msg,
 PicasaOther_Msg, PicasaSelectAlbum_Msg, PicasaSnapShot_RadioBtn, Picasa_Caption,
 PictureBoxFreehandSelectionTip, ProductGroup_Name, ProjectPanelEmptyImage, ProjectPanelExportDlg,
 ProjectPanelExportFilter, ProjectPanelExportToFileBtn, ProjectPanelHeaderLabel, ProjectPanelHint,
 ProjectPanelImportFromFileBtn, ProjectPanelImportFromTWAINBtn, ProjectPanelInfoLabel, ProjectPanelNewBtn,
 ProjectPanelNoFrontPhotoMessage, ProjectPanelNoObjectsToSave, ProjectPanelOpenBtn, ProjectPanelOpenDlg,
 ProjectPanelOpenImageDlg, ProjectPanelOpenProjectFail, ProjectPanelPhotoLabel, ProjectPanelPrjLabel,
 ProjectPanelProjectFileFilter, ProjectPanelReplaceFrontPhotoQuestion, ProjectPanelSaveAsBtn,
 ProjectPanelSaveBtn, ProjectPanelSaveDlg, ProjectPanelSaveProjectBefore, ProjectPanelScannerMissedMessage,
 ProjectPanelShowSize, Quote, REGIONS_BUTTON_1, REGIONS_BUTTON_2, REGIONS_BUTTON_3, REMOVE_HAIR_STYLE_BUTTON,
 /// <summary>
 /// Req1 to Req8 are eight consecutive values, Req1 + (n - 1) for n from 1 to 8. With n = 9 the sum
 /// is Resolution1024.
 /// </summary>
 RedLabel, Redo, Remove, RemoveBtn, Req1, Req2, Req3, Req4, Req5, Req6, Req7, Req8, Resolution1024,
 RightNormalScrollbarChannelSkin, Rotate, RotateDlg, RotatorSliderNode, SAVE_NEW_PART_BUTTON,
 /// <summary>
 /// SECOND_ZONE_1 and SECOND_ZONE_2 are adjacent, as are THIRD_ZONE_1 and THIRD_ZONE_2 later.
 /// Neither has a _0 member, unlike the FIRST_ZONE names.
 /// </summary>
 SAVE_NEW_STYLE_BUTTON, SAVE_PDF, SAVE_PDF_BUTTON, SAVE_PDF_DIALOG_FILTER, SECOND_ZONE_1, SECOND_ZONE_2,
 SEND_EMAIL_BUTTON, SIZE, START_PRINT_HEADER, STYLES_LABEL, STYLES_TITLE, ST_CHECK, ST_INFORMATION, ST_RADIO,
 ST_SELECT_SIZE, ST_SELECT_TYPE, SaturationLabel, SaveAsPart, SaveColorButton, SaveDataMsg, SaveDlgCaption,
 SaveFileName, SavePart, SavePartAsPartCaption, ScreenDlg, ScreenImage, Script, Searching, SelectAlignment,
 SelectEyePos, SelectLipsPos, SelectlogoPlacement, SelezionePreferenze, SelezioneTipoColore,
 SelezioneTipoLunghezza, SelezioneTipoQuota, SelezioneTipoTaglio, SelezioneTipologia, SendToBackItem,
 SendToDownItem, Settings_Mask_DimensionsError, Sharpness, ShineSlider_Color, ShineSlider_ColorMat,
 ShineSlider_Intension, ShineSlider_Lenght, ShineSlider_Preview, ShowContourBtn, ShowContours, Size, SkinAdd,
 SkinLocalizationInfo, Slider, SliderBrushDimensions, SliderTransparency, Smartblur, SnapShot, SnapShotButton,
 SnapShotSeparator, SnapShotsCornerImg, SnapShotsDeleteEntry, SnapShotsLine, SnapshotReplaceConfirmation,
 SolutionMark, Sparkel, SplashProduct, THIRD_ZONE_1, THIRD_ZONE_2, THUMB_VIEW, TUNE_BUTTON, Text, TextColor,
 /// <summary>
 /// In ordinal order the capital-B names come first, so ToolBar, ToolBarButton_FGColor, Toolbar and
 /// ToolbarMat follow each other. ToolBar and Toolbar, which differ only in case, are two values
 /// apart.
 /// </summary>
 TextTips, TipoTaglioCapelli, TipologiaCapelli, TipsFont, ToPrintBtn, TonalitaCapelli, ToolBar,
 ToolBarButton_FGColor, Toolbar, ToolbarMat, TransparencyLabel, TuningAllItemsBtn, TuningFreeBtn,
 TuningLeftBtn, TuningRightBtn, TwitterBtn, TwitterWrongPasswordString, Type, UF_lblColorFilter, UI_HMButton,
 UI_StartInfo_WaitMessage, UI_WIZof33_Assistent_Multipart_Footer,
 UI_WIZof33_Assistent_Multipart_Footer_Eyelash, UI_WIZof33_Assistent_Multipart_Footer_Moustache,
 UI_WIZof33_Assistent_Size, UI_WIZof33_Assistent_Type, UI_WIZof33_C_Down1, UI_WIZof33_C_Up1,
 UI_WizMultipart_BeardFooter, UI_WizMultipart_PubicFooter, UPAdvancedHeader, UP_ARROW_BUTTON, UP_ARROW_OFF,
 Undo, UnhandledWebPage, UnnamedProject, UnsaveProjectConfirmmation, UpBtn, UpSpinBtn, UserHairsChild,
 UserHairsFemale, UserHairsMale, UserName, UserParameter, UserProfileWithoutPhoto, ViewSwitch, WIN_COLORS,
 WIZ_ASSIS_LOAD_FIRST, WeightTextBox, Wiz97ContentFont, Wiz97HeaderFont, WizMultipartSizes_Beard,
 WizMultipartSizes_Hair, WizMultipartTypes_Beard, WizMultipartTypes_Hair, WizMultipartTypes_Pubic,
 WizPrintFinish, WizPrintFinishBmp, WizSexFemaleImage, WizSexFemaleRadioButton, WizSexFooterLabel,
 WizSexMaleImage, WizSexMaleRadioButton, WizSexPredCheck, WizStartHeaderLabel, WizStartPbImage, WizStartText,
 WorkArea_AssistantBackgnd, WorkingArea, Wrong_coloring_selection, X1_ChildHairs, X1_FemaleStyle,
 /// <summary>
 /// applyBtn is the first lower-case name. Ordinal order puts every capitalised name, YES and Zoom
 /// included, before it, so the lower-case names hold the highest values.
 /// </summary>
 X1_HairSegmentationMessage, X1_HaventActiveObjects, X1_MaleStyle, X1_NoColor, YES, Zebra, Zoom, applyBtn,
 applyclick, backBtn, brand, btn_close, cancelBtn, closeBtn, color_icon_no_color, color_non_colorable,
 colorssimple, company, curlStyle, defaultFileName, device, effectExpand, email, emailAdd, emailSbj, expand,
 eyebrowAnimatorBack, eyebrowBaseImage, eyelashesUserParameterCollection, face_and_hair_description,
 favorite_16, fillFields, filterColorByColorType, filterDialog, finishBtn, gender, genderType, gradientPanel,
 greenPanel, hairCoil, hairColorAll, hairColorGroup, hairColorOther, hairHeight, hairLenght, hairStrandType,
 hairStyle, hmhfEyebrow, hmhfEyelash, hmhfEyeline, hmhfEyeshade, hmhfLips, hmhfLipsOutline, hmhfRouge,
 hmhfSkinRender, hmwaBtnColorCube, hmwaWaitFiltering, hmwaWaitGeneratingHair, hmwffAccess, hmwffGlasses,
 hmwffHairsChild, hmwffHairsFemale, hmwffHairsMale, hmwffHats, hmwffLens, honor, honorInternet,
 importExportPartFilter, iniPartsInfo, layerBackBtn, layerDelBtn, layerDownBtn, layerFrontBtn, layerUpBtn,
 layersView, lblAlpha, lblColor, lblThick, lbl_CombSlider_CombSize, lbl_CombSlider_Thickness, lengthssimple,
 licenceType, makeup_color, makeup_intensity, mixColorHint, msgFieldsEmpty, msgWrongProductCode,
 multiChoiceMsg, name, nextBtn, next_page, nodeCommentTextColor, notes_and_slider_title, okBtn,
 paintCycleScroll, paintCycleScrollRight, paintCycleScrollThumb, paintZebraApply, paintZebraCycles,
 paintZebraHorizontal, paintZebraVertical, partInfoDialog, partParameters, photoType, prevBtn, prev_page,
 regRequestSent, removeBtn, remove_all, reserved, savePartDialog, scroll_back_horizontal,
 scroll_back_vertical, scroll_left, scroll_right, scroll_thumb, scroll_vector_left, scroll_vector_right,
 scroll_vector_thumb, selecttp, selecttpbeard, selecttpcorset, selecttpeyebrow, selecttpmustache, selecttptop,
 selecttpwig, selecttype, sendRequest, serial, showContour, sizessimple, smallButtons, smallCloseBtn,
 structure, surcuame, thumbBackImage, typessimple, undo, unknown_file, valueFilter, valueFilterHint,
 /// <summary>
 /// wmcMakeUpContour has the largest value. Casting a larger int to XmlNodes raises no error: the
 /// result has no name, its ToString gives the digits, and Enum.IsDefined returns false for it.
 /// </summary>
 wait_write, wdgtCircle, wmcMakeUpContour
    }
}
