#pragma warning disable 1591

namespace DallaVik.Droid.UI
{
	public partial class Resource
	{
		
		public partial class Animation
		{
			
			/// <summary>
			/// These are C# constants, so each value is copied into the code that reads it when
			/// that code is compiled. Code that uses a changed value must be recompiled to see the
			/// change.
			/// </summary>
			public const int fab_rotate_backward = 2131099648;
			public const int fab_rotate_forward = 2131099649;
			public const int slide_in_left = 2131099650;
			public const int slide_in_right = 2131099651;
			public const int slide_out_left = 2131099652;
			public const int slide_out_right = 2131099653;
			
			/// <summary>
			/// Runs once, when the runtime first initializes this type, and calls the
			/// Xamarin.Android runtime's ResourceIdManager.UpdateIdValues.
			/// </summary>
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Private, so nobody can create an instance; the class exists only to hold its static
			/// IDs.
			/// </summary>
			private Animation()
			{
			}
		}
		
		public partial class Array
		{
			
			/// <summary>
			/// Sole array-resource ID in this class.
			/// </summary>
			public const int preloaded_fonts = 2131165184;
			
			static Array()
			{
				// Same type-initialization call as in Animation.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Private, so nobody can create an instance.
			/// </summary>
			private Array()
			{
			}
		}
		
		public partial class Color
		{
			
			/// <summary>
			/// Because this class is nested in Resource and named Color, code outside Resource must
			/// write Resource.Color. ArticlePreviewAdapter does this, and there the plain name
			/// Color means Android.Graphics.Color. The same holds for Array and String, which share
			/// names with System types.
			/// </summary>
			public const int AU_Blue = 2131558580;
			public const int AU_Red = 2131558581;
			public const int C_707070 = 2131558582;
			public const int C_Error_BG = 2131558583;
			public const int C_Error_TXT = 2131558584;
			public const int C_FFCC00 = 2131558585;
			public const int C_Info_BG = 2131558586;
			public const int C_Info_TXT = 2131558587;
			public const int C_Success_BG = 2131558588;
			public const int C_Success_TXT = 2131558589;
			public const int blackText = 2131558590;
			public const int bright_gray = 2131558591;
			public const int charade = 2131558592;
			public const int darkGreenText = 2131558593;
			public const int dc_blue = 2131558594;
			public const int dc_darkest_gray = 2131558595;
			/// <summary>
			/// ArticlePreviewAdapter resolves this with ContextCompat.GetColor to tint the
			/// favourite icon of articles that are not favourites.
			/// </summary>
			public const int dc_light_gray = 2131558596;
			public const int defaultFavouriteQuote = 2131558597;
			public const int failRed = 2131558598;
			/// <summary>
			/// ArticlePreviewAdapter resolves this with ContextCompat.GetColor to tint the
			/// favourite icon of favourite articles.
			/// </summary>
			public const int favourite_tint = 2131558599;
			public const int graph_data_label = 2131558600;
			public const int graph_faint_grid = 2131558601;
			public const int grayPlaceholder = 2131558602;
			public const int green = 2131558603;
			public const int iconSelectedColorPink = 2131558604;
			public const int iconUnselectedColor = 2131558605;
			public const int red = 2131558606;
			public const int successButtonText = 2131558607;
			public const int successGreen = 2131558608;
			public const int text_black = 2131558609;
			public const int text_color = 2131558610;
			public const int vermillion = 2131558611;
			public const int warningButtonText = 2131558612;
			public const int white = 2131558613;
		}
		
		public partial class Dimension
		{
			
