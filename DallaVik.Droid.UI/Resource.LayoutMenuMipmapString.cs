#pragma warning disable 1591

namespace DallaVik.Droid.UI
{
	public partial class Resource
	{
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f050000
			public const int abc_action_bar_title_item = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int abc_action_bar_up_container = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int abc_action_menu_item_layout = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int abc_action_menu_layout = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int abc_action_mode_bar = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int abc_action_mode_close_item_material = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int abc_activity_chooser_view = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int abc_activity_chooser_view_list_item = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int abc_alert_dialog_button_bar_material = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int abc_alert_dialog_material = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int abc_alert_dialog_title_material = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int abc_dialog_title_material = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int abc_expanded_menu_layout = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int abc_list_menu_item_checkbox = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int abc_list_menu_item_icon = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int abc_list_menu_item_layout = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int abc_list_menu_item_radio = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int abc_popup_menu_header_item_layout = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int abc_popup_menu_item_layout = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int abc_screen_content_include = 2131034131;
			
			// aapt resource value: 0x7f050014
			public const int abc_screen_simple = 2131034132;
			
			// aapt resource value: 0x7f050015
			public const int abc_screen_simple_overlay_action_mode = 2131034133;
			
			// aapt resource value: 0x7f050016
			public const int abc_screen_toolbar = 2131034134;
			
			// aapt resource value: 0x7f050017
			public const int abc_search_dropdown_item_icons_2line = 2131034135;
			
			// aapt resource value: 0x7f050018
			public const int abc_search_view = 2131034136;
			
			// aapt resource value: 0x7f050019
			public const int abc_select_dialog_material = 2131034137;
			
			// aapt resource value: 0x7f05001a
			public const int action_bar = 2131034138;
			
			// aapt resource value: 0x7f05001b
			public const int activity_add_data_success = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public const int activity_article = 2131034140;
			
			// aapt resource value: 0x7f05001d
			public const int activity_audio_player = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public const int activity_dashboard = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int activity_forgottenpassword = 2131034143;
			
			// aapt resource value: 0x7f050020
			public const int activity_fragment_with_title = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int activity_fragment_with_title_sticky_header = 2131034145;
			
			// aapt resource value: 0x7f050022
			public const int activity_login = 2131034146;
			
			// aapt resource value: 0x7f050023
			public const int activity_my_data_fragment_with_title = 2131034147;
			
			// aapt resource value: 0x7f050024
			public const int activity_register = 2131034148;
			
			// aapt resource value: 0x7f050025
			public const int activity_settings_fragment_with_title = 2131034149;
			
			// aapt resource value: 0x7f050026
			public const int activity_setup_fragment_with_title = 2131034150;
			
			// aapt resource value: 0x7f050027
			public const int activity_splash = 2131034151;
			
			// aapt resource value: 0x7f050028
			public const int activity_success = 2131034152;
			
			// aapt resource value: 0x7f050029
			public const int activity_syncing = 2131034153;
			
			// aapt resource value: 0x7f05002a
			public const int activity_terms_and_conditions = 2131034154;
			
			// aapt resource value: 0x7f05002b
			public const int activity_webview = 2131034155;
			
			// aapt resource value: 0x7f05002c
			public const int card_account_link = 2131034156;
			
			// aapt resource value: 0x7f05002d
			public const int card_appointment = 2131034157;
			
			// aapt resource value: 0x7f05002e
			public const int card_article_preview = 2131034158;
			
			// aapt resource value: 0x7f05002f
			public const int card_article_preview_vertical = 2131034159;
			
			// aapt resource value: 0x7f050030
			public const int card_mindfulness_large = 2131034160;
			
			// aapt resource value: 0x7f050031
			public const int card_mindfulness_vertical = 2131034161;
			
			// aapt resource value: 0x7f050032
			public const int card_my_data_measurement = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int card_pending_link = 2131034163;
			
			// aapt resource value: 0x7f050034
			public const int card_qoute = 2131034164;
			
			// aapt resource value: 0x7f050035
			public const int card_quote_with_date = 2131034165;
			
			// aapt resource value: 0x7f050036
			public const int dashboard_tab = 2131034166;
			
			// aapt resource value: 0x7f050037
			public const int design_bottom_navigation_item = 2131034167;
			
			// aapt resource value: 0x7f050038
			public const int design_bottom_sheet_dialog = 2131034168;
			
			// aapt resource value: 0x7f050039
			public const int design_layout_snackbar = 2131034169;
			
			// aapt resource value: 0x7f05003a
			public const int design_layout_snackbar_include = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public const int design_layout_tab_icon = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public const int design_layout_tab_text = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public const int design_menu_item_action_area = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public const int design_navigation_item = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int design_navigation_item_header = 2131034175;
			
