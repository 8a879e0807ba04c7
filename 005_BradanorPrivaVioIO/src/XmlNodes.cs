namespace Bradanor.PrivaVio.IO
{
    /// <summary>
    /// Keys for the program's configuration data: settings, interface texts, images and messages.
    /// No member has an explicit value, so each takes its position from zero: RunDemo is 0,
    /// CopyOnFirstStarts is 1, and so on in order. Adding, removing or moving a member shifts the
    /// number of every member after it. Any place that stores or compares these keys as integers
    /// must be changed with the list. Where a key is looked up by its text, Enum.ToString gives the
    /// member name exactly as spelled here, so renaming a member breaks the match with existing
    /// data unless the data is renamed too.
    /// </summary>
    public enum XmlNodes { RunDemo, CopyOnFirstStarts, ClearColorCheck, ShowEmptyColors, SaveAsColorDlg, SelectColorWarning, ColorSaveSuccess, 
                           ClearColorizeHairButton, ErrorAddMask, AsSameName, ByInternet, ByPhone, ByEmail, ScriptAddress, BuyAddress,
                           SerialLenghtWarning, ActDlgTitle, ActDlgTitleLabel, ActDlgHDCodeLabel, ActDlgActCodeLabel, ActDlgRegisterBtn, 
                           ActivationDlgBack, ActDlgCancelBtn, ActDlgGetCodeBtn, ActDlgIcon, ActDlgActBuyBtn, ActDlgActInstrLabel, ActDialogFileError, ActDlgEnabled,
                           ActDlgByPhone, ActDlgByEmail, ActDlgByInternet, ActDlgRunDemoBtn, 

 /// <summary>
 /// Keys for the activation-by-internet form. Honorific heads this group but has no ByInternet
 /// prefix; keep its spelling as it stands.
 /// </summary>
 Honorific, ByInternetTitleLabel, ByInternetHonorLabel, ByInternetNameLabel, ByInternetSurnameLabel, ByInternetEmailLabel, ByInternetCompanyLabel,
 ByInternetReservedLabel, ByInternetSerialNumber, ByInternetSendEmailBtn,

 /// <summary>
 /// ApplicationGuid and PrintMasterName sit among the by-phone labels. Their position fixes their
 /// numbers, so leave them here.
 /// </summary>
 ByPhoneTitleLabel, ByPhoneContactLabel, ByPhoneContactValues, ByPhoneHardwareCodeLabel, ByPhoneEnterCodeLabel, ByPhoneActCodeLabel, ByPhoneHardwareCodeValueEdit, ApplicationGuid, PrintMasterName,

 ByEmailTitleLabel, ByEmailContactLabel, ByEmailContactValueLabel, ByEmailHardwareCodeLabel, ByEmailHardwareCodeValueEdit, ByEmailEnterCodeLabel, ByEmailActCodeLabel, ByEmailSendRequestLabel,

 /// <summary>
 /// The six RegError warnings are separate keys. Code that builds one from an error number still
 /// depends on the names and order staying as they are.
 /// </summary>
 FillAllFieldsWarning, FillSerialWarning, RegError1Warning, RegError2Warning, RegError3Warning, RegError4Warning, RegError5Warning, RegError6Warning, 
 InternetProblemWarning, RegSuccess, RegFailed, ActCodeError, ActCodeEmpty, ActDlgSubject, Demo, ByEmaillSent,

        /// <summary>
        /// General settings: window art, file locations, localization and the names of helper
        /// units.
        /// </summary>
        WindowCorner, WindowLine, Localization, HelpFile, LiveUpdateUnit, ApplicationName, NonameFileName, AdditionalText, DataBase, Module3D,

 /// <summary>
 /// HKCULocation names a per-user location. HKeyLocalMachine, the last member, has the same role
 /// for the machine-wide one.
 /// </summary>
 MalePredefinedInfo, FemalePredefinedInfo, PredefinedStyles, Images, MainToolBar, SecondaryToolBar, Hinter, HKCULocation, DataLocation, 

        HairFavouriteCheckedImage, HairFavouriteAnzeigePosition, HairFavouriteAnzeigeValue,
        ProjectButton, UserProfileButton, GroupsButton, ToolsButton, PrintButton, HelpButton, LiveUpdateButton, ExitButton, UndoButton, RedoButton, ApplyFilterButton, RemoveHairstyleButton,
        MinimizeButton, MaximizeButton, CloseButton,ProjectPanel, GroupsPanel, ToolsPanel, Panel3D, PrintPanel,OptionsPanel, SlidePanels, StartAssistantButton, LayersButton, SnapshotButton, ZoomButton, CenterButton, MoveButton, RotateButton,
        ProgramLogo, ProgramIcon, AssistantLogo, ToolBarLogo, Background3D, WindowBackground, DialogBackground, BackButton, NextButton,
        ContourHandGripCursor, ContourHandUpCursor, PreviewHandFlatCursor, PreviewHandGrabCursor, BrushCursor, CleanerCursor,
        ColorizerCursor, CombCursor, DiffuseCursor, DropperCursor, FillCursor, FreeFormerCursor, ScissorCursor, ShineCursor, ZoomCursor, CrossCursor, SizeAllCursor, SizeNWSECursor, SizeNSCursor, SizeNESWCursor, SizeWECursor, HandCursor, WaitCursor, DefaultCursor,
 EmailSubject, PdfFileName,
 
 CreateButton,
        OpenButton, SaveButton, SaveAsButton, OpenPhoto, 
        ImportFromTWAINButton, ImportFromCameraButton, ExportToFileButton, ExportAsPartButton, ProjectPageHeader, ProjectPageInfo, ProjectPageProject, ProjectPageFoto, GeneralTab, NavigationTab,

 /// <summary>
 /// ApiKey and Secret are keys for configuration entries. Only the key names live here, never their
 /// values.
 /// </summary>
 HairStylesTab, ModificatorsTab, InternetError, Facebook, FacebookButton, ApiKey, Secret, FacebookMenu, FacebookOkButton, FacebookCancelButton, FacebookHeaderLabel, 
 FacebookUsedActive, FacebookUsedAll, FacebookNewAlbum, FacebookExistAlbum, FacebookName, FacebookDescription, FacebookAlbumName, FacebookAlbumSelect, FacebookErrLoad, FacebookCancel,

 /// <summary>
 /// The Picasa group mirrors the Facebook group member for member. Keep the two lists matched when
 /// adding to either.
 /// </summary>
 Picasa, PicasaButton, PicasaOkButton, PicasaCancelButton, PicasaHeaderLabel, PicasaUsedActive, PicasaUsedAll, PicasaNewAlbum, PicasaExistAlbum, PicasaName, PicasaDescription, 
 PicasaAlbumName, PicasaAlbumSelect, PicasaErrLoad, PicasaCancel,

 PicasaUserError,

Twitter, TwitterButton, TwitterUserError, TwitterErrLoad,

 LogInHeaderLabel, LogInUsername, LogInPassword, LogInOkButton, LogInCancelButton,

Face3DButton, Side3DButton, Clear3DButton, Move3DButton, Zoom3DButton, D3DButton, UpButton, DownButton, LeftButton, RightButton, ZoomInButton, ZoomOutButton, MakePhotoButton, BrowsButton,

        EyesButton, NoseButton, EarsButton, LipsButton, FaceButton, Reset3DButton, MaleButton, FemaleButton, BindEyesButton, BindLipsButton, BindPartInfoButton, BindSaveButton,

        /// <summary>
        /// Keys for the print wizard's pages and buttons.
        /// </summary>
        PrintWizardStartImage, PrintWizardStartTitle, PrintWizardStartHeader, PrintWizardStartContinue,
        PrintWizardFinishImage, PrintWizardFinishTitle, PrinterInstallButton, PrintOptionsButton, PrintLogoOptionsButton, PrintRunProgramm, 
        PrintBrowseButton, CurrentImageButton, PrintAllImagesButton, PrintNoFaceButton, PrintSelectAllButton, PrintUnselectAllButton, FromSelectedCatalogButton, 
 HowPrinterLabel, SelectPaperLabel, PrintLogoImageCheck, PrintRecommendationsCheck, InstallPrinterLabel, ImageLabel, PrintTemplates, PrintNumOfCopiesLabel, PrintPaperLabel, PrintCurPageLabel,
 PrintWizardTemplatesHeader, PrintWizardBackButton, PrintWizardNextButton,

 PrintWizardCancelButton, PrintWizardPopupButton, PrintWizardPrintButton, PrintWizardEmailButton, PrintWizardSavePdfButton, PrintWizardFinishButton, HinterActiveTime, SaveProjectWithSnapshots, RunWizardAtStart,

 GradientSwitch, NumberOfFrames, AnimationImage, LogoFile, AddLogoToInterface, LogoBrowseButton, LogoAlignment, LogoPlacement,

        Groups, Thumbs, ComboBox, ComboBoxBackground, Checkbox, Checker, Radiobox, Radio, TextStyle, WizardHeaderTextStyle, DetailTumbBoxTextStyle, Edit, ThumbsView, 

        GroupsButtonDown, GroupsButtonUp, ShowContoursButton, ApplyMakeupButton, RemoveMakeupButton, ShineScroll, IntensityScroll, ThickScroll,
        FilterColorsByColorType, ColorLabel, PaletteLabel, HairColorColorSelector, IconPictureContainer, HairColorApplyButton, HairColorRemoveButton, SkinRenderColorSelector, EyelashesColorSelector,
        EyebrowColorSelector, EyeshadeColorSelector, RougeColorSelector, PomadeColorSelector, LipsOutlineColorSelector,

        Point, HairsTab, HairsTabHeader, MakeupTab, MakeupTabHeader, AccessoriesTab, AccessoriesTabHeader, StylesTab, StylesTabHeader, SaveAsStyleButton, SaveAsPartButton, ReplacePartButton, SaveNewPartDialog, NoTemplateWarning, IsNotTeplateWarning,
 ClearSelectedColors, ColorizerPalleteLabel, ColorizerColorLabel, AmountColorizerSliderLabel, TransparentColorizerLabel, FilterLoadMaskDialog, TitleLoadMaskDialog, ColorizerHair1ColorName, ColorizerHair2ColorName, ColorizerHair3ColorName,
 ColorizerHairAnpassenBtn, ColorizerHairDropperBtn, ColorizerHairCheckBox, UsedColorizeColorAfterStandartColor,

 HairFormTab, HairColorTab, HairColorTabTabHeader, ColorizeHairText, ColorizerSliderText, SliderEraseText,
        PaintTab, PaintTabHeader, SliderBrushText, SliderSmartEraserText, SliderDeffuseText,

 FunTab, FunTabHeader, EyelineForm1, EyelineForm2, EyelineForm3, EyelineForm4,
        EyelashForm1, EyelashForm2, EyelashForm3, EyelashForm4, EyelashForm5, EyelashForm6,
        EyelidForm1, EyelidForm2, EyelidForm3, EyelidForm4, EyelidForm5, EyelidForm6,
        BindingToolsTab, ColoursToolsTab, PaintingToolsTab, HairToolsTab, EffectsTab,

        /// <summary>
        /// The file filter keys are for the standard Windows Forms file dialogs. Their values must
        /// keep the dialogs' "text|pattern" form.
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
        Direct3DFailedWarning, SnapshotLoadWarning, Hair3DNotFoundWarning, ScreenResolutionWarning, ScreenDialog, LoadDescription01, LoadDescription0, LoadDescription1,
        /// <summary>
        /// LoadDescription01 and LoadDescription0 are two separate members, so each takes its own
        /// number.
        /// </summary>
        LoadDescription2, LoadDescription3, LoadDescription4, LoadDescription5, LoadDescription6, WorkAreaBackGroundImage,// From here program only messages

        BringToFrontMenu, SendToBackMenu, BringToUpMenu, SendToDownMenu, CutMenu, CopyMenu, PasteMenu, DeleteMenu, AddToSnapshotMenu, ToggleToFrontMenu, ToggleToSideMenu, 
        MarkAsFotoMenu, DeleteSnapshotMenu, AddToFavourite, Properties,          // From here Right click menu
        RotateCloseButton,

        WaitDialog,

        ColourDialog, ColorCloseButton, TuneColorsButton, DefineColorButton, CancelColorButton, RedScroll, GreenScroll, BlueScroll, SaturationScroll, 
        HueScroll, BrightnessScroll, ContrastScroll, LayerTransparencyScroll, // From here colour dialog

        ColorPickerDialog, PickerBasicColors, PickerSelectedColor, PickerCustomColors, PickerOkButton, PickerCancelButton, PickerAddCustomButton, PickerCloseButton,
                PickerLumTraveler, PickerHue, PickerSaturation, PickerLuminescence, PickerRed, PickerGreen, PickerBlue,

        LogoOptionsDialog, LogoOkButton, LogoCancelButton, LogoColorButton, LogoCloseButton, LogoAboveText, HeaderPlacement, FooterPlacement, 
        FontStyleRegular, FontStyleBold, FontStyleItalic, FontStyleUnderline, FontStyleStrikeout, AlignLeft, AlignCenter, AlignRight,

        FilterDialog, FilterCloseButton, FilterByUserParams, FilterByColorType, FilterResetFilterButton, FilterByValueName, FilterByValueNameHint,
        PartInfoOkButton, PartInfoCancelButton, PartInfoApplyButton, PartInfoCloseButton, PartInfoHeader, FilterDialogHeader, FilterStylesHeader, PartInfoAllStyles,
 FotoDialogSideHeader, FotoDialogFrontHeader,FotoDialogCloseButton, LayerManagerHeaderText, LayerManagerUpButton, LayerManagerDownButton, LayerManagerFrontButton, 
 LayerManagerBackButton, LayerManagerDeleteButton, LayerManagerCloseButton, LayerManagerDeleteErr, OpenDialogTitleProject, SaveDialogTitleProject, OpenDialogTitlePart, 
 SaveDialogTitlePart, OpenDialogTitleImage, SaveDialogTitleImage, SaveWithSnapshotsCheckbox,

        MinLimitForLoadFoto, RecognitionMessage, PointUp, PointDown, PointLeft, PointRight, RecognitionLine, ExpandedPanel, CollapsedPanel, HeaderText, ButtonUp, ButtonDown,
        Separator, ScrollBar, TuneBack, TuneThumb, SnapshotBar, ScrollBarBackHor, ScrollBarBackVert, ScrollBarLeft, ScrollBarRight, ScrollBarThumbHorizontal, ScrollBarUp,
        ScrollBarDown, ScrollBarThumbVertical, MessageBoxCloseButton, MessageBoxButton, MessageBoxWarning, MessageBoxInformation, MessageBoxQuestion, MessageBoxYes, MessageBoxNo,
        MessageBoxCancel, MessageBoxOk, ThumbBackImage, ThumbBackImageBig, StylesTumbBackImage, ProgressDialogCancelButton, ProgressBar, ProgressDialog,
        /// <summary>
        /// Part category keys. Undefined here and UndefinedValue further on are separate members
        /// with different numbers.
        /// </summary>
        Hair, Undefined, HairFemale, HairMale, HairChild, Beard, Access, Necklace, Eyelash, EarRing, Eyebrow, Eyeshade, Glasses, Hat, Lens, Lips, Rouge, 
        Tattoo, Eyeline, Styles, Access1, Access2, Access3, Access4, PhotoBackgrounds,

        /// <summary>
        /// Face_form through Sunburn_type keep their underscores. Enum.ToString returns them
        /// exactly as written.
        /// </summary>
        LocalPage, AdditionalPage, Style, StyleCategory, Region1Button, Region2Button, Region3Button, Face_form, Eyes_form, Lips_form, Hair_type, 
        Skin_color, Eyes_color, Hair_color, Lips_color, Sunburn_type, LipsOutline, Skin, Style1, Style2, Style3, HeadBrows, HeadEyes, HeadFace, HeadNose, 
        HeadEars, HeadLips, BrowOption, EyeOption, FaceOption, NoseOption, EarOption, LipsOption, PartInfoGender, PartInfoStyles, PartInfoTypes,
        PartInfoLength, PartInfoColors, PartInfoFringe, PartInfoBeardType, PartInfoBeardSize, StopImage, ColourThumbs,
// Here AssistantPage common views
        AdvancedButton, ResetButton, LayerBinderTool, EyeDefinerTool, LipsDefinerTool, BrushTool, DiffuserTool, ColorizeTool, MakeupEraseTool, StreakTool, EyeDropperTool, PaletteTool,
 ColorizeHairTool, ColorizeHairSample, ColorizeHairSampleMask, ColorizeHairBtnBorder, ColorizeHairBtnDownBorder, ColorizeHairBtnOverBorder, ColorizeHairBtnSelBorder,
 FreeFormerTool, CombTool, ScissorTool, EraseTool, DodgeTool, BindToEyes, BindToLips, BindUndefined, HairColorTool, BrandColor, SliderExamplePanel, SizeScroll,

        MakeupIntensityScroll, TransparencyScroll, ColorButton, ColorSelector, ThicknessScroll, WeightScroll, DegreeScroll, CyclesScroll, FadeScroll, ExposureScroll, 
        ApplyButton, DropperButton, EyesBindButton, LipsBindButton, BindEyesSymbol, BindLipsSymbol, BindPointsSymbol, BindZoomSymbol, BindCenterSymbol, EffectShineSymbol,

 RotatorRightLabel, RotatorLeftLabel, RotatorFreeLabel, RotatorAllLayersLabel, BackgroundLabel, BlurEffect, SharpenEffect, JitterEffect, SparkleEffect, GrayscaleEffect, BackgroundChangeEffect,
 Background, BackgroundRemoveButton, BackgroundShowContoursButton,

 // Here AssistantPage specific views

 Templates, TemplateSize, LayerManThumbBack, BigImageDialogCorner, BigImageDialogLine, SnapShotImageBox,

 /// <summary>
 /// Keys for the face marker and user profile pages of the assistant.
 /// </summary>
 MarkerAssistant, MarkerPageSampleImage, MarkerPageHeader, MarkerPageInfo, MarkerPageInfoSetPoints, RecognizeButton, MarkerPageSetPointsPicture, UPFaceTypePageHeader, 

 UPColorTypePageHeader, UPColorTypePageIknow, UPColorTypePageIknowColorType, UPColorTypePageSkipStep, PictureChangeButton, PictureChangeHeader, PictureChangeInfo, PictureChangePagePicture, 

 MarkerEditSymbol, MarkerEditInfo, MarkerEditHeader, AssisMultipartPages, 

 AssistantWizard, AssistantWizardBackButton, AssistantWizardNextButton,

 AssistantWizardCancelButton, AssistantWizardFinishButton, AssisEyesLevelButton, AssisLipsLevelButton, AssisLoadPhotoButton, AssisClearEditorButton, AssisPhotoHeader,

        AssisWizardStartImage, AssisSexPageFooter, AssisSexPageMale, AssisSexPageFemale, AssisSexPagePredefined, AssisSelectSize, AssisSelectType,

        AssisBindingHeader, AssisHairTypes, AssisHairSelectType, AssisHairSelectStyle, AssisHairSelectSize, AssisHairSelectColor, AssisHairSelectOption,

        MaleImage, FemaleImage, MultiPartGroup, AssisFinishSymbol, AssisFinishHeader,

        /// <summary>
        /// Attribute keys used to describe hairstyles and parts. They are not window elements.
        /// </summary>
        HairType, HairLength, HairOption, HairSubtype, Gender, Fringe, FaceType, Height, UndefinedValue,

 AccessorType, AccessorSize, AccessorThickness, EyelashType, LensType, RougeType, AssisStartPageHeader, AssisStartPageInfo, 

 AssisPageBeardTypes, AssisPageEyelidTypes, AssisPageEarRingsTypes, AssisPageEyeBrowTypes, AssisPageEyeLashTypes, AssisPageEyeShadeTypes, 

 AssisPageAccesorTypes, AssisPageHatsTypes, AssisPageLensTypes, AssisPageLipsTypes, AssisPageNeckLacesTypes, AssisPageRougeTypes, AssisPageGlassesTypes,

 MalePredefined, FemalePredefined, UPHeader, UPInformation,UPUserName, UPMaleImage, UPFemaleImage, UPMale, UPFemale, UPChild, UPEditInfo, UPEditHeader, UPEditContoursButton, UPEditFaceButton,

 UPEditColorsButton, UPGotoPrintButton, UPAddRecommendationsButton, UPAddRecommendationsLink, UPSTHeader, UPSTColorType, UPOtherRecommendations, Wiz3DBackButton,

 Wiz3DNextButton, Wiz3DCloseButton, Wiz3DFinishButton,

 /// <summary>
 /// Header and text keys for each page of the front and side 3D wizards, in page order.
 /// </summary>
 WizFrontGeneralSymbol, WizFrontHeaderStartPage, WizFrontHeaderHadPage, WizFrontTextHadPage, WizFrontHeaderLeftEyePage, WizFrontTextLeftEyePage,

 WizFrontHeaderRightEyePage, WizFrontTextRightEyePage, WizFrontHeaderLeftEarPage, WizFrontTextLeftEarPage, WizFrontHeaderRightEarPage, WizFrontTextRightEarPage,

 WizFrontHeaderNosePage, WizFrontTextNosePage, WizFrontHeaderMouthPage, WizFrontTextMouthPage, 

 WizSideGeneralSymbol, WizSideHeaderStartPage, WizSideHeaderHadPage, WizSideTextHadPage, WizSideHeaderEarPage, WizSideTextEarPage, WizSideHeaderNosePage, 

 WizSideTextNosePage, WizSideHeaderNostrilPage, WizSideTextNostrilPage, WizSideHeaderEyePage, WizSideTextEyePage,

 VerticalItem, HorizontalItem, ParamValue, SavePartDialog, PartIdLabel, PartTypeLabel, GenderLabel, UserParameterLabel, PartInfoText, SaveStyleDialog, StyleIdLabel, StyleNameLabel,
 StylePreviewLabel, StyleColorTypeLabel, StyleInfoText, SavePartCloseButton, SaveStyleCloseButton, PropertyLabel, SavePropertyButton,
        NewBtn, LoadBtn, SaveBtn, OptionsBtn, ExitBtn,
 DragDropDisabledWarning,

 /// <summary>
 /// Closing keys for registry and path settings. The safest place to add new keys is after
 /// HKeyLocalMachine, because that leaves the numbers of all earlier members unchanged.
 /// </summary>
 RandomLinks, RegisterPath, RegisterError,
 AdministrativeSave,
 ExcludeReiterationName,
 MyPartsPath,
 HKeyLocalMachine
    }
}