			/// <summary>
			/// Dimension IDs are not sizes in themselves; code turns them into pixel sizes at run
			/// time with Resources.GetDimension.
			/// </summary>
			public const int card_view_corner_radius = 2131362162;
			public const int circleBorderWidth = 2131362163;
			public const int content_tags_side_padding = 2131362164;
			public const int content_tags_top_bottom_padding = 2131362165;
			public const int dashboardlayoutitemheight = 2131362166;
			public const int defaultpaddingandmarginsmall = 2131362167;
			/// <summary>
			/// ArticlePreviewAdapter uses this as the top and bottom padding of each content tag.
			/// </summary>
			public const int dp_4 = 2131362168;
			/// <summary>
			/// ArticlePreviewAdapter uses this as the left and right padding of each content tag.
			/// </summary>
			public const int dp_8 = 2131362169;
			public const int layout_margin = 2131362170;
			public const int regular_margin_small = 2131362171;
			public const int vertical_margin_size = 2131362172;
		}
		
		public partial class Drawable
		{
			
			/// <summary>
			/// Drawable IDs. Names are matched by exact case, so spellings that differ only in case
			/// would be separate members.
			/// </summary>
			public const int BackgroundRoundedCornersRed = 2130837779;
			public const int BackgroundRoundedCornersWhite = 2130837780;
			public const int BlueCheckedBoxIcon = 2130837781;
			public const int ButtonBGBorderBlack = 2130837782;
			public const int ButtonBGBorderBlue = 2130837783;
			public const int ButtonBGBorderWhite = 2130837784;
			public const int ButtonBGSuccess = 2130837785;
			public const int ButtonBGWarning = 2130837786;
			public const int ContentTagBackground = 2130837787;
			public const int Flower1Top = 2130837788;
			public const int HandshakeIcon = 2130837789;
			public const int OrangeShield = 2130837790;
			public const int PinkPerson = 2130837791;
			public const int PurplePadlock = 2130837792;
			public const int R_banner_icon_exclamation = 2130837793;
			public const int R_banner_icon_info = 2130837794;
			public const int R_banner_icon_tick = 2130837795;
			public const int R_icon_add_favourites = 2130837796;
			public const int R_icon_remove_favourites = 2130837797;
			public const int background_input_container = 2130837798;
			public const int background_input_container_error = 2130837799;
			/// <summary>
			/// ArticlePreviewAdapter sets this as the background of every content tag view it
			/// creates.
			/// </summary>
			public const int contenttag_background_grey = 2130837800;
			public const int custom_progress = 2130837801;
			public const int download_progress = 2130837802;
			public const int favourite_icon = 2130837803;
			public const int favourite_icon_selected = 2130837804;
			public const int ic_about = 2130837805;
			public const int ic_contact = 2130837806;
			public const int ic_delete_white_24dp = 2130837807;
			public const int ic_friends_family = 2130837808;
			public const int ic_my_account = 2130837809;
			public const int ic_my_interest = 2130837810;
			public const int ic_privacy = 2130837811;
			public const int ic_security = 2130837812;
			public const int icon_arrow_down = 2130837813;
			public const int icon_arrow_up = 2130837814;
			/// <summary>
			/// Favourite icon drawables appear under several names, such as favourite_icon,
			/// icon_favourite_selected and R_icon_add_favourites. Each has its own ID, so the exact
			/// name decides which image is loaded.
			/// </summary>
			public const int icon_favourite_selected = 2130837815;
			public const int icon_favourite_unselected = 2130837816;
			public const int icon_norralin_small = 2130837817;
			public const int norralinLogoRedBackground = 2130837818;
			public const int pause_button_circle_original = 2130837819;
			public const int play = 2130837820;
			public const int play_button_circle_original = 2130837821;
			public const int protocol_button_download = 2130837822;
			public const int protocol_button_play = 2130837823;
			public const int ripple_button_audoplayer_pause = 2130837824;
			public const int ripple_button_audoplayer_play = 2130837825;
			public const int spinner_border_error = 2130837826;
			public const int spinner_border_normal = 2130837827;
		}
		
		public partial class Id
		{
			