			// aapt resource value: 0x7f050040
			public const int design_navigation_item_separator = 2131034176;
			
			// aapt resource value: 0x7f050041
			public const int design_navigation_item_subheader = 2131034177;
			
			// aapt resource value: 0x7f050042
			public const int design_navigation_menu = 2131034178;
			
			// aapt resource value: 0x7f050043
			public const int design_navigation_menu_item = 2131034179;
			
			// aapt resource value: 0x7f050044
			public const int design_text_input_password_icon = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int fragment_add_appointment = 2131034181;
			
			// aapt resource value: 0x7f050046
			public const int fragment_add_data_field_int = 2131034182;
			
			// aapt resource value: 0x7f050047
			public const int fragment_add_data_field_int_collapsable = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int fragment_add_data_list_item = 2131034184;
			
			// aapt resource value: 0x7f050049
			public const int fragment_appointment_list_header = 2131034185;
			
			// aapt resource value: 0x7f05004a
			public const int fragment_appointments = 2131034186;
			
			// aapt resource value: 0x7f05004b
			public const int fragment_choose_role = 2131034187;
			
			// aapt resource value: 0x7f05004c
			public const int fragment_consent_form = 2131034188;
			
			// aapt resource value: 0x7f05004d
			public const int fragment_favourites = 2131034189;
			
			// aapt resource value: 0x7f05004e
			public const int fragment_grid_page = 2131034190;
			
			// aapt resource value: 0x7f05004f
			public const int fragment_home = 2131034191;
			
			// aapt resource value: 0x7f050050
			public const int fragment_link_account = 2131034192;
			
			// aapt resource value: 0x7f050051
			public const int fragment_list_group = 2131034193;
			
			// aapt resource value: 0x7f050052
			public const int fragment_manage_links = 2131034194;
			
			// aapt resource value: 0x7f050053
			public const int fragment_measurement_data_list_header = 2131034195;
			
			// aapt resource value: 0x7f050054
			public const int fragment_measurement_data_list_item = 2131034196;
			
			// aapt resource value: 0x7f050055
			public const int fragment_mindfulness = 2131034197;
			
			// aapt resource value: 0x7f050056
			public const int fragment_my_data_add = 2131034198;
			
			// aapt resource value: 0x7f050057
			public const int fragment_my_data_group = 2131034199;
			
			// aapt resource value: 0x7f050058
			public const int fragment_my_data_listview = 2131034200;
			
			// aapt resource value: 0x7f050059
			public const int fragment_my_data_review = 2131034201;
			
			// aapt resource value: 0x7f05005a
			public const int fragment_mydata = 2131034202;
			
			// aapt resource value: 0x7f05005b
			public const int fragment_personal_details = 2131034203;
			
			// aapt resource value: 0x7f05005c
			public const int fragment_profile_setup_step_number = 2131034204;
			
			// aapt resource value: 0x7f05005d
			public const int fragment_qol = 2131034205;
			
			// aapt resource value: 0x7f05005e
			public const int fragment_qol_question_section = 2131034206;
			
			// aapt resource value: 0x7f05005f
			public const int fragment_recycler_view = 2131034207;
			
			// aapt resource value: 0x7f050060
			public const int fragment_settings = 2131034208;
			
			// aapt resource value: 0x7f050061
			public const int fragment_settings_interests = 2131034209;
			
			// aapt resource value: 0x7f050062
			public const int fragment_settings_list_item = 2131034210;
			
			// aapt resource value: 0x7f050063
			public const int fragment_settings_privacy = 2131034211;
			
			// aapt resource value: 0x7f050064
			public const int fragment_settings_security = 2131034212;
			
			// aapt resource value: 0x7f050065
			public const int notification_action = 2131034213;
			
			// aapt resource value: 0x7f050066
			public const int notification_action_tombstone = 2131034214;
			
			// aapt resource value: 0x7f050067
			public const int notification_media_action = 2131034215;
			
			// aapt resource value: 0x7f050068
			public const int notification_media_cancel_action = 2131034216;
			
			// aapt resource value: 0x7f050069
			public const int notification_template_big_media = 2131034217;
			
			// aapt resource value: 0x7f05006a
			public const int notification_template_big_media_custom = 2131034218;
			
			// aapt resource value: 0x7f05006b
			public const int notification_template_big_media_narrow = 2131034219;
			
			// aapt resource value: 0x7f05006c
			public const int notification_template_big_media_narrow_custom = 2131034220;
			
