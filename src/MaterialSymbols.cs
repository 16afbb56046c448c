/*
 * Builds MaterialSymbol values from fixed lowercase strings and exposes each one as a static
 * property of MaterialSymbols. No property stores its result: every read runs the target-typed
 * constructor again with the same literal, so none of these properties has a backing field and
 * nothing is shared between reads or callers. Each property name comes from its string by
 * splitting on underscores and capitalizing the first character of each piece. The entries follow
 * the ordinal order of their strings.
 */
namespace SELVILOR.MuiBlazor;

public static partial class MaterialSymbols
{
    /// <summary>
    /// The target-typed new takes its type from the declared property type, so every entry depends
    /// on MaterialSymbol having a constructor that accepts a single string. Worked naming example:
    /// swap_horizontal_circle splits into swap, horizontal and circle, which gives
    /// SwapHorizontalCircle.
    /// </summary>
    public static MaterialSymbol SwapHorizontalCircle { get => new("swap_horizontal_circle"); }
    /// <summary>
    /// The name keeps the abbreviation vert exactly as the string has it, because the string is the
    /// source of the name. Nothing checks that strings are unique: two properties could pass the
    /// same literal without a compiler error, but a repeated property name would not compile.
    /// </summary>
    public static MaterialSymbol SwapVert { get => new("swap_vert"); }
    public static MaterialSymbol SwapVerticalCircle { get => new("swap_vertical_circle"); }
    public static MaterialSymbol Sweep { get => new("sweep"); }
    public static MaterialSymbol Swipe { get => new("swipe"); }
    public static MaterialSymbol SwipeDown { get => new("swipe_down"); }
    /// <summary>
    /// A suffix such as _alt adds one more piece to the string and one more capitalized word to the
    /// name, so swipe_down_alt becomes SwipeDownAlt beside SwipeDown.
    /// </summary>
    public static MaterialSymbol SwipeDownAlt { get => new("swipe_down_alt"); }
    public static MaterialSymbol SwipeLeft { get => new("swipe_left"); }
    public static MaterialSymbol SwipeLeftAlt { get => new("swipe_left_alt"); }
    public static MaterialSymbol SwipeRight { get => new("swipe_right"); }
    public static MaterialSymbol SwipeRightAlt { get => new("swipe_right_alt"); }
    public static MaterialSymbol SwipeUp { get => new("swipe_up"); }
    public static MaterialSymbol SwipeUpAlt { get => new("swipe_up_alt"); }
    public static MaterialSymbol SwipeVertical { get => new("swipe_vertical"); }
    /// <summary>
    /// Switch does not clash with the C# keyword switch, because keywords are lowercase and
    /// identifiers are case-sensitive. The same holds for Try further down.
    /// </summary>
    public static MaterialSymbol Switch { get => new("switch"); }
    public static MaterialSymbol SwitchAccess { get => new("switch_access"); }
    /// <summary>
    /// A digit piece passes through capitalization unchanged, so switch_access_2 becomes
    /// SwitchAccess2. The underscore before the digit disappears, so the name alone cannot tell you
    /// whether the string had one there.
    /// </summary>
    public static MaterialSymbol SwitchAccess2 { get => new("switch_access_2"); }
    public static MaterialSymbol SwitchAccessShortcut { get => new("switch_access_shortcut"); }
    public static MaterialSymbol SwitchAccessShortcutAdd { get => new("switch_access_shortcut_add"); }
    public static MaterialSymbol SwitchAccount { get => new("switch_account"); }
    public static MaterialSymbol SwitchCamera { get => new("switch_camera"); }
    public static MaterialSymbol SwitchLeft { get => new("switch_left"); }
    public static MaterialSymbol SwitchRight { get => new("switch_right"); }
    public static MaterialSymbol SwitchVideo { get => new("switch_video"); }
    /// <summary>
    /// Ordinal order puts switches after switch_video. At the seventh character, underscore (0x5F)
    /// sorts before the letter e (0x65), so every switch_ entry comes before it.
    /// </summary>
    public static MaterialSymbol Switches { get => new("switches"); }
    public static MaterialSymbol SwordRose { get => new("sword_rose"); }
    public static MaterialSymbol Swords { get => new("swords"); }
    public static MaterialSymbol Symptoms { get => new("symptoms"); }
    public static MaterialSymbol Synagogue { get => new("synagogue"); }
    public static MaterialSymbol Sync { get => new("sync"); }
    public static MaterialSymbol SyncAlt { get => new("sync_alt"); }
    public static MaterialSymbol SyncDisabled { get => new("sync_disabled"); }
    public static MaterialSymbol SyncLock { get => new("sync_lock"); }
    public static MaterialSymbol SyncProblem { get => new("sync_problem"); }
    public static MaterialSymbol SyncSavedLocally { get => new("sync_saved_locally"); }
    public static MaterialSymbol Syringe { get => new("syringe"); }
    public static MaterialSymbol SystemSecurityUpdate { get => new("system_security_update"); }
    public static MaterialSymbol SystemSecurityUpdateGood { get => new("system_security_update_good"); }
    public static MaterialSymbol SystemSecurityUpdateWarning { get => new("system_security_update_warning"); }
    public static MaterialSymbol SystemUpdate { get => new("system_update"); }
    public static MaterialSymbol SystemUpdateAlt { get => new("system_update_alt"); }
    /// <summary>
    /// Tab and all the tab_ strings come before table for the same reason: at the fourth character,
    /// underscore sorts before l.
    /// </summary>
    public static MaterialSymbol Tab { get => new("tab"); }
    public static MaterialSymbol TabClose { get => new("tab_close"); }
    public static MaterialSymbol TabCloseRight { get => new("tab_close_right"); }
    public static MaterialSymbol TabDuplicate { get => new("tab_duplicate"); }
    public static MaterialSymbol TabGroup { get => new("tab_group"); }
    public static MaterialSymbol TabMove { get => new("tab_move"); }
    public static MaterialSymbol TabNewRight { get => new("tab_new_right"); }
    public static MaterialSymbol TabRecent { get => new("tab_recent"); }
    public static MaterialSymbol TabUnselected { get => new("tab_unselected"); }
    public static MaterialSymbol Table { get => new("table"); }
    public static MaterialSymbol TableBar { get => new("table_bar"); }
    public static MaterialSymbol TableChart { get => new("table_chart"); }
    public static MaterialSymbol TableChartView { get => new("table_chart_view"); }
    public static MaterialSymbol TableLamp { get => new("table_lamp"); }
    public static MaterialSymbol TableRestaurant { get => new("table_restaurant"); }
    public static MaterialSymbol TableRows { get => new("table_rows"); }
    public static MaterialSymbol TableRowsNarrow { get => new("table_rows_narrow"); }
    public static MaterialSymbol TableView { get => new("table_view"); }
    public static MaterialSymbol Tablet { get => new("tablet"); }
    public static MaterialSymbol TabletAndroid { get => new("tablet_android"); }
    public static MaterialSymbol TabletMac { get => new("tablet_mac"); }
    /// <summary>
    /// tabs comes after tablet_mac even though it is shorter, because the comparison is decided at
    /// the fourth character, where l comes before s.
    /// </summary>
    public static MaterialSymbol Tabs { get => new("tabs"); }
    public static MaterialSymbol Tactic { get => new("tactic"); }
    public static MaterialSymbol Tag { get => new("tag"); }
    public static MaterialSymbol TagFaces { get => new("tag_faces"); }
    public static MaterialSymbol TakeoutDining { get => new("takeout_dining"); }
    public static MaterialSymbol TamperDetectionOff { get => new("tamper_detection_off"); }
    public static MaterialSymbol TamperDetectionOn { get => new("tamper_detection_on"); }
    public static MaterialSymbol TapAndPlay { get => new("tap_and_play"); }
    public static MaterialSymbol Tapas { get => new("tapas"); }
    public static MaterialSymbol Target { get => new("target"); }
    /// <summary>
    /// Inside this class, an expression that uses the bare name Task binds to this property, so a
    /// call such as Task.Run written here would fail to bind to the library type. Type positions,
    /// such as a return type, still resolve to System.Threading.Tasks.Task.
    /// </summary>
    public static MaterialSymbol Task { get => new("task"); }
    public static MaterialSymbol TaskAlt { get => new("task_alt"); }
    public static MaterialSymbol Taunt { get => new("taunt"); }
    public static MaterialSymbol TaxiAlert { get => new("taxi_alert"); }
    public static MaterialSymbol TeamDashboard { get => new("team_dashboard"); }
    public static MaterialSymbol TempPreferencesCustom { get => new("temp_preferences_custom"); }
    public static MaterialSymbol TempPreferencesEco { get => new("temp_preferences_eco"); }
    public static MaterialSymbol TempleBuddhist { get => new("temple_buddhist"); }
    public static MaterialSymbol TempleHindu { get => new("temple_hindu"); }
    public static MaterialSymbol Tenancy { get => new("tenancy"); }
    public static MaterialSymbol Terminal { get => new("terminal"); }
    public static MaterialSymbol Terrain { get => new("terrain"); }
    public static MaterialSymbol TextAd { get => new("text_ad"); }
    public static MaterialSymbol TextDecrease { get => new("text_decrease"); }
    public static MaterialSymbol TextFields { get => new("text_fields"); }
    public static MaterialSymbol TextFieldsAlt { get => new("text_fields_alt"); }
    public static MaterialSymbol TextFormat { get => new("text_format"); }
    public static MaterialSymbol TextIncrease { get => new("text_increase"); }
    public static MaterialSymbol TextRotateUp { get => new("text_rotate_up"); }
    public static MaterialSymbol TextRotateVertical { get => new("text_rotate_vertical"); }
    /// <summary>
    /// angledown is a single piece in the string, so it stays a single capitalized word, Angledown,
    /// not AngleDown. Names follow underscores only, never word boundaries inside a piece.
    /// </summary>
    public static MaterialSymbol TextRotationAngledown { get => new("text_rotation_angledown"); }
    public static MaterialSymbol TextRotationAngleup { get => new("text_rotation_angleup"); }
    public static MaterialSymbol TextRotationDown { get => new("text_rotation_down"); }
    public static MaterialSymbol TextRotationNone { get => new("text_rotation_none"); }
    public static MaterialSymbol TextSelectEnd { get => new("text_select_end"); }
    public static MaterialSymbol TextSelectJumpToBeginning { get => new("text_select_jump_to_beginning"); }
    public static MaterialSymbol TextSelectJumpToEnd { get => new("text_select_jump_to_end"); }
    public static MaterialSymbol TextSelectMoveBackCharacter { get => new("text_select_move_back_character"); }
    public static MaterialSymbol TextSelectMoveBackWord { get => new("text_select_move_back_word"); }
    public static MaterialSymbol TextSelectMoveDown { get => new("text_select_move_down"); }
    public static MaterialSymbol TextSelectMoveForwardCharacter { get => new("text_select_move_forward_character"); }
    public static MaterialSymbol TextSelectMoveForwardWord { get => new("text_select_move_forward_word"); }
    public static MaterialSymbol TextSelectMoveUp { get => new("text_select_move_up"); }
    public static MaterialSymbol TextSelectStart { get => new("text_select_start"); }
    public static MaterialSymbol TextSnippet { get => new("text_snippet"); }
    public static MaterialSymbol TextToSpeech { get => new("text_to_speech"); }
    /// <summary>
    /// textsms has no underscore, so it yields the single word Textsms. It sorts after
    /// text_to_speech because, at the fifth character, underscore comes before s.
    /// </summary>
    public static MaterialSymbol Textsms { get => new("textsms"); }
    public static MaterialSymbol Texture { get => new("texture"); }
    public static MaterialSymbol TextureAdd { get => new("texture_add"); }
    public static MaterialSymbol TextureMinus { get => new("texture_minus"); }
    public static MaterialSymbol TheaterComedy { get => new("theater_comedy"); }
    public static MaterialSymbol Theaters { get => new("theaters"); }
    public static MaterialSymbol Thermometer { get => new("thermometer"); }
    public static MaterialSymbol ThermometerAdd { get => new("thermometer_add"); }
    public static MaterialSymbol ThermometerGain { get => new("thermometer_gain"); }
    public static MaterialSymbol ThermometerLoss { get => new("thermometer_loss"); }
    public static MaterialSymbol ThermometerMinus { get => new("thermometer_minus"); }
    public static MaterialSymbol Thermostat { get => new("thermostat"); }
    public static MaterialSymbol ThermostatAuto { get => new("thermostat_auto"); }
    public static MaterialSymbol ThermostatCarbon { get => new("thermostat_carbon"); }
    public static MaterialSymbol ThingsToDo { get => new("things_to_do"); }
    public static MaterialSymbol ThumbDown { get => new("thumb_down"); }
    public static MaterialSymbol ThumbDownAlt { get => new("thumb_down_alt"); }
    public static MaterialSymbol ThumbDownFilled { get => new("thumb_down_filled"); }
    public static MaterialSymbol ThumbDownOff { get => new("thumb_down_off"); }
    public static MaterialSymbol ThumbDownOffAlt { get => new("thumb_down_off_alt"); }
    public static MaterialSymbol ThumbUp { get => new("thumb_up"); }
    public static MaterialSymbol ThumbUpAlt { get => new("thumb_up_alt"); }
    public static MaterialSymbol ThumbUpFilled { get => new("thumb_up_filled"); }
    public static MaterialSymbol ThumbUpOff { get => new("thumb_up_off"); }
    public static MaterialSymbol ThumbUpOffAlt { get => new("thumb_up_off_alt"); }
    public static MaterialSymbol ThumbnailBar { get => new("thumbnail_bar"); }
    /// <summary>
    /// thumbs_up_down comes after thumbnail_bar because, at the sixth character, n comes before s.
    /// </summary>
    public static MaterialSymbol ThumbsUpDown { get => new("thumbs_up_down"); }
    public static MaterialSymbol Thunderstorm { get => new("thunderstorm"); }
    public static MaterialSymbol Tibia { get => new("tibia"); }
    public static MaterialSymbol TibiaAlt { get => new("tibia_alt"); }
    public static MaterialSymbol TimeAuto { get => new("time_auto"); }
    public static MaterialSymbol TimeToLeave { get => new("time_to_leave"); }
    public static MaterialSymbol Timelapse { get => new("timelapse"); }
    public static MaterialSymbol Timeline { get => new("timeline"); }
    /// <summary>
    /// Timer behaves like Task above: inside this class, a bare Timer in an expression binds to
    /// this property rather than to a timer type from the libraries.
    /// </summary>
    public static MaterialSymbol Timer { get => new("timer"); }
    /// <summary>
    /// Ordinal comparison reads digits one character at a time, so timer_10 comes before timer_3:
    /// at the seventh character, 1 is compared with 3.
    /// </summary>
    public static MaterialSymbol Timer10 { get => new("timer_10"); }
    /// <summary>
    /// timer_10_alt_1 splits into timer, 10, alt and 1, with each digit piece kept as it is, which
    /// gives Timer10Alt1. Reading the name back does not reveal where the underscores were.
    /// </summary>
    public static MaterialSymbol Timer10Alt1 { get => new("timer_10_alt_1"); }
    public static MaterialSymbol Timer10Select { get => new("timer_10_select"); }
    public static MaterialSymbol Timer3 { get => new("timer_3"); }
    public static MaterialSymbol Timer3Alt1 { get => new("timer_3_alt_1"); }
    public static MaterialSymbol Timer3Select { get => new("timer_3_select"); }
    /// <summary>
    /// timer_off follows the numbered timers because the digits 1 and 3 sort below the letter o in
    /// ordinal comparison.
    /// </summary>
    public static MaterialSymbol TimerOff { get => new("timer_off"); }
    public static MaterialSymbol TipsAndUpdates { get => new("tips_and_updates"); }
    public static MaterialSymbol TireRepair { get => new("tire_repair"); }
    public static MaterialSymbol Title { get => new("title"); }
    public static MaterialSymbol Toast { get => new("toast"); }
    public static MaterialSymbol Toc { get => new("toc"); }
    public static MaterialSymbol Today { get => new("today"); }
    public static MaterialSymbol ToggleOff { get => new("toggle_off"); }
    public static MaterialSymbol ToggleOn { get => new("toggle_on"); }
    public static MaterialSymbol Token { get => new("token"); }
    public static MaterialSymbol Toll { get => new("toll"); }
    public static MaterialSymbol Tonality { get => new("tonality"); }
    public static MaterialSymbol Toolbar { get => new("toolbar"); }
    public static MaterialSymbol ToolsFlatHead { get => new("tools_flat_head"); }
    public static MaterialSymbol ToolsInstallationKit { get => new("tools_installation_kit"); }
    public static MaterialSymbol ToolsLadder { get => new("tools_ladder"); }
    public static MaterialSymbol ToolsLevel { get => new("tools_level"); }
    public static MaterialSymbol ToolsPhillips { get => new("tools_phillips"); }
    public static MaterialSymbol ToolsPliersWireStripper { get => new("tools_pliers_wire_stripper"); }
    public static MaterialSymbol ToolsPowerDrill { get => new("tools_power_drill"); }
    public static MaterialSymbol ToolsWrench { get => new("tools_wrench"); }
    public static MaterialSymbol Tooltip { get => new("tooltip"); }
    public static MaterialSymbol TopPanelClose { get => new("top_panel_close"); }
    public static MaterialSymbol TopPanelOpen { get => new("top_panel_open"); }
    public static MaterialSymbol Topic { get => new("topic"); }
    public static MaterialSymbol Tornado { get => new("tornado"); }
    public static MaterialSymbol TotalDissolvedSolids { get => new("total_dissolved_solids"); }
    public static MaterialSymbol TouchApp { get => new("touch_app"); }
    public static MaterialSymbol TouchpadMouse { get => new("touchpad_mouse"); }
    public static MaterialSymbol Tour { get => new("tour"); }
    public static MaterialSymbol Toys { get => new("toys"); }
    public static MaterialSymbol ToysAndGames { get => new("toys_and_games"); }
    public static MaterialSymbol ToysFan { get => new("toys_fan"); }
    public static MaterialSymbol TrackChanges { get => new("track_changes"); }
    public static MaterialSymbol Traffic { get => new("traffic"); }
    public static MaterialSymbol TrailLength { get => new("trail_length"); }
    public static MaterialSymbol TrailLengthMedium { get => new("trail_length_medium"); }
    public static MaterialSymbol TrailLengthShort { get => new("trail_length_short"); }
    public static MaterialSymbol Train { get => new("train"); }
    public static MaterialSymbol Tram { get => new("tram"); }
    public static MaterialSymbol Transcribe { get => new("transcribe"); }
    /// <summary>
    /// The one-letter piece a becomes A, so transfer_within_a_station gives TransferWithinAStation,
    /// with two capitals in a row.
    /// </summary>
    public static MaterialSymbol TransferWithinAStation { get => new("transfer_within_a_station"); }
    public static MaterialSymbol Transform { get => new("transform"); }
    public static MaterialSymbol Transgender { get => new("transgender"); }
    /// <summary>
    /// enterexit is one piece, like angledown above, so the name is TransitEnterexit and not
    /// TransitEnterExit.
    /// </summary>
    public static MaterialSymbol TransitEnterexit { get => new("transit_enterexit"); }
    public static MaterialSymbol TransitionChop { get => new("transition_chop"); }
    public static MaterialSymbol TransitionDissolve { get => new("transition_dissolve"); }
    public static MaterialSymbol TransitionFade { get => new("transition_fade"); }
    public static MaterialSymbol TransitionPush { get => new("transition_push"); }
    public static MaterialSymbol TransitionSlide { get => new("transition_slide"); }
    public static MaterialSymbol Translate { get => new("translate"); }
    public static MaterialSymbol Transportation { get => new("transportation"); }
    public static MaterialSymbol Travel { get => new("travel"); }
    public static MaterialSymbol TravelExplore { get => new("travel_explore"); }
    public static MaterialSymbol TravelLuggageAndBags { get => new("travel_luggage_and_bags"); }
    public static MaterialSymbol TrendingDown { get => new("trending_down"); }
    public static MaterialSymbol TrendingFlat { get => new("trending_flat"); }
    public static MaterialSymbol TrendingUp { get => new("trending_up"); }
    public static MaterialSymbol Trip { get => new("trip"); }
    public static MaterialSymbol TripOrigin { get => new("trip_origin"); }
    public static MaterialSymbol Trolley { get => new("trolley"); }
    public static MaterialSymbol Trophy { get => new("trophy"); }
    public static MaterialSymbol Troubleshoot { get => new("troubleshoot"); }
    /// <summary>
    /// Try is a legal identifier because the keyword try is lowercase. It sorts after troubleshoot
    /// because, at the fourth character, o comes before y.
    /// </summary>
    public static MaterialSymbol Try { get => new("try"); }
    public static MaterialSymbol Tsunami { get => new("tsunami"); }
    public static MaterialSymbol Tsv { get => new("tsv"); }
    public static MaterialSymbol Tty { get => new("tty"); }
    public static MaterialSymbol Tune { get => new("tune"); }
    public static MaterialSymbol Tungsten { get => new("tungsten"); }
    public static MaterialSymbol TurnLeft { get => new("turn_left"); }
    public static MaterialSymbol TurnRight { get => new("turn_right"); }
    public static MaterialSymbol TurnSharpLeft { get => new("turn_sharp_left"); }
    public static MaterialSymbol TurnSharpRight { get => new("turn_sharp_right"); }
    public static MaterialSymbol TurnSlightLeft { get => new("turn_slight_left"); }
    public static MaterialSymbol TurnSlightRight { get => new("turn_slight_right"); }
    public static MaterialSymbol TurnedIn { get => new("turned_in"); }
    public static MaterialSymbol TurnedInNot { get => new("turned_in_not"); }
    /// <summary>
    /// tv comes after turned_in_not because, at the second character, u comes before v. Every tv_
    /// entry then follows tv itself, because tv is a prefix of them.
    /// </summary>
    public static MaterialSymbol Tv { get => new("tv"); }
    public static MaterialSymbol TvGen { get => new("tv_gen"); }
    public static MaterialSymbol TvGuide { get => new("tv_guide"); }
    public static MaterialSymbol TvOff { get => new("tv_off"); }
    public static MaterialSymbol TvOptionsEditChannels { get => new("tv_options_edit_channels"); }
    public static MaterialSymbol TvOptionsInputSettings { get => new("tv_options_input_settings"); }
    public static MaterialSymbol TvRemote { get => new("tv_remote"); }
    /// <summary>
    /// signin is one piece in the string, so the name is TvSignin and not TvSignIn.
    /// </summary>
    public static MaterialSymbol TvSignin { get => new("tv_signin"); }
    public static MaterialSymbol TvWithAssistant { get => new("tv_with_assistant"); }
    public static MaterialSymbol TwoPager { get => new("two_pager"); }
    public static MaterialSymbol TwoWheeler { get => new("two_wheeler"); }
    public static MaterialSymbol TypeSpecimen { get => new("type_specimen"); }
    /// <summary>
    /// A one-letter first piece gives two adjacent capitals: u_turn_left becomes UTurnLeft. It
    /// sorts before ulna_radius because, at the second character, underscore comes before l.
    /// </summary>
    public static MaterialSymbol UTurnLeft { get => new("u_turn_left"); }
    public static MaterialSymbol UTurnRight { get => new("u_turn_right"); }
    public static MaterialSymbol UlnaRadius { get => new("ulna_radius"); }
    public static MaterialSymbol UlnaRadiusAlt { get => new("ulna_radius_alt"); }
    public static MaterialSymbol Umbrella { get => new("umbrella"); }
    public static MaterialSymbol Unarchive { get => new("unarchive"); }
    public static MaterialSymbol Undo { get => new("undo"); }
    public static MaterialSymbol UnfoldLess { get => new("unfold_less"); }
    public static MaterialSymbol UnfoldLessDouble { get => new("unfold_less_double"); }
    public static MaterialSymbol UnfoldMore { get => new("unfold_more"); }
    public static MaterialSymbol UnfoldMoreDouble { get => new("unfold_more_double"); }
    public static MaterialSymbol Ungroup { get => new("ungroup"); }
    public static MaterialSymbol UniversalCurrency { get => new("universal_currency"); }
    public static MaterialSymbol UniversalCurrencyAlt { get => new("universal_currency_alt"); }
    public static MaterialSymbol UniversalLocal { get => new("universal_local"); }
    /// <summary>
    /// unknown_2 and unknown_5 sort before unknown_document because digits come before letters, and
    /// their names keep the digits unchanged.
    /// </summary>
    public static MaterialSymbol Unknown2 { get => new("unknown_2"); }
    public static MaterialSymbol Unknown5 { get => new("unknown_5"); }
    public static MaterialSymbol UnknownDocument { get => new("unknown_document"); }
    public static MaterialSymbol UnknownMed { get => new("unknown_med"); }
    public static MaterialSymbol Unlicense { get => new("unlicense"); }
    public static MaterialSymbol Unpublished { get => new("unpublished"); }
    public static MaterialSymbol Unsubscribe { get => new("unsubscribe"); }
    public static MaterialSymbol Upcoming { get => new("upcoming"); }
    public static MaterialSymbol Update { get => new("update"); }
    public static MaterialSymbol UpdateDisabled { get => new("update_disabled"); }
    public static MaterialSymbol Upgrade { get => new("upgrade"); }
    public static MaterialSymbol Upload { get => new("upload"); }
    /// <summary>
    /// upload_2 sits between upload and upload_file. upload is a prefix of it, so upload sorts
    /// first, and at the eighth character 2 comes before f.
    /// </summary>
    public static MaterialSymbol Upload2 { get => new("upload_2"); }
    public static MaterialSymbol UploadFile { get => new("upload_file"); }
    public static MaterialSymbol Urology { get => new("urology"); }
    public static MaterialSymbol Usb { get => new("usb"); }
    public static MaterialSymbol UsbOff { get => new("usb_off"); }
    public static MaterialSymbol UserAttributes { get => new("user_attributes"); }
    public static MaterialSymbol Vaccines { get => new("vaccines"); }
    /// <summary>
    /// warning follows vaccines in ordinal order. An entry whose string falls between them would go
    /// between these two lines to keep the order the list follows.
    /// </summary>
    public static MaterialSymbol Warning { get => new("warning"); }
}