			/// <summary>
			/// View IDs for FindViewById. Several names differ only in case or separator, such as
			/// Button and button, ContentTags and contentTags, and RecyclerView, recyclerView and
			/// recycler_view. Each is a separate constant with its own value, so the exact spelling
			/// decides which view is found.
			/// </summary>
			public const int AddAppointmentDateError = 2131427870;
			public const int AddAppointmentDateLabel = 2131427871;
			public const int AddAppointmentDateText = 2131427872;
			public const int AddAppointmentLocationError = 2131427873;
			public const int AddAppointmentLocationLabel = 2131427874;
			public const int AddAppointmentLocationSpinner = 2131427875;
			public const int AddAppointmentTypeError = 2131427876;
			public const int AddAppointmentTypeLabel = 2131427877;
			public const int AddAppointmentTypeSpinner = 2131427878;
			public const int B_Banner_Info = 2131427879;
			public const int BannerTitle = 2131427880;
			public const int Button = 2131427881;
			public const int ChangePasswordButton = 2131427882;
			public const int ContentTags = 2131427883;
			public const int EmptyDescription = 2131427884;
			public const int EmptyFavouritesContainer = 2131427885;
			public const int EmptyTitle = 2131427886;
			public const int FavouritesAdaptersContainer = 2131427887;
			public const int FragmentAddAppointmentnputSubmit = 2131427888;
			public const int FragmentAllMindfulnessRecyclerView = 2131427889;
			public const int FragmentAllMindfulnessTitle = 2131427890;
			public const int FragmentHomePageTitle = 2131427891;
			public const int FragmentMindfulnessContentLayout = 2131427892;
			public const int FragmentMindfulnessRecyclerView = 2131427893;
			public const int FragmentMindfulnessVoiceToggleText = 2131427894;
			public const int FragmentSettingsFemale = 2131427895;
			public const int FragmentSettingsGenderRadioGroup = 2131427896;
			public const int FragmentSettingsMale = 2131427897;
			public const int Headline = 2131427898;
			public const int I_Banner_Icon = 2131427899;
			public const int I_Favourite = 2131427900;
			public const int I_Header_Back = 2131427901;
			public const int I_Header_Close = 2131427902;
			public const int I_Header_Edit = 2131427903;
			public const int I_Header_View = 2131427904;
			public const int Image = 2131427905;
			public const int InstructionText = 2131427906;
			public const int LL_Banner_Info = 2131427907;
			public const int MarketingConsentCheckBox = 2131427908;
			public const int PasswordError = 2131427909;
			public const int PasswordInput = 2131427910;
			public const int PasswordInputLabel = 2131427911;
			public const int QuestionSectionContainer = 2131427912;
			public const int QuestionsContainer = 2131427913;
			public const int RecommendedMindfulnessSeeMore = 2131427914;
			/// <summary>
			/// Has the same simple name as Resource.Styleable.RecyclerView and the support
			/// library's RecyclerView type, so write it qualified as Resource.Id.RecyclerView.
			/// </summary>
			public const int RecyclerView = 2131427915;
			public const int ResearchConsentCheckBox = 2131427916;
			public const int SubTitle = 2131427917;
			public const int SubheadingContainer = 2131427918;
			public const int SubheadingText = 2131427919;
			public const int TV_Acceptance = 2131427920;
			public const int TV_Banner_Text = 2131427921;
			public const int T_Header = 2131427922;
			public const int Teaser = 2131427923;
			public const int TitleContainer = 2131427924;
			public const int TitleUnderline = 2131427925;
			public const int V_Banner_Underline = 2131427926;
			public const int addLinkConatiner = 2131427927;
			public const int add_appt_button = 2131427928;
			public const int add_appt_button_text = 2131427929;
			public const int add_reading_date_field = 2131427930;
			public const int answerContainer = 2131427931;
			public const int answerSeekbar = 2131427932;
			public const int answerSelectedText = 2131427933;
			public const int any_dialog_medicationDate = 2131427934;
			public const int appointment_guide_button = 2131427935;
			public const int appointments_fragment_recyclerView = 2131427936;
			public const int article_container = 2131427937;
			public const int article_web_view = 2131427938;
			public const int audio_seekbar = 2131427939;
			public const int birthyear_label = 2131427940;
			public const int birthyear_validation_message = 2131427941;
			public const int btRegisterSuccessEmailApp = 2131427942;
			public const int bt_logout = 2131427943;
			public const int button = 2131427944;
			public const int cbUnder16Declaration = 2131427945;
			public const int clock_icon = 2131427946;
			public const int consent_cb = 2131427947;
			public const int consent_cb_error_textview = 2131427948;
			public const int consent_cb_optional = 2131427949;
			public const int consent_cb_optional_error_textview = 2131427950;
			public const int consent_cb_optional_textView = 2131427951;
			public const int consent_cb_textView = 2131427952;
			public const int consent_form_terms_updated_textview = 2131427953;
			public const int consent_marketing_confirm_radiobutton = 2131427954;
			public const int consent_marketing_error_textview = 2131427955;
			public const int consent_marketing_options_instruction = 2131427956;
			public const int consent_marketing_prexisting_disclaimer_textview = 2131427957;
			public const int consent_marketing_radiogroup = 2131427958;
			public const int consent_marketing_reject_radiobutton = 2131427959;
			public const int consent_marketingt_description = 2131427960;
			public const int consent_sd_btn = 2131427961;
			public const int containerLoading = 2131427962;
			public const int content = 2131427963;
			public const int contentContainer = 2131427964;
			public const int contentTags = 2131427965;
			public const int currentLinkContainer = 2131427966;
			public const int dashboard_favourites_description = 2131427967;
			public const int dashboard_favourites_icon = 2131427968;
			public const int dashboard_list_views_container = 2131427969;
			public const int dashboard_overlay = 2131427970;
			public const int dashboard_overlay_button_container = 2131427971;
			public const int dashboard_overlay_text_view = 2131427972;
			public const int dashboard_quote_section = 2131427973;
			public const int dashboard_see_all_quotes = 2131427974;
			public const int dashboard_settings = 2131427975;
			public const int dashboard_tab_layout = 2131427976;
			public const int dashboard_view_pager = 2131427977;
			public const int dashboard_welcome_view = 2131427978;
			public const int delete_account_text = 2131427979;
			public const int delete_button = 2131427980;
			public const int disclaimertextview = 2131427981;
			public const int download_data_text = 2131427982;
			public const int email_error = 2131427983;
			public const int email_label = 2131427984;
			public const int email_value = 2131427985;
			public const int empty_appt_state_container = 2131427986;
			public const int empty_appt_state_subtitle = 2131427987;
			public const int empty_appt_state_title = 2131427988;
			public const int errorcontainer = 2131427989;
			public const int export_button = 2131427990;
			public const int favouriteIcon = 2131427991;
			public const int favourites_section = 2131427992;
			public const int female = 2131427993;
			public const int field_color = 2131427994;
			public const int field_error = 2131427995;
			public const int field_error_icon = 2131427996;
			public const int field_header = 2131427997;
			public const int field_header_dropdown_icon = 2131427998;
			public const int field_header_value = 2131427999;
			public const int field_label = 2131428000;
			public const int field_unit = 2131428001;
			public const int field_value = 2131428002;
			public const int field_value_text = 2131428003;
			public const int firstname_input = 2131428004;
			public const int firstname_label = 2131428005;
			public const int firstname_validation_message = 2131428006;
			public const int fragment_appointments_title = 2131428007;
			public const int fragment_dashboard_loading_container = 2131428008;
			public const int fragment_dashboard_loading_message_label = 2131428009;
			public const int fragment_dashboard_loading_state_button = 2131428010;
			public const int fragment_dashboard_loading_title_label = 2131428011;
			public const int fragment_my_data_add_data_label = 2131428012;
			public const int fragment_my_data_add_date_icon = 2131428013;
			public const int fragment_my_data_add_disclaimer_container = 2131428014;
			public const int fragment_my_data_add_information_label = 2131428015;
			public const int fragment_my_data_add_information_text = 2131428016;
			public const int fragment_my_data_add_measurements_container = 2131428017;
			public const int fragment_my_data_add_save_button = 2131428018;
			public const int fragment_my_data_no_data_card_container = 2131428019;
			public const int fragment_my_data_no_data_message = 2131428020;
			public const int fragment_my_data_recycler_view = 2131428021;
			public const int fragment_my_data_seperator = 2131428022;
			public const int fragment_my_data_your_clinical_data_container = 2131428023;
			public const int fragment_my_data_your_clinical_data_label = 2131428024;
			public const int gender_label = 2131428025;
			public const int gender_radiobutton_group = 2131428026;
			public const int gender_validation_message = 2131428027;
			public const int home_recycle_heading = 2131428028;
			public const int home_recycle_recycle_view = 2131428029;
			public const int home_recycle_view_all_button = 2131428030;
			public const int innerCircleDrawable = 2131428031;
			public const int interest_list_item_icon = 2131428032;
			public const int interest_list_item_text = 2131428033;
			public const int interests_instruction = 2131428034;
			public const int interests_layout = 2131428035;
			public const int interests_submit = 2131428036;
			public const int iv_background = 2131428037;
			public const int iv_button = 2131428038;
			public const int lastname_input = 2131428039;
			public const int lastname_label = 2131428040;
			public const int lastname_validation_message = 2131428041;
			public const int link_btn = 2131428042;
			public const int link_status = 2131428043;
			public const int link_status_title = 2131428044;
			public const int loading = 2131428045;
			public const int loadingContainer = 2131428046;
			public const int loginActivity_alreadyRegisteredLabel = 2131428047;
			public const int loginActivity_emailErrorMessageText = 2131428048;
			public const int loginActivity_emailInput = 2131428049;
			public const int loginActivity_emailLabel = 2131428050;
			public const int loginActivity_forgottenPasswordLabel = 2131428051;
			public const int loginActivity_loginButton = 2131428052;
			public const int loginActivity_passwordErrorMessageLabel = 2131428053;
			public const int loginActivity_passwordInput = 2131428054;
			public const int loginActivity_passwortLabel = 2131428055;
			public const int loginActivity_registerLabel = 2131428056;
			public const int male = 2131428057;
			public const int markerDrawable = 2131428058;
			public const int measurement_add_success_abbreviation_txt = 2131428059;
			public const int measurement_add_success_subtitle_txt = 2131428060;
			public const int measurement_add_success_title_txt = 2131428061;
			public const int measurement_review_change_measurement_icon = 2131428062;
			public const int measurement_review_change_measurement_text = 2131428063;
			public const int measurement_review_chart = 2131428064;
			public const int measurement_review_chart_top_overlay = 2131428065;
			public const int measurement_review_chevron_left = 2131428066;
			public const int measurement_review_chevron_right = 2131428067;
			public const int measurement_review_close_overlay = 2131428068;
			public const int measurement_review_last_result = 2131428069;
			public const int measurement_review_last_result_title = 2131428070;
			public const int measurement_review_latest_button = 2131428071;
			public const int measurement_review_measurement_chart_date = 2131428072;
			public const int measurement_review_measurement_chart_date_absolute = 2131428073;
			public const int measurement_review_measurement_date_arrow = 2131428074;
			public const int measurement_review_measurement_date_title = 2131428075;
			public const int measurement_review_measurement_name = 2131428076;
			public const int measurement_review_measurement_selected_date = 2131428077;
			public const int measurement_review_measurement_selected_overlay = 2131428078;
			public const int measurement_review_measurement_selected_value = 2131428079;
			public const int measurement_review_no_tests = 2131428080;
			public const int measurement_review_no_tests_title = 2131428081;
			public const int memberlink_consent_info_message = 2131428082;
			public const int memberlink_consent_info_title = 2131428083;
			public const int membership_consent_info_container = 2131428084;
			public const int meta_data = 2131428085;
			public const int mindful_download = 2131428086;
			public const int mindful_module_container = 2131428087;
			public const int mindful_module_detail = 2131428088;
			public const int mindful_module_length = 2131428089;
			public const int mindful_module_title = 2131428090;
			public const int mindful_progress = 2131428091;
			public const int montly_quote_border = 2131428092;
			public const int montly_quote_favourite_icon = 2131428093;
			public const int montly_quote_icon = 2131428094;
			public const int montly_quote_quote = 2131428095;
			public const int montly_quote_remove = 2131428096;
			public const int montly_quote_text = 2131428097;
			public const int moreArticleContainerSetting = 2131428098;
			public const int moreArticleImageSetting = 2131428099;
			public const int moreArticleSetting = 2131428100;
			public const int my_data_add_data_fab = 2131428101;
			public const int name_error = 2131428102;
			public const int name_label = 2131428103;
			public const int name_value = 2131428104;
			public const int other = 2131428105;
			public const int outerCircleDrawable = 2131428106;
			public const int overlay_cell_circle = 2131428107;
			public const int overlay_cell_title = 2131428108;
			public const int personal_details_data_textview = 2131428109;
			public const int privacy_notice_linearlayout = 2131428110;
			public const int profile_refresh_state_button = 2131428111;
			public const int profile_setup_step1_subtitle = 2131428112;
			public const int profile_setup_user_type = 2131428113;
			public const int profile_setup_user_type_carer = 2131428114;
			public const int profile_setup_user_type_patient = 2131428115;
			public const int questionNumber = 2131428116;
			public const int questionQuestion = 2131428117;
			public const int quote_recycle_manager = 2131428118;
			public const int recyclerView = 2131428119;
			public const int recycler_view = 2131428120;
			public const int register_role_instructions = 2131428121;
			public const int register_role_next = 2131428122;
			public const int rl_button = 2131428123;
			public const int rview_settings = 2131428124;
			public const int settings_linkaccount_answer_radiogroup = 2131428125;
			public const int settings_linkaccount_btn = 2131428126;
			public const int settings_linkaccount_container = 2131428127;
			public const int settings_linkaccount_email = 2131428128;
			public const int settings_linkaccount_error = 2131428129;
			public const int settings_linkaccount_progress = 2131428130;
			public const int settings_linkaccount_radio_accept = 2131428131;
			public const int settings_linkaccount_radio_decline = 2131428132;
			public const int settings_your_details_email = 2131428133;
			public const int tbRegisterEmail = 2131428134;
			public const int tbRegisterFirstname = 2131428135;
			public const int tbRegisterFirstnameError = 2131428136;
			public const int tbRegisterFirstnameLabel = 2131428137;
			public const int tbRegisterPassword = 2131428138;
			public const int tbRegisterSuccessInstruction = 2131428139;
			public const int tbRegisterSuccessTitle = 2131428140;
			public const int tbRegisterSurname = 2131428141;
			public const int terms_and_conditions = 2131428142;
			public const int terms_and_conditions_linearlayout = 2131428143;
			public const int terms_and_conditions_textview = 2131428144;
			public const int text_view_discover_forum = 2131428145;
			public const int tvEmailError = 2131428146;
			public const int tvEmailLabel = 2131428147;
			public const int tvPasswordError = 2131428148;
			public const int tvPasswordLabel = 2131428149;
			public const int tvSurnameError = 2131428150;
			public const int tvSurnameLabel = 2131428151;
			public const int tvUnder16DeclarationError = 2131428152;
			public const int tv_article_meta_dateandreadtime = 2131428153;
			public const int tv_benefitsystem_title = 2131428154;
			public const int tv_download_dictionary = 2131428155;
			public const int tv_seekbarTextTimer = 2131428156;
			public const int tv_system_title = 2131428157;
			public const int underline = 2131428158;
			public const int view_all_quotes_section = 2131428159;
			public const int yearofbirth_spinner = 2131428160;
			public const int your_details_form_button = 2131428161;
		}
		