			// aapt resource value: 0x7f05006d
			public const int notification_template_custom_big = 2131034221;
			
			// aapt resource value: 0x7f05006e
			public const int notification_template_icon_group = 2131034222;
			
			// aapt resource value: 0x7f05006f
			public const int notification_template_lines_media = 2131034223;
			
			// aapt resource value: 0x7f050070
			public const int notification_template_media = 2131034224;
			
			// aapt resource value: 0x7f050071
			public const int notification_template_media_custom = 2131034225;
			
			// aapt resource value: 0x7f050072
			public const int notification_template_part_chronometer = 2131034226;
			
			// aapt resource value: 0x7f050073
			public const int notification_template_part_time = 2131034227;
			
			// aapt resource value: 0x7f050074
			public const int select_dialog_item_material = 2131034228;
			
			// aapt resource value: 0x7f050075
			public const int select_dialog_multichoice_material = 2131034229;
			
			// aapt resource value: 0x7f050076
			public const int select_dialog_singlechoice_material = 2131034230;
			
			// aapt resource value: 0x7f050077
			public const int spinner_text = 2131034231;
			
			// aapt resource value: 0x7f050078
			public const int support_simple_spinner_dropdown_item = 2131034232;
			
			// aapt resource value: 0x7f050079
			public const int tooltip = 2131034233;
			
			// aapt resource value: 0x7f05007a
			public const int view_button = 2131034234;
			
			// aapt resource value: 0x7f05007b
			public const int view_chart_marker = 2131034235;
			
			// aapt resource value: 0x7f05007c
			public const int view_error_banner = 2131034236;
			
			// aapt resource value: 0x7f05007d
			public const int view_horizontal_adapter = 2131034237;
			
			// aapt resource value: 0x7f05007e
			public const int view_interest_list_item = 2131034238;
			
			// aapt resource value: 0x7f05007f
			public const int view_mindfulness_header = 2131034239;
			
			// aapt resource value: 0x7f050080
			public const int view_nav_buttons = 2131034240;
			
			// aapt resource value: 0x7f050081
			public const int view_profile_setup_step = 2131034241;
			