		public partial class Layout
		{
			
			/// <summary>
			/// Layout IDs passed to LayoutInflater.Inflate or used as an activity's content view.
			/// </summary>
			public const int CardView_QuoteLaunch = 2131034243;
			public const int CardView_QuoteSimple = 2131034244;
			public const int FragmentAddAppointment = 2131034245;
			public const int FragmentFavourites = 2131034246;
			public const int FragmentMindfulness = 2131034247;
			public const int FragmentQol = 2131034248;
			public const int FragmentSettingsSecurity = 2131034249;
			public const int FragmentSingleItemOptionsList = 2131034250;
			public const int LayoutDropDownSpinnerItem = 2131034251;
			public const int LayoutRecommendedMindfulnessCards = 2131034252;
			public const int LoginLayout = 2131034253;
			public const int PartialFavouritesRow = 2131034254;
			public const int PartialQolQuestionSection = 2131034255;
			public const int View_AccountLink = 2131034256;
			public const int View_DataSeparator = 2131034257;
			public const int View_StateButton = 2131034258;
			public const int activity_register_success = 2131034259;
			public const int appointments_layout = 2131034260;
			public const int article_activity = 2131034261;
			public const int audio_player_layout = 2131034262;
			public const int cell_mindfulness_module_content_1_row = 2131034263;
			public const int cell_mindfulness_module_content_2_row = 2131034264;
			public const int chart_marker = 2131034265;
			public const int consent_form_layout = 2131034266;
			public const int content_layout = 2131034267;
			public const int dashboard_overlay_item = 2131034268;
			public const int forgotten_password_activity = 2131034269;
			public const int forgotten_password_success_activity = 2131034270;
			public const int fragment_home_recycle_header = 2131034271;
			public const int fragment_my_data = 2131034272;
			public const int fragment_quote = 2131034273;
			public const int fragment_register_choose_role = 2131034274;
			public const int fragment_your_details = 2131034275;
			public const int interests_list_item = 2131034276;
			public const int item_data_container = 2131034277;
			public const int item_data_measurement = 2131034278;
			public const int item_data_results = 2131034279;
			public const int item_data_seperator = 2131034280;
			public const int item_settings_option = 2131034281;
			public const int launch_layout = 2131034282;
			public const int main_settings_interests_tab_layout = 2131034283;
			public const int main_settings_privacy_tab_layout = 2131034284;
			public const int main_settings_tab_layout = 2131034285;
			/// <summary>
			/// Layout IDs are looked up by exact name, so a name used in code must match one listed
			/// here for the code to compile.
			/// </summary>
			public const int manage_links_fragment = 2131034286;
			public const int measurement_add_success = 2131034287;
			public const int my_data_list_fragment = 2131034288;
			public const int my_data_review_fragment = 2131034289;
			public const int nav_page = 2131034290;
			public const int row_spinner = 2131034291;
			public const int view_input_measurement_layout = 2131034292;
			public const int view_input_measurement_layout_disclosure = 2131034293;
			public const int view_questionnaire_answer = 2131034294;
		}
		
		public partial class Menu
		{
			
			/// <summary>
			/// Sole menu resource ID in this class; the name is spelled dashbord, and code must use
			/// it as written.
			/// </summary>
			public const int dashbord_menu = 2131755009;
		}
		
		public partial class String
		{
			
			/// <summary>
			/// String IDs, read at run time through Resources.GetString.
			/// </summary>
			public const int AppName = 2131230987;
			public const int CompanyName = 2131230988;
			public const int DayMonthYearDateFormat = 2131230989;
			public const int GlobalApplicationGeneralErrorText = 2131230990;
			public const int GlobalApplicationTitle = 2131230991;
			public const int GlobalOk = 2131230992;
			public const int NORRALINMonth_dateFormat = 2131230993;
			public const int app_my_data_date_display_format = 2131230994;
			public const int app_version_number = 2131230995;
			/// <summary>
			/// AppointmentAdapter reads this format string once and applies it to every appointment
			/// date.
			/// </summary>
			public const int dateFormatDashboardAppointments = 2131230996;
			public const int dateFormatShort = 2131230997;
			public const int notification_channel_name = 2131230998;
			public const int provider_date_format = 2131230999;
		}
		
		public partial class Style
		{
			
			/// <summary>
			/// Themes written with dots in Activity attributes appear here with underscores:
			/// AppTheme_Light.NoActionBar.NoStatusBackground in an attribute is
			/// AppTheme_Light_NoActionBar_NoStatusBackground here.
			/// </summary>
			public const int AppTheme_Light = 2131492865;
			public const int AppTheme_Light_NoActionBar = 2131492866;
			/// <summary>
			/// Theme named in the Activity attributes of SetupMemberLinkActivity and
			/// SetupQolActivity.
			/// </summary>
			public const int AppTheme_Light_NoActionBar_NoStatusBackground = 2131492867;
			/// <summary>
			/// Theme named in the Activity attribute of SetupYourDetailsActivity.
			/// </summary>
			public const int AppTheme_Light_NoActionBar_WhiteStatusBar = 2131492868;
			public const int AudioPlayerTheme = 2131492869;
			public const int DashboardTheme = 2131492870;
			public const int PickerDialogTheme = 2131492864;
			public const int SplashTheme = 2131492871;
			