			// aapt resource value: 0x7f050082
			public const int view_qol_question = 2131034242;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f100000
			public const int dashboard_menu = 2131755008;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class Mipmap
		{
			
			// aapt resource value: 0x7f030000
			public const int ic_launcher = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int ic_launcher_foreground = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int ic_launcher_round = 2130903042;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f080031
			public const int ApplicationName = 2131230769;
			
			// aapt resource value: 0x7f080030
			public const int Hello = 2131230768;
			
			// aapt resource value: 0x7f080009
			public const int abc_action_bar_home_description = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int abc_action_bar_up_description = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int abc_action_menu_overflow_description = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int abc_action_mode_done = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int abc_activity_chooser_view_see_all = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int abc_activitychooserview_choose_application = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int abc_capital_off = 2131230735;
			
			// aapt resource value: 0x7f080010
			public const int abc_capital_on = 2131230736;
			
			// aapt resource value: 0x7f08001b
			public const int abc_font_family_body_1_material = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public const int abc_font_family_body_2_material = 2131230748;
			
			// aapt resource value: 0x7f08001d
			public const int abc_font_family_button_material = 2131230749;
			
			// aapt resource value: 0x7f08001e
			public const int abc_font_family_caption_material = 2131230750;
			
			// aapt resource value: 0x7f08001f
			public const int abc_font_family_display_1_material = 2131230751;
			
			// aapt resource value: 0x7f080020
			public const int abc_font_family_display_2_material = 2131230752;
			
			// aapt resource value: 0x7f080021
			public const int abc_font_family_display_3_material = 2131230753;
			
			// aapt resource value: 0x7f080022
			public const int abc_font_family_display_4_material = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int abc_font_family_headline_material = 2131230755;
			
			// aapt resource value: 0x7f080024
			public const int abc_font_family_menu_material = 2131230756;
			
			// aapt resource value: 0x7f080025
			public const int abc_font_family_subhead_material = 2131230757;
			
			// aapt resource value: 0x7f080026
			public const int abc_font_family_title_material = 2131230758;
			
			// aapt resource value: 0x7f080011
			public const int abc_search_hint = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int abc_searchview_description_clear = 2131230738;
			
			// aapt resource value: 0x7f080013
			public const int abc_searchview_description_query = 2131230739;
			
			// aapt resource value: 0x7f080014
			public const int abc_searchview_description_search = 2131230740;
			
			// aapt resource value: 0x7f080015
			public const int abc_searchview_description_submit = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int abc_searchview_description_voice = 2131230742;
			
			// aapt resource value: 0x7f080017
			public const int abc_shareactionprovider_share_with = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int abc_shareactionprovider_share_with_application = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int abc_toolbar_collapse_description = 2131230745;
			
			// aapt resource value: 0x7f080034
			public const int app_name = 2131230772;
			
			// aapt resource value: 0x7f080027
			public const int appbar_scrolling_view_behavior = 2131230759;
			
			// aapt resource value: 0x7f080028
			public const int bottom_sheet_behavior = 2131230760;
			
			// aapt resource value: 0x7f080029
			public const int character_counter_pattern = 2131230761;
			
			// aapt resource value: 0x7f080033
			public const int com_crashlytics_android_build_id = 2131230771;
			
			// aapt resource value: 0x7f080007
			public const int common_google_play_services_unknown_issue = 2131230727;
			
			// aapt resource value: 0x7f080038
			public const int date_picker_tag = 2131230776;
			
			// aapt resource value: 0x7f080045
			public const int deeplink_devhost = 2131230789;
			
			// aapt resource value: 0x7f08004a
			public const int deeplink_devhost_app = 2131230794;
			
			// aapt resource value: 0x7f080047
			public const int deeplink_livehost = 2131230791;
			
			// aapt resource value: 0x7f08004b
			public const int deeplink_livehost_app = 2131230795;
			
			// aapt resource value: 0x7f080046
			public const int deeplink_livehost_www = 2131230790;
			
			// aapt resource value: 0x7f08004c
			public const int deeplink_mmcstaging = 2131230796;
			
			// aapt resource value: 0x7f08004d
			public const int deeplink_mmcstaging_app = 2131230797;
			
			// aapt resource value: 0x7f080048
			public const int deeplink_pathprefix = 2131230792;
			
			// aapt resource value: 0x7f080043
			public const int deeplink_scheme_secure = 2131230787;
			
			// aapt resource value: 0x7f080044
			public const int deeplink_staginghost = 2131230788;
			
			// aapt resource value: 0x7f080049
			public const int deeplink_staginghost_app = 2131230793;
			
			// aapt resource value: 0x7f080002
			public const int default_web_client_id = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int firebase_database_url = 2131230723;
			
			// aapt resource value: 0x7f080000
			public const int gcm_defaultSenderId = 2131230720;
			
			// aapt resource value: 0x7f080004
			public const int google_api_key = 2131230724;
			
			// aapt resource value: 0x7f080001
			public const int google_app_id = 2131230721;
			
			// aapt resource value: 0x7f080005
			public const int google_crash_reporting_api_key = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int google_storage_bucket = 2131230726;
			
			// aapt resource value: 0x7f0800b0
			public const int icon_action_redo = 2131230896;
			
			// aapt resource value: 0x7f0800af
			public const int icon_action_undo = 2131230895;
			
			// aapt resource value: 0x7f080091
			public const int icon_anchor = 2131230865;
			
			// aapt resource value: 0x7f080065
			public const int icon_arrow_down = 2131230821;
			
			// aapt resource value: 0x7f08006c
			public const int icon_arrow_down_circle = 2131230828;
			
			// aapt resource value: 0x7f080066
			public const int icon_arrow_left = 2131230822;
			
			// aapt resource value: 0x7f08006a
			public const int icon_arrow_left_circle = 2131230826;
			
			// aapt resource value: 0x7f080067
			public const int icon_arrow_right = 2131230823;
			
			// aapt resource value: 0x7f08006b
			public const int icon_arrow_right_circle = 2131230827;
			
			// aapt resource value: 0x7f080068
			public const int icon_arrow_up = 2131230824;
			
			// aapt resource value: 0x7f080069
			public const int icon_arrow_up_circle = 2131230825;
			
			// aapt resource value: 0x7f080090
			public const int icon_badge = 2131230864;
			
			// aapt resource value: 0x7f0800ae
			public const int icon_bag = 2131230894;
			
			// aapt resource value: 0x7f0800d9
			public const int icon_ban = 2131230937;
			
			// aapt resource value: 0x7f0800ad
			public const int icon_basket = 2131230893;
			
			// aapt resource value: 0x7f0800ac
			public const int icon_basket_loaded = 2131230892;
			
			// aapt resource value: 0x7f08008f
			public const int icon_bell = 2131230863;
			
			// aapt resource value: 0x7f0800ab
			public const int icon_book_open = 2131230891;
			
			// aapt resource value: 0x7f0800aa
			public const int icon_briefcase = 2131230890;
			
			// aapt resource value: 0x7f0800da
			public const int icon_bubble = 2131230938;
			
			// aapt resource value: 0x7f0800a9
			public const int icon_bubbles = 2131230889;
			
			// aapt resource value: 0x7f0800d7
			public const int icon_bulb = 2131230935;
			
			// aapt resource value: 0x7f0800a8
			public const int icon_calculator = 2131230888;
			
			// aapt resource value: 0x7f0800d6
			public const int icon_calendar = 2131230934;
			
			// aapt resource value: 0x7f080058
			public const int icon_call_end = 2131230808;
			
			// aapt resource value: 0x7f080059
			public const int icon_call_in = 2131230809;
			
			// aapt resource value: 0x7f08005a
			public const int icon_call_out = 2131230810;
			
			// aapt resource value: 0x7f0800dc
			public const int icon_camera = 2131230940;
			
			// aapt resource value: 0x7f0800db
			public const int icon_camrecorder = 2131230939;
			
			// aapt resource value: 0x7f0800d8
			public const int icon_chart = 2131230936;
			
			// aapt resource value: 0x7f08006d
			public const int icon_check = 2131230829;
			
			// aapt resource value: 0x7f080082
			public const int icon_chemistry = 2131230850;
			
			// aapt resource value: 0x7f08006e
			public const int icon_clock = 2131230830;
			
			// aapt resource value: 0x7f080071
			public const int icon_close = 2131230833;
			
			// aapt resource value: 0x7f0800dd
			public const int icon_cloud_download = 2131230941;
			
			// aapt resource value: 0x7f0800de
			public const int icon_cloud_upload = 2131230942;
			
			// aapt resource value: 0x7f08005f
			public const int icon_compass = 2131230815;
			
			// aapt resource value: 0x7f0800d2
			public const int icon_control_end = 2131230930;
			
			// aapt resource value: 0x7f0800d1
			public const int icon_control_forward = 2131230929;
			
			// aapt resource value: 0x7f0800d0
			public const int icon_control_pause = 2131230928;
			
			// aapt resource value: 0x7f0800cf
			public const int icon_control_play = 2131230927;
			
			// aapt resource value: 0x7f0800ce
			public const int icon_control_rewind = 2131230926;
			
			// aapt resource value: 0x7f0800cd
			public const int icon_control_start = 2131230925;
			
			// aapt resource value: 0x7f0800f5
			public const int icon_credit_card = 2131230965;
			
			// aapt resource value: 0x7f080081
			public const int icon_crop = 2131230849;
			
			// aapt resource value: 0x7f0800a7
			public const int icon_cup = 2131230887;
			
			// aapt resource value: 0x7f08007f
			public const int icon_cursor = 2131230847;
			
			// aapt resource value: 0x7f080080
			public const int icon_cursor_move = 2131230848;
			
			// aapt resource value: 0x7f0800a6
			public const int icon_diamond = 2131230886;
			
			// aapt resource value: 0x7f08005d
			public const int icon_direction = 2131230813;
			
			// aapt resource value: 0x7f08005e
			public const int icon_directions = 2131230814;
			
			// aapt resource value: 0x7f08007e
			public const int icon_disc = 2131230846;
			
			// aapt resource value: 0x7f0800cc
			public const int icon_dislike = 2131230924;
			
			// aapt resource value: 0x7f0800a5
			public const int icon_doc = 2131230885;
			
			// aapt resource value: 0x7f0800a4
			public const int icon_docs = 2131230884;
			
			// aapt resource value: 0x7f0800a3
			public const int icon_drawer = 2131230883;
			
			// aapt resource value: 0x7f0800a2
			public const int icon_drop = 2131230882;
			
			// aapt resource value: 0x7f0800c9
			public const int icon_earphones = 2131230921;
			
			// aapt resource value: 0x7f0800c8
			public const int icon_earphones_alt = 2131230920;
			
			// aapt resource value: 0x7f080056
			public const int icon_emotsmile = 2131230806;
			
			// aapt resource value: 0x7f08007d
			public const int icon_energy = 2131230845;
			
			// aapt resource value: 0x7f0800df
			public const int icon_envelope = 2131230943;
			
			// aapt resource value: 0x7f08008e
			public const int icon_envelope_letter = 2131230862;
			
			// aapt resource value: 0x7f08008d
			public const int icon_envelope_open = 2131230861;
			
			// aapt resource value: 0x7f0800ca
			public const int icon_equalizer = 2131230922;
			
			// aapt resource value: 0x7f080072
			public const int icon_event = 2131230834;
			
			// aapt resource value: 0x7f080073
			public const int icon_exclamation = 2131230835;
			
			// aapt resource value: 0x7f0800e0
			public const int icon_eye = 2131230944;
			
			// aapt resource value: 0x7f08008c
			public const int icon_eyeglass = 2131230860;
			
			// aapt resource value: 0x7f0800a1
			public const int icon_feed = 2131230881;
			
			// aapt resource value: 0x7f0800a0
			public const int icon_film = 2131230880;
			
			// aapt resource value: 0x7f08008b
			public const int icon_fire = 2131230859;
			
			// aapt resource value: 0x7f0800e1
			public const int icon_flag = 2131230945;
			
			// aapt resource value: 0x7f08009f
			public const int icon_folder = 2131230879;
			
			// aapt resource value: 0x7f08009e
			public const int icon_folder_alt = 2131230878;
			
			// aapt resource value: 0x7f0800b6
			public const int icon_frame = 2131230902;
			
			// aapt resource value: 0x7f08008a
			public const int icon_game_controller = 2131230858;
			
			// aapt resource value: 0x7f080089
			public const int icon_ghost = 2131230857;
			
			// aapt resource value: 0x7f08009d
			public const int icon_globe = 2131230877;
			
			// aapt resource value: 0x7f08009c
			public const int icon_globe_alt = 2131230876;
			
			// aapt resource value: 0x7f080088
			public const int icon_graduation = 2131230856;
			
			// aapt resource value: 0x7f0800c4
			public const int icon_graph = 2131230916;
			
			// aapt resource value: 0x7f0800c3
			public const int icon_grid = 2131230915;
			
			// aapt resource value: 0x7f08009b
			public const int icon_handbag = 2131230875;
			
			// aapt resource value: 0x7f0800e2
			public const int icon_heart = 2131230946;
			
			// aapt resource value: 0x7f0800c2
			public const int icon_home = 2131230914;
			
			// aapt resource value: 0x7f080087
			public const int icon_hourglass = 2131230855;
			
			// aapt resource value: 0x7f0800e3
			public const int icon_info = 2131230947;
			
			// aapt resource value: 0x7f0800e4
			public const int icon_key = 2131230948;
			
			// aapt resource value: 0x7f080060
			public const int icon_layers = 2131230816;
			
			// aapt resource value: 0x7f0800cb
			public const int icon_like = 2131230923;
			
			// aapt resource value: 0x7f0800e5
			public const int icon_link = 2131230949;
			
			// aapt resource value: 0x7f080062
			public const int icon_list = 2131230818;
			
			// aapt resource value: 0x7f08005c
			public const int icon_location_pin = 2131230812;
			
			// aapt resource value: 0x7f0800e6
			public const int icon_lock = 2131230950;
			
			// aapt resource value: 0x7f0800e7
			public const int icon_lock_open = 2131230951;
			
			// aapt resource value: 0x7f080054
			public const int icon_login = 2131230804;
			
			// aapt resource value: 0x7f080055
			public const int icon_logout = 2131230805;
			
			// aapt resource value: 0x7f0800c1
			public const int icon_loop = 2131230913;
			
			// aapt resource value: 0x7f080086
			public const int icon_magic_wand = 2131230854;
			
			// aapt resource value: 0x7f08007c
			public const int icon_magnet = 2131230844;
			
			// aapt resource value: 0x7f0800e8
			public const int icon_magnifier = 2131230952;
			
			// aapt resource value: 0x7f0800e9
			public const int icon_magnifier_add = 2131230953;
			
			// aapt resource value: 0x7f0800ea
			public const int icon_magnifier_remove = 2131230954;
			
			// aapt resource value: 0x7f08005b
			public const int icon_map = 2131230811;
			
			// aapt resource value: 0x7f080061
			public const int icon_menu = 2131230817;
			
			// aapt resource value: 0x7f0800c5
			public const int icon_microphone = 2131230917;
			
			// aapt resource value: 0x7f080070
			public const int icon_minus = 2131230832;
			
			// aapt resource value: 0x7f08007b
			public const int icon_mouse = 2131230843;
			
			// aapt resource value: 0x7f0800c7
			public const int icon_music_tone = 2131230919;
			
			// aapt resource value: 0x7f0800c6
			public const int icon_music_tone_alt = 2131230918;
			
			// aapt resource value: 0x7f08007a
			public const int icon_mustache = 2131230842;
			
			// aapt resource value: 0x7f0800c0
			public const int icon_note = 2131230912;
			
			// aapt resource value: 0x7f080079
			public const int icon_notebook = 2131230841;
			
			// aapt resource value: 0x7f080064
			public const int icon_options = 2131230820;
			
			// aapt resource value: 0x7f080063
			public const int icon_options_vertical = 2131230819;
			
			// aapt resource value: 0x7f080074
			public const int icon_organization = 2131230836;
			
			// aapt resource value: 0x7f0800eb
			public const int icon_paper_clip = 2131230955;
			
			// aapt resource value: 0x7f0800ec
			public const int icon_paper_plane = 2131230956;
			
			// aapt resource value: 0x7f0800f6
			public const int icon_paypal = 2131230966;
			
			// aapt resource value: 0x7f0800bf
			public const int icon_pencil = 2131230911;
			
			// aapt resource value: 0x7f08004f
			public const int icon_people = 2131230799;
			
			// aapt resource value: 0x7f080057
			public const int icon_phone = 2131230807;
			
			// aapt resource value: 0x7f08009a
			public const int icon_picture = 2131230874;
			
			// aapt resource value: 0x7f0800be
			public const int icon_pie_chart = 2131230910;
			
			// aapt resource value: 0x7f080099
			public const int icon_pin = 2131230873;
			
			// aapt resource value: 0x7f080078
			public const int icon_plane = 2131230840;
			
			// aapt resource value: 0x7f080098
			public const int icon_playlist = 2131230872;
			
			// aapt resource value: 0x7f08006f
			public const int icon_plus = 2131230831;
			
			// aapt resource value: 0x7f0800ed
			public const int icon_power = 2131230957;
			
			// aapt resource value: 0x7f080097
			public const int icon_present = 2131230871;
			
			// aapt resource value: 0x7f080096
			public const int icon_printer = 2131230870;
			
			// aapt resource value: 0x7f080095
			public const int icon_puzzle = 2131230869;
			
			// aapt resource value: 0x7f0800bd
			public const int icon_question = 2131230909;
			
			// aapt resource value: 0x7f0800ee
			public const int icon_refresh = 2131230958;
			
			// aapt resource value: 0x7f0800ef
			public const int icon_reload = 2131230959;
			
			// aapt resource value: 0x7f0800bc
			public const int icon_rocket = 2131230908;
			
			// aapt resource value: 0x7f080077
			public const int icon_screen_desktop = 2131230839;
			
			// aapt resource value: 0x7f080076
			public const int icon_screen_smartphone = 2131230838;
			
			// aapt resource value: 0x7f080085
			public const int icon_screen_tablet = 2131230853;
			
			// aapt resource value: 0x7f0800f0
			public const int icon_settings = 2131230960;
			
			// aapt resource value: 0x7f0800bb
			public const int icon_share = 2131230907;
			
			// aapt resource value: 0x7f0800ba
			public const int icon_share_alt = 2131230906;
			
			// aapt resource value: 0x7f080084
			public const int icon_shield = 2131230852;
			
			// aapt resource value: 0x7f0800b9
			public const int icon_shuffle = 2131230905;
			
			// aapt resource value: 0x7f0800b8
			public const int icon_size_actual = 2131230904;
			
			// aapt resource value: 0x7f0800b7
			public const int icon_size_fullscreen = 2131230903;
			
			// aapt resource value: 0x7f080102
			public const int icon_social_behance = 2131230978;
			
			// aapt resource value: 0x7f080101
			public const int icon_social_dribbble = 2131230977;
			
			// aapt resource value: 0x7f080108
			public const int icon_social_dropbox = 2131230984;
			
			// aapt resource value: 0x7f0800f9
			public const int icon_social_facebook = 2131230969;
			
			// aapt resource value: 0x7f080103
			public const int icon_social_foursqare = 2131230979;
			
			// aapt resource value: 0x7f0800fd
			public const int icon_social_github = 2131230973;
			
			// aapt resource value: 0x7f0800fe
			public const int icon_social_google = 2131230974;
			
			// aapt resource value: 0x7f0800fa
			public const int icon_social_instagram = 2131230970;
			
			// aapt resource value: 0x7f0800fb
			public const int icon_social_linkedin = 2131230971;
			
			// aapt resource value: 0x7f0800fc
			public const int icon_social_pinterest = 2131230972;
			
			// aapt resource value: 0x7f0800ff
			public const int icon_social_reddit = 2131230975;
			
			// aapt resource value: 0x7f080100
			public const int icon_social_skype = 2131230976;
			
			// aapt resource value: 0x7f080104
			public const int icon_social_soundcloud = 2131230980;
			
			// aapt resource value: 0x7f080105
			public const int icon_social_spotify = 2131230981;
			
			// aapt resource value: 0x7f08010a
			public const int icon_social_steam = 2131230986;
			
			// aapt resource value: 0x7f080106
			public const int icon_social_stumbleupon = 2131230982;
			
			// aapt resource value: 0x7f0800f7
			public const int icon_social_tumblr = 2131230967;
			
			// aapt resource value: 0x7f0800f8
			public const int icon_social_twitter = 2131230968;
			
			// aapt resource value: 0x7f080109
			public const int icon_social_vkontakte = 2131230985;
			
			// aapt resource value: 0x7f080107
			public const int icon_social_youtube = 2131230983;
			
			// aapt resource value: 0x7f080094
			public const int icon_speech = 2131230868;
			
			// aapt resource value: 0x7f080083
			public const int icon_speedometer = 2131230851;
			
			// aapt resource value: 0x7f0800f1
			public const int icon_star = 2131230961;
			
			// aapt resource value: 0x7f0800b5
			public const int icon_support = 2131230901;
			
			// aapt resource value: 0x7f0800f2
			public const int icon_symbol_female = 2131230962;
			
			// aapt resource value: 0x7f0800f3
			public const int icon_symbol_male = 2131230963;
			
			// aapt resource value: 0x7f0800b4
			public const int icon_tag = 2131230900;
			
			// aapt resource value: 0x7f0800f4
			public const int icon_target = 2131230964;
			
			// aapt resource value: 0x7f0800b3
			public const int icon_trash = 2131230899;
			
			// aapt resource value: 0x7f080075
			public const int icon_trophy = 2131230837;
			
			// aapt resource value: 0x7f0800b2
			public const int icon_umbrella = 2131230898;
			
			// aapt resource value: 0x7f08004e
			public const int icon_user = 2131230798;
			
			// aapt resource value: 0x7f080050
			public const int icon_user_female = 2131230800;
			
			// aapt resource value: 0x7f080051
			public const int icon_user_follow = 2131230801;
			
			// aapt resource value: 0x7f080052
			public const int icon_user_following = 2131230802;
			
			// aapt resource value: 0x7f080053
			public const int icon_user_unfollow = 2131230803;
			
			// aapt resource value: 0x7f080093
			public const int icon_vector = 2131230867;
			
			// aapt resource value: 0x7f0800d3
			public const int icon_volume_1 = 2131230931;
			
			// aapt resource value: 0x7f0800d4
			public const int icon_volume_2 = 2131230932;
			
			// aapt resource value: 0x7f0800d5
			public const int icon_volume_off = 2131230933;
			
			// aapt resource value: 0x7f080092
			public const int icon_wallet = 2131230866;
			
			// aapt resource value: 0x7f0800b1
			public const int icon_wrench = 2131230897;
			
			// aapt resource value: 0x7f080042
			public const int internal_deeplink_scheme = 2131230786;
			
			// aapt resource value: 0x7f080032
			public const int library_name = 2131230770;
			
			// aapt resource value: 0x7f080039
			public const int long_date_day_format = 2131230777;
			
			// aapt resource value: 0x7f08003c
			public const int long_date_day_time_format = 2131230780;
			
			// aapt resource value: 0x7f08002a
			public const int password_toggle_content_description = 2131230762;
			
			// aapt resource value: 0x7f08002b
			public const int path_password_eye = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public const int path_password_eye_mask_strike_through = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int path_password_eye_mask_visible = 2131230765;
			
			// aapt resource value: 0x7f08002e
			public const int path_password_strike_through = 2131230766;
			
			// aapt resource value: 0x7f08001a
			public const int search_menu_title = 2131230746;
			
			// aapt resource value: 0x7f080037
			public const int settings_version = 2131230775;
			
			// aapt resource value: 0x7f08003a
			public const int short_date_format = 2131230778;
			
			// aapt resource value: 0x7f08003b
			public const int short_date_month_format = 2131230779;
			
			// aapt resource value: 0x7f080036
			public const int splash_copyright = 2131230774;
			
			// aapt resource value: 0x7f080035
			public const int splash_dateofprep = 2131230773;
			
			// aapt resource value: 0x7f08003e
			public const int startup_internet_message = 2131230782;
			
			// aapt resource value: 0x7f080040
			public const int startup_internet_okay = 2131230784;
			
			// aapt resource value: 0x7f08003d
			public const int startup_internet_title = 2131230781;
			
			// aapt resource value: 0x7f080041
			public const int startup_language_change_message = 2131230785;
			
			// aapt resource value: 0x7f08002f
			public const int status_bar_notification_info_overflow = 2131230767;
			
			// aapt resource value: 0x7f080008
			public const int title_activity_webview = 2131230728;
			
			// aapt resource value: 0x7f08003f
			public const int unexpected_error_message = 2131230783;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