			/// <summary>
			/// Same type-initialization call as in Animation and Array.
			/// </summary>
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Private, so nobody can create an instance.
			/// </summary>
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			
			/// <summary>
			/// Each field holds an int array of attribute IDs for styled attribute lookups such as
			/// ObtainStyledAttributes. Unlike the other classes these are static fields rather than
			/// constants, so their values are set at run time and can be reassigned.
			/// </summary>
			public static int[] ActionBar;
			public static int[] ActionBarLayout;
			public static int[] ActionMenuItemView;
			public static int[] ActionMode;
			public static int[] ActivityChooserView;
			public static int[] AlertDialog;
			public static int[] AppBarLayout;
			public static int[] AppBarLayoutStates;
			public static int[] AppBarLayout_Layout;
			public static int[] AppCompatImageView;
			public static int[] AppCompatSeekBar;
			public static int[] AppCompatTextHelper;
			public static int[] AppCompatTextView;
			public static int[] AppCompatTheme;
			public static int[] BottomNavigationView;
			public static int[] BottomSheetBehavior_Layout;
			public static int[] ButtonBarLayout;
			public static int[] CardView;
			public static int[] CollapsingToolbarLayout;
			public static int[] CollapsingToolbarLayout_Layout;
			public static int[] ColorStateListItem;
			public static int[] CompoundButton;
			public static int[] CoordinatorLayout;
			public static int[] CoordinatorLayout_Layout;
			public static int[] DesignTheme;
			public static int[] DrawerArrowToggle;
			public static int[] FlexboxLayout;
			public static int[] FlexboxLayout_Layout;
			public static int[] FloatingActionButton;
			public static int[] FloatingActionButton_Behavior_Layout;
			public static int[] FontFamily;
			public static int[] FontFamilyFont;
			public static int[] ForegroundLinearLayout;
			public static int[] LinearLayoutCompat;
			public static int[] LinearLayoutCompat_Layout;
			public static int[] ListPopupWindow;
			public static int[] MenuGroup;
			public static int[] MenuItem;
			public static int[] MenuView;
			public static int[] NavigationView;
			public static int[] PopupWindow;
			public static int[] PopupWindowBackgroundState;
			public static int[] RecycleListView;
			/// <summary>
			/// Shares its simple name with Resource.Id.RecyclerView, so write it qualified as
			/// Resource.Styleable.RecyclerView.
			/// </summary>
			public static int[] RecyclerView;
			public static int[] ScrimInsetsFrameLayout;
			public static int[] ScrollingViewBehavior_Layout;
			public static int[] SearchView;
			public static int[] SetupSteps;
			public static int[] SnackbarLayout;
			public static int[] Spinner;
			public static int[] SwitchCompat;
			public static int[] TabItem;
			public static int[] TabLayout;
			public static int[] TextAppearance;
			public static int[] TextInputLayout;
			public static int[] Toolbar;
			public static int[] View;
			public static int[] ViewBackgroundHelper;
			public static int[] ViewStubCompat;
		}
	}
}
#pragma warning restore 1591
