#pragma warning disable 1591

namespace DallaVik.Droid.UI {
	public partial class Resource {
		
		public class Boolean {
			
			// aapt resource value: 0x7f0e0000
			public const int abc_action_bar_embed_tabs = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int abc_allow_stacked_button_bar = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public const int abc_config_actionMenuItemAllCaps = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int abc_config_closeDialogWhenTouchOutside = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public const int abc_config_showMenuShortcutsWhenKeyboardPresent = 2131623940;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f0d0096
			public const int abc_background_cache_hint_selector_material_dark = 2131558550;
			
			// aapt resource value: 0x7f0d0097
			public const int abc_background_cache_hint_selector_material_light = 2131558551;
			
			// aapt resource value: 0x7f0d0098
			public const int abc_btn_colored_borderless_text_material = 2131558552;
			
			// aapt resource value: 0x7f0d0099
			public const int abc_btn_colored_text_material = 2131558553;
			
			// aapt resource value: 0x7f0d009a
			public const int abc_color_highlight_material = 2131558554;
			
			// aapt resource value: 0x7f0d009b
			public const int abc_hint_foreground_material_dark = 2131558555;
			
			// aapt resource value: 0x7f0d009c
			public const int abc_hint_foreground_material_light = 2131558556;
			
			// aapt resource value: 0x7f0d0004
			public const int abc_input_method_navigation_guard = 2131558404;
			
			// aapt resource value: 0x7f0d009d
			public const int abc_primary_text_disable_only_material_dark = 2131558557;
			
			// aapt resource value: 0x7f0d009e
			public const int abc_primary_text_disable_only_material_light = 2131558558;
			
			// aapt resource value: 0x7f0d009f
			public const int abc_primary_text_material_dark = 2131558559;
			
			// aapt resource value: 0x7f0d00a0
			public const int abc_primary_text_material_light = 2131558560;
			
			// aapt resource value: 0x7f0d00a1
			public const int abc_search_url_text = 2131558561;
			
			// aapt resource value: 0x7f0d0005
			public const int abc_search_url_text_normal = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int abc_search_url_text_pressed = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int abc_search_url_text_selected = 2131558407;
			
			// aapt resource value: 0x7f0d00a2
			public const int abc_secondary_text_material_dark = 2131558562;
			
			// aapt resource value: 0x7f0d00a3
			public const int abc_secondary_text_material_light = 2131558563;
			
			// aapt resource value: 0x7f0d00a4
			public const int abc_tint_btn_checkable = 2131558564;
			
			// aapt resource value: 0x7f0d00a5
			public const int abc_tint_default = 2131558565;
			
			// aapt resource value: 0x7f0d00a6
			public const int abc_tint_edittext = 2131558566;
			
			// aapt resource value: 0x7f0d00a7
			public const int abc_tint_seek_thumb = 2131558567;
			
			// aapt resource value: 0x7f0d00a8
			public const int abc_tint_spinner = 2131558568;
			
			// aapt resource value: 0x7f0d00a9
			public const int abc_tint_switch_track = 2131558569;
			
			// aapt resource value: 0x7f0d0008
			public const int accent_material_dark = 2131558408;
			
			// aapt resource value: 0x7f0d0009
			public const int accent_material_light = 2131558409;
			
			// aapt resource value: 0x7f0d008e
			public const int add_appointment_key = 2131558542;
			
			// aapt resource value: 0x7f0d005e
			public const int additionalColor1 = 2131558494;
			
			// aapt resource value: 0x7f0d005f
			public const int additionalColor2 = 2131558495;
			
			// aapt resource value: 0x7f0d0060
			public const int additionalColor3 = 2131558496;
			
			// aapt resource value: 0x7f0d008f
			public const int appointment_text = 2131558543;
			
			// aapt resource value: 0x7f0d0064
			public const int articlePreviewFirstCardColor = 2131558500;
			
			// aapt resource value: 0x7f0d0065
			public const int articlePreviewSecondCardColor = 2131558501;
			
			// aapt resource value: 0x7f0d0066
			public const int articlePreviewThirdCardColor = 2131558502;
			
			// aapt resource value: 0x7f0d006e
			public const int audioPlayButtonBackground = 2131558510;
			
			// aapt resource value: 0x7f0d0068
			public const int audioPlayerBackgroundDark = 2131558504;
			
			// aapt resource value: 0x7f0d0067
			public const int audioPlayerBackgroundLight = 2131558503;
			
			// aapt resource value: 0x7f0d0075
			public const int audioPlayerStatusbarColor = 2131558517;
			
			// aapt resource value: 0x7f0d0069
			public const int audioPlayerTime = 2131558505;
			
			// aapt resource value: 0x7f0d006a
			public const int audioPlayerTimeRemaining = 2131558506;
			
			// aapt resource value: 0x7f0d006b
			public const int audioSeekbarBackgroundTint = 2131558507;
			
			// aapt resource value: 0x7f0d006c
			public const int audioSeekbarProgressTint = 2131558508;
			
			// aapt resource value: 0x7f0d006d
			public const int audioSeekbarThumb = 2131558509;
			
			// aapt resource value: 0x7f0d000a
			public const int background_floating_material_dark = 2131558410;
			
			// aapt resource value: 0x7f0d000b
			public const int background_floating_material_light = 2131558411;
			
			// aapt resource value: 0x7f0d000c
			public const int background_material_dark = 2131558412;
			
			// aapt resource value: 0x7f0d000d
			public const int background_material_light = 2131558413;
			
			// aapt resource value: 0x7f0d0089
			public const int banner_error_background = 2131558537;
			
			// aapt resource value: 0x7f0d008a
			public const int banner_error_text = 2131558538;
			
			// aapt resource value: 0x7f0d008c
			public const int banner_info_background = 2131558540;
			
			// aapt resource value: 0x7f0d008d
			public const int banner_info_cancel = 2131558541;
			
			// aapt resource value: 0x7f0d008b
			public const int banner_info_text = 2131558539;
			
			// aapt resource value: 0x7f0d0087
			public const int banner_success_background = 2131558535;
			
			// aapt resource value: 0x7f0d0088
			public const int banner_success_text = 2131558536;
			
			// aapt resource value: 0x7f0d000e
			public const int bright_foreground_disabled_material_dark = 2131558414;
			
			// aapt resource value: 0x7f0d000f
			public const int bright_foreground_disabled_material_light = 2131558415;
			
			// aapt resource value: 0x7f0d0010
			public const int bright_foreground_inverse_material_dark = 2131558416;
			
			// aapt resource value: 0x7f0d0011
			public const int bright_foreground_inverse_material_light = 2131558417;
			
			// aapt resource value: 0x7f0d0012
			public const int bright_foreground_material_dark = 2131558418;
			
			// aapt resource value: 0x7f0d0013
			public const int bright_foreground_material_light = 2131558419;
			
			// aapt resource value: 0x7f0d0014
			public const int button_material_dark = 2131558420;
			
			// aapt resource value: 0x7f0d0015
			public const int button_material_light = 2131558421;
			
			// aapt resource value: 0x7f0d00aa
			public const int button_primary_light_text = 2131558570;
			
			// aapt resource value: 0x7f0d00ab
			public const int button_primary_text = 2131558571;
			
			// aapt resource value: 0x7f0d0078
			public const int cardTitleColor = 2131558520;
			
			// aapt resource value: 0x7f0d0000
			public const int cardview_dark_background = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int cardview_light_background = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int cardview_shadow_end_color = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int cardview_shadow_start_color = 2131558403;
			
			// aapt resource value: 0x7f0d007f
			public const int chart_axis_text_color = 2131558527;
			
			// aapt resource value: 0x7f0d007e
			public const int chart_grid_color = 2131558526;
			
			// aapt resource value: 0x7f0d0080
			public const int chart_xaxis_baseline = 2131558528;
			
			// aapt resource value: 0x7f0d004c
			public const int colorAccent = 2131558476;
			
			// aapt resource value: 0x7f0d004d
			public const int colorPrimary = 2131558477;
			
			// aapt resource value: 0x7f0d004e
			public const int colorPrimaryDark = 2131558478;
			
			// aapt resource value: 0x7f0d0095
			public const int content_tag_background_color = 2131558549;
			
			// aapt resource value: 0x7f0d0094
			public const int content_tag_text_color = 2131558548;
			
			// aapt resource value: 0x7f0d0084
			public const int delete_icon_color = 2131558532;
			
			// aapt resource value: 0x7f0d0040
			public const int design_bottom_navigation_shadow_color = 2131558464;
			
			// aapt resource value: 0x7f0d00ac
			public const int design_error = 2131558572;
			
			// aapt resource value: 0x7f0d0041
			public const int design_fab_shadow_end_color = 2131558465;
			
			// aapt resource value: 0x7f0d0042
			public const int design_fab_shadow_mid_color = 2131558466;
			
			// aapt resource value: 0x7f0d0043
			public const int design_fab_shadow_start_color = 2131558467;
			
			// aapt resource value: 0x7f0d0044
			public const int design_fab_stroke_end_inner_color = 2131558468;
			
			// aapt resource value: 0x7f0d0045
			public const int design_fab_stroke_end_outer_color = 2131558469;
			
			// aapt resource value: 0x7f0d0046
			public const int design_fab_stroke_top_inner_color = 2131558470;
			
			// aapt resource value: 0x7f0d0047
			public const int design_fab_stroke_top_outer_color = 2131558471;
			
			// aapt resource value: 0x7f0d0048
			public const int design_snackbar_background_color = 2131558472;
			
			// aapt resource value: 0x7f0d00ad
			public const int design_tint_password_toggle = 2131558573;
			
			// aapt resource value: 0x7f0d0016
			public const int dim_foreground_disabled_material_dark = 2131558422;
			
			// aapt resource value: 0x7f0d0017
			public const int dim_foreground_disabled_material_light = 2131558423;
			
			// aapt resource value: 0x7f0d0018
			public const int dim_foreground_material_dark = 2131558424;
			
			// aapt resource value: 0x7f0d0019
			public const int dim_foreground_material_light = 2131558425;
			
			// aapt resource value: 0x7f0d0062
			public const int disabledButtonBackground = 2131558498;
			
			// aapt resource value: 0x7f0d001a
			public const int error_color_material = 2131558426;
			
			// aapt resource value: 0x7f0d0083
			public const int fab_button_open = 2131558531;
			
			// aapt resource value: 0x7f0d001b
			public const int foreground_material_dark = 2131558427;
			
			// aapt resource value: 0x7f0d001c
			public const int foreground_material_light = 2131558428;
			
			// aapt resource value: 0x7f0d0050
			public const int formMarker = 2131558480;
			
			// aapt resource value: 0x7f0d001d
			public const int highlighted_text_material_dark = 2131558429;
			
			// aapt resource value: 0x7f0d001e
			public const int highlighted_text_material_light = 2131558430;
			
			// aapt resource value: 0x7f0d004b
			public const int ic_launcher_background = 2131558475;
			
			// aapt resource value: 0x7f0d0052
			public const int inputField = 2131558482;
			
			// aapt resource value: 0x7f0d00ae
			public const int interest_list_text = 2131558574;
			
			// aapt resource value: 0x7f0d0051
			public const int line = 2131558481;
			
			// aapt resource value: 0x7f0d0090
			public const int link_approved = 2131558544;
			
			// aapt resource value: 0x7f0d0093
			public const int link_approved_card_border = 2131558547;
			
			// aapt resource value: 0x7f0d0091
			public const int link_pending = 2131558545;
			
			// aapt resource value: 0x7f0d0092
			public const int link_pending_card_border = 2131558546;
			
			// aapt resource value: 0x7f0d007d
			public const int list_seperator_color = 2131558525;
			
			// aapt resource value: 0x7f0d007c
			public const int list_text_color = 2131558524;
			
			// aapt resource value: 0x7f0d001f
			public const int material_blue_grey_800 = 2131558431;
			
			// aapt resource value: 0x7f0d0020
			public const int material_blue_grey_900 = 2131558432;
			
			// aapt resource value: 0x7f0d0021
			public const int material_blue_grey_950 = 2131558433;
			
			// aapt resource value: 0x7f0d0022
			public const int material_deep_teal_200 = 2131558434;
			
			// aapt resource value: 0x7f0d0023
			public const int material_deep_teal_500 = 2131558435;
			
			// aapt resource value: 0x7f0d0024
			public const int material_grey_100 = 2131558436;
			
			// aapt resource value: 0x7f0d0025
			public const int material_grey_300 = 2131558437;
			
			// aapt resource value: 0x7f0d0026
			public const int material_grey_50 = 2131558438;
			
			// aapt resource value: 0x7f0d0027
			public const int material_grey_600 = 2131558439;
			
			// aapt resource value: 0x7f0d0028
			public const int material_grey_800 = 2131558440;
			
			// aapt resource value: 0x7f0d0029
			public const int material_grey_850 = 2131558441;
			
			// aapt resource value: 0x7f0d002a
			public const int material_grey_900 = 2131558442;
			
			// aapt resource value: 0x7f0d0063
			public const int mindfulnessCardUnderline = 2131558499;
			
			// aapt resource value: 0x7f0d0071
			public const int mindfulnessProgressBarBackground = 2131558513;
			
			// aapt resource value: 0x7f0d0070
			public const int mindfulnessProgressBarDownload = 2131558512;
			
			// aapt resource value: 0x7f0d006f
			public const int mindfulnessProgressBarPlay = 2131558511;
			
			// aapt resource value: 0x7f0d0079
			public const int myDataListHeaderBackground = 2131558521;
			
			// aapt resource value: 0x7f0d007a
			public const int my_data_chev_right_tint = 2131558522;
			
			// aapt resource value: 0x7f0d007b
			public const int my_data_icons_color = 2131558523;
			
			// aapt resource value: 0x7f0d0081
			public const int my_data_sub_title = 2131558529;
			
			// aapt resource value: 0x7f0d0049
			public const int notification_action_color_filter = 2131558473;
			
			// aapt resource value: 0x7f0d004a
			public const int notification_icon_bg_color = 2131558474;
			
			// aapt resource value: 0x7f0d003f
			public const int notification_material_background_media_default_color = 2131558463;
			
			// aapt resource value: 0x7f0d0076
			public const int overlayBackground = 2131558518;
			
			// aapt resource value: 0x7f0d0077
			public const int overlaySeperator = 2131558519;
			
			// aapt resource value: 0x7f0d005c
			public const int primaryAlert = 2131558492;
			
			// aapt resource value: 0x7f0d005a
			public const int primaryConfirmation = 2131558490;
			
			// aapt resource value: 0x7f0d0058
			public const int primaryCta = 2131558488;
			
			// aapt resource value: 0x7f0d002b
			public const int primary_dark_material_dark = 2131558443;
			
			// aapt resource value: 0x7f0d002c
			public const int primary_dark_material_light = 2131558444;
			
			// aapt resource value: 0x7f0d002d
			public const int primary_material_dark = 2131558445;
			
			// aapt resource value: 0x7f0d002e
			public const int primary_material_light = 2131558446;
			
			// aapt resource value: 0x7f0d002f
			public const int primary_text_default_material_dark = 2131558447;
			
			// aapt resource value: 0x7f0d0030
			public const int primary_text_default_material_light = 2131558448;
			
			// aapt resource value: 0x7f0d0031
			public const int primary_text_disabled_material_dark = 2131558449;
			
			// aapt resource value: 0x7f0d0032
			public const int primary_text_disabled_material_light = 2131558450;
			
			// aapt resource value: 0x7f0d0061
			public const int qolSelected = 2131558497;
			
			// aapt resource value: 0x7f0d0082
			public const int qol_color = 2131558530;
			
			// aapt resource value: 0x7f0d00af
			public const int qol_radio_text = 2131558575;
			
			// aapt resource value: 0x7f0d00b0
			public const int radio_group_text = 2131558576;
			
			// aapt resource value: 0x7f0d0033
			public const int ripple_material_dark = 2131558451;
			
			// aapt resource value: 0x7f0d0034
			public const int ripple_material_light = 2131558452;
			
			// aapt resource value: 0x7f0d005d
			public const int secondaryAlert = 2131558493;
			
			// aapt resource value: 0x7f0d005b
			public const int secondaryConfirmation = 2131558491;
			
			// aapt resource value: 0x7f0d0059
			public const int secondaryCta = 2131558489;
			
			// aapt resource value: 0x7f0d0035
			public const int secondary_text_default_material_dark = 2131558453;
			
			// aapt resource value: 0x7f0d0036
			public const int secondary_text_default_material_light = 2131558454;
			
			// aapt resource value: 0x7f0d0037
			public const int secondary_text_disabled_material_dark = 2131558455;
			
			// aapt resource value: 0x7f0d0038
			public const int secondary_text_disabled_material_light = 2131558456;
			
			// aapt resource value: 0x7f0d0073
			public const int subheadingBackgroundColor = 2131558515;
			
			// aapt resource value: 0x7f0d0039
			public const int switch_thumb_disabled_material_dark = 2131558457;
			
			// aapt resource value: 0x7f0d003a
			public const int switch_thumb_disabled_material_light = 2131558458;
			
			// aapt resource value: 0x7f0d00b1
			public const int switch_thumb_material_dark = 2131558577;
			
			// aapt resource value: 0x7f0d00b2
			public const int switch_thumb_material_light = 2131558578;
			
			// aapt resource value: 0x7f0d003b
			public const int switch_thumb_normal_material_dark = 2131558459;
			
			// aapt resource value: 0x7f0d003c
			public const int switch_thumb_normal_material_light = 2131558460;
			
			// aapt resource value: 0x7f0d00b3
			public const int tab_dashboard_color = 2131558579;
			
			// aapt resource value: 0x7f0d0057
			public const int textAlert = 2131558487;
			
			// aapt resource value: 0x7f0d0053
			public const int textColorPrimary = 2131558483;
			
			// aapt resource value: 0x7f0d0054
			public const int textColorSecondary = 2131558484;
			
			// aapt resource value: 0x7f0d0055
			public const int textColorTertiary = 2131558485;
			
			// aapt resource value: 0x7f0d0056
			public const int textPlaceholder = 2131558486;
			
			// aapt resource value: 0x7f0d004f
			public const int titleBarTextColor = 2131558479;
			
			// aapt resource value: 0x7f0d0072
			public const int toolbarBackgroundColor = 2131558514;
			
			// aapt resource value: 0x7f0d003d
			public const int tooltip_background_dark = 2131558461;
			
			// aapt resource value: 0x7f0d003e
			public const int tooltip_background_light = 2131558462;
			
			// aapt resource value: 0x7f0d0086
			public const int version_background_color = 2131558534;
			
			// aapt resource value: 0x7f0d0085
			public const int version_text_color = 2131558533;
			
			// aapt resource value: 0x7f0d0074
			public const int windowBackground = 2131558516;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f0a0015
			public const int abc_action_bar_content_inset_material = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int abc_action_bar_content_inset_with_nav = 2131361814;
			
			// aapt resource value: 0x7f0a000a
			public const int abc_action_bar_default_height_material = 2131361802;
			
			// aapt resource value: 0x7f0a0017
			public const int abc_action_bar_default_padding_end_material = 2131361815;
			
			// aapt resource value: 0x7f0a0018
			public const int abc_action_bar_default_padding_start_material = 2131361816;
			
			// aapt resource value: 0x7f0a001a
			public const int abc_action_bar_elevation_material = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int abc_action_bar_icon_vertical_padding_material = 2131361819;
			
			// aapt resource value: 0x7f0a001c
			public const int abc_action_bar_overflow_padding_end_material = 2131361820;
			
			// aapt resource value: 0x7f0a001d
			public const int abc_action_bar_overflow_padding_start_material = 2131361821;
			
			// aapt resource value: 0x7f0a000b
			public const int abc_action_bar_progress_bar_size = 2131361803;
			
			// aapt resource value: 0x7f0a001e
			public const int abc_action_bar_stacked_max_height = 2131361822;
			
			// aapt resource value: 0x7f0a001f
			public const int abc_action_bar_stacked_tab_max_width = 2131361823;
			
			// aapt resource value: 0x7f0a0020
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131361824;
			
			// aapt resource value: 0x7f0a0021
			public const int abc_action_bar_subtitle_top_margin_material = 2131361825;
			
			// aapt resource value: 0x7f0a0022
			public const int abc_action_button_min_height_material = 2131361826;
			
			// aapt resource value: 0x7f0a0023
			public const int abc_action_button_min_width_material = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public const int abc_action_button_min_width_overflow_material = 2131361828;
			
			// aapt resource value: 0x7f0a0009
			public const int abc_alert_dialog_button_bar_height = 2131361801;
			
			// aapt resource value: 0x7f0a0025
			public const int abc_button_inset_horizontal_material = 2131361829;
			
			// aapt resource value: 0x7f0a0026
			public const int abc_button_inset_vertical_material = 2131361830;
			
			// aapt resource value: 0x7f0a0027
			public const int abc_button_padding_horizontal_material = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public const int abc_button_padding_vertical_material = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public const int abc_cascading_menus_min_smallest_width = 2131361833;
			
			// aapt resource value: 0x7f0a000e
			public const int abc_config_prefDialogWidth = 2131361806;
			
			// aapt resource value: 0x7f0a002a
			public const int abc_control_corner_material = 2131361834;
			
			// aapt resource value: 0x7f0a002b
			public const int abc_control_inset_material = 2131361835;
			
			// aapt resource value: 0x7f0a002c
			public const int abc_control_padding_material = 2131361836;
			
			// aapt resource value: 0x7f0a000f
			public const int abc_dialog_fixed_height_major = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int abc_dialog_fixed_height_minor = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int abc_dialog_fixed_width_major = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int abc_dialog_fixed_width_minor = 2131361810;
			
			// aapt resource value: 0x7f0a002d
			public const int abc_dialog_list_padding_bottom_no_buttons = 2131361837;
			
			// aapt resource value: 0x7f0a002e
			public const int abc_dialog_list_padding_top_no_title = 2131361838;
			
			// aapt resource value: 0x7f0a0013
			public const int abc_dialog_min_width_major = 2131361811;
			
			// aapt resource value: 0x7f0a0014
			public const int abc_dialog_min_width_minor = 2131361812;
			
			// aapt resource value: 0x7f0a002f
			public const int abc_dialog_padding_material = 2131361839;
			
			// aapt resource value: 0x7f0a0030
			public const int abc_dialog_padding_top_material = 2131361840;
			
			// aapt resource value: 0x7f0a0031
			public const int abc_dialog_title_divider_material = 2131361841;
			
			// aapt resource value: 0x7f0a0032
			public const int abc_disabled_alpha_material_dark = 2131361842;
			
			// aapt resource value: 0x7f0a0033
			public const int abc_disabled_alpha_material_light = 2131361843;
			
			// aapt resource value: 0x7f0a0034
			public const int abc_dropdownitem_icon_width = 2131361844;
			
			// aapt resource value: 0x7f0a0035
			public const int abc_dropdownitem_text_padding_left = 2131361845;
			
			// aapt resource value: 0x7f0a0036
			public const int abc_dropdownitem_text_padding_right = 2131361846;
			
			// aapt resource value: 0x7f0a0037
			public const int abc_edit_text_inset_bottom_material = 2131361847;
			
			// aapt resource value: 0x7f0a0038
			public const int abc_edit_text_inset_horizontal_material = 2131361848;
			
			// aapt resource value: 0x7f0a0039
			public const int abc_edit_text_inset_top_material = 2131361849;
			
			// aapt resource value: 0x7f0a003a
			public const int abc_floating_window_z = 2131361850;
			
			// aapt resource value: 0x7f0a003b
			public const int abc_list_item_padding_horizontal_material = 2131361851;
			
			// aapt resource value: 0x7f0a003c
			public const int abc_panel_menu_list_width = 2131361852;
			
			// aapt resource value: 0x7f0a003d
			public const int abc_progress_bar_height_material = 2131361853;
			
			// aapt resource value: 0x7f0a003e
			public const int abc_search_view_preferred_height = 2131361854;
			
			// aapt resource value: 0x7f0a003f
			public const int abc_search_view_preferred_width = 2131361855;
			
			// aapt resource value: 0x7f0a0040
			public const int abc_seekbar_track_background_height_material = 2131361856;
			
			// aapt resource value: 0x7f0a0041
			public const int abc_seekbar_track_progress_height_material = 2131361857;
			
			// aapt resource value: 0x7f0a0042
			public const int abc_select_dialog_padding_start_material = 2131361858;
			
			// aapt resource value: 0x7f0a0019
			public const int abc_switch_padding = 2131361817;
			
			// aapt resource value: 0x7f0a0043
			public const int abc_text_size_body_1_material = 2131361859;
			
			// aapt resource value: 0x7f0a0044
			public const int abc_text_size_body_2_material = 2131361860;
			
			// aapt resource value: 0x7f0a0045
			public const int abc_text_size_button_material = 2131361861;
			
			// aapt resource value: 0x7f0a0046
			public const int abc_text_size_caption_material = 2131361862;
			
			// aapt resource value: 0x7f0a0047
			public const int abc_text_size_display_1_material = 2131361863;
			
			// aapt resource value: 0x7f0a0048
			public const int abc_text_size_display_2_material = 2131361864;
			
			// aapt resource value: 0x7f0a0049
			public const int abc_text_size_display_3_material = 2131361865;
			
			// aapt resource value: 0x7f0a004a
			public const int abc_text_size_display_4_material = 2131361866;
			
			// aapt resource value: 0x7f0a004b
			public const int abc_text_size_headline_material = 2131361867;
			
			// aapt resource value: 0x7f0a004c
			public const int abc_text_size_large_material = 2131361868;
			
			// aapt resource value: 0x7f0a004d
			public const int abc_text_size_medium_material = 2131361869;
			
			// aapt resource value: 0x7f0a004e
			public const int abc_text_size_menu_header_material = 2131361870;
			
			// aapt resource value: 0x7f0a004f
			public const int abc_text_size_menu_material = 2131361871;
			
			// aapt resource value: 0x7f0a0050
			public const int abc_text_size_small_material = 2131361872;
			
			// aapt resource value: 0x7f0a0051
			public const int abc_text_size_subhead_material = 2131361873;
			
			// aapt resource value: 0x7f0a000c
			public const int abc_text_size_subtitle_material_toolbar = 2131361804;
			
			// aapt resource value: 0x7f0a0052
			public const int abc_text_size_title_material = 2131361874;
			
			// aapt resource value: 0x7f0a000d
			public const int abc_text_size_title_material_toolbar = 2131361805;
			
			// aapt resource value: 0x7f0a0124
			public const int add_data_icon_warning_height = 2131362084;
			
			// aapt resource value: 0x7f0a0125
			public const int add_data_icon_warning_width = 2131362085;
			
			// aapt resource value: 0x7f0a0113
			public const int add_data_info_icon_margin_right = 2131362067;
			
			// aapt resource value: 0x7f0a0111
			public const int add_data_info_icon_size = 2131362065;
			
			// aapt resource value: 0x7f0a0112
			public const int add_data_info_margin_bottom = 2131362066;
			
			// aapt resource value: 0x7f0a0110
			public const int add_data_info_padding = 2131362064;
			
			// aapt resource value: 0x7f0a010b
			public const int add_data_input_container_margin_top = 2131362059;
			
			// aapt resource value: 0x7f0a0106
			public const int add_data_label_color_margin_right = 2131362054;
			
			// aapt resource value: 0x7f0a0103
			public const int add_data_label_color_size = 2131362051;
			
			// aapt resource value: 0x7f0a0104
			public const int add_data_label_disclosure_height = 2131362052;
			
			// aapt resource value: 0x7f0a0105
			public const int add_data_label_disclosure_width = 2131362053;
			
			// aapt resource value: 0x7f0a0102
			public const int add_data_overlay_list_margin_bottom = 2131362050;
			
			// aapt resource value: 0x7f0a010f
			public const int add_data_overlay_title_icon_margin_right = 2131362063;
			
			// aapt resource value: 0x7f0a010e
			public const int add_data_overlay_title_icon_size = 2131362062;
			
			// aapt resource value: 0x7f0a010d
			public const int add_data_overlay_title_margin_top = 2131362061;
			
			// aapt resource value: 0x7f0a0108
			public const int add_data_plus_icon_height = 2131362056;
			
			// aapt resource value: 0x7f0a010a
			public const int add_data_plus_icon_margin_right = 2131362058;
			
			// aapt resource value: 0x7f0a0109
			public const int add_data_plus_icon_width = 2131362057;
			
			// aapt resource value: 0x7f0a010c
			public const int add_data_title_margin_top = 2131362060;
			
			// aapt resource value: 0x7f0a0107
			public const int add_data_unit_margin_right = 2131362055;
			
			// aapt resource value: 0x7f0a0154
			public const int appointment_add_button_margin_top = 2131362132;
			
			// aapt resource value: 0x7f0a0152
			public const int appointment_add_icon_margin_right = 2131362130;
			
			// aapt resource value: 0x7f0a0153
			public const int appointment_add_icon_size = 2131362131;
			
			// aapt resource value: 0x7f0a0158
			public const int appointment_card_radius = 2131362136;
			
			// aapt resource value: 0x7f0a015a
			public const int appointment_date_padding_horizontal = 2131362138;
			
			// aapt resource value: 0x7f0a0159
			public const int appointment_date_padding_vertical = 2131362137;
			
			// aapt resource value: 0x7f0a015b
			public const int appointment_delete_icon_size = 2131362139;
			
			// aapt resource value: 0x7f0a015c
			public const int appointment_delete_margin = 2131362140;
			
			// aapt resource value: 0x7f0a015d
			public const int appointment_guide_icon_size = 2131362141;
			
			// aapt resource value: 0x7f0a0157
			public const int appointment_line_width = 2131362135;
			
			// aapt resource value: 0x7f0a0156
			public const int appointments_date_margin_top = 2131362134;
			
			// aapt resource value: 0x7f0a0155
			public const int appointments_key_dates_margin_top = 2131362133;
			
			// aapt resource value: 0x7f0a00f1
			public const int article_hero_image_height = 2131362033;
			
			// aapt resource value: 0x7f0a00f2
			public const int article_page_padding = 2131362034;
			
			// aapt resource value: 0x7f0a00f0
			public const int audio_player_button_margin = 2131362032;
			
			// aapt resource value: 0x7f0a00ef
			public const int audio_player_button_size = 2131362031;
			
			// aapt resource value: 0x7f0a00ee
			public const int audio_player_seekbar_thumb_size = 2131362030;
			
			// aapt resource value: 0x7f0a00ec
			public const int audio_player_time_padding = 2131362028;
			
			// aapt resource value: 0x7f0a00ed
			public const int audio_player_time_padding_top = 2131362029;
			
			// aapt resource value: 0x7f0a00d7
			public const int banner_padding_top = 2131362007;
			
			// aapt resource value: 0x7f0a00d8
			public const int banner_underline_height = 2131362008;
			
			// aapt resource value: 0x7f0a00d3
			public const int button_group_margin_bottom = 2131362003;
			
			// aapt resource value: 0x7f0a00d9
			public const int button_loader_size = 2131362009;
			
			// aapt resource value: 0x7f0a00de
			public const int button_margin_bottom = 2131362014;
			
			// aapt resource value: 0x7f0a00da
			public const int button_padding = 2131362010;
			
			// aapt resource value: 0x7f0a00b5
			public const int card_clock_icon_margin_right = 2131361973;
			
			// aapt resource value: 0x7f0a00b4
			public const int card_clock_icon_size = 2131361972;
			
			// aapt resource value: 0x7f0a00ad
			public const int card_corner_radius = 2131361965;
			
			// aapt resource value: 0x7f0a00a8
			public const int card_elevation = 2131361960;
			
			// aapt resource value: 0x7f0a00a9
			public const int card_elevation_vertical = 2131361961;
			
			// aapt resource value: 0x7f0a00af
			public const int card_favourites_size = 2131361967;
			
			// aapt resource value: 0x7f0a00b6
			public const int card_horizontal_width = 2131361974;
			
			// aapt resource value: 0x7f0a00b3
			public const int card_image_height = 2131361971;
			
			// aapt resource value: 0x7f0a00ae
			public const int card_left_section_width = 2131361966;
			
			// aapt resource value: 0x7f0a00aa
			public const int card_margin = 2131361962;
			
			// aapt resource value: 0x7f0a00ab
			public const int card_margin_vertical = 2131361963;
			
			// aapt resource value: 0x7f0a0118
			public const int card_measurement_chart_height = 2131362072;
			
			// aapt resource value: 0x7f0a0114
			public const int card_my_data_horizontal_width = 2131362068;
			
			// aapt resource value: 0x7f0a0116
			public const int card_my_data_icon_margin_right = 2131362070;
			
			// aapt resource value: 0x7f0a0115
			public const int card_my_data_icon_size = 2131362069;
			
			// aapt resource value: 0x7f0a0151
			public const int card_my_data_icon_width = 2131362129;
			
			// aapt resource value: 0x7f0a0117
			public const int card_my_data_title_padding = 2131362071;
			
			// aapt resource value: 0x7f0a00a7
			public const int card_padding = 2131361959;
			
			// aapt resource value: 0x7f0a00b2
			public const int card_progress_margin_bottom = 2131361970;
			
			// aapt resource value: 0x7f0a00b1
			public const int card_progress_margin_top = 2131361969;
			
			// aapt resource value: 0x7f0a00a6
			public const int card_title_margin_bottom = 2131361958;
			
			// aapt resource value: 0x7f0a00b0
			public const int card_underline_height = 2131361968;
			
			// aapt resource value: 0x7f0a00ac
			public const int card_vertical_margin = 2131361964;
			
			// aapt resource value: 0x7f0a0006
			public const int cardview_compat_inset_shadow = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int cardview_default_elevation = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int cardview_default_radius = 2131361800;
			
			// aapt resource value: 0x7f0a0137
			public const int chart_chev_height = 2131362103;
			
			// aapt resource value: 0x7f0a0138
			public const int chart_chev_padding = 2131362104;
			
			// aapt resource value: 0x7f0a0136
			public const int chart_chev_width = 2131362102;
			
			// aapt resource value: 0x7f0a0139
			public const int chart_date_padding_horizontal = 2131362105;
			
			// aapt resource value: 0x7f0a0141
			public const int chart_margin_right = 2131362113;
			
			// aapt resource value: 0x7f0a0134
			public const int chart_marker_size = 2131362100;
			
			// aapt resource value: 0x7f0a0135
			public const int chart_marker_stroke_width = 2131362101;
			
			// aapt resource value: 0x7f0a013a
			public const int chart_nav_margin_top = 2131362106;
			
			// aapt resource value: 0x7f0a013c
			public const int chart_overlay_icon_margin_right = 2131362108;
			
			// aapt resource value: 0x7f0a013b
			public const int chart_overlay_icon_size = 2131362107;
			
			// aapt resource value: 0x7f0a0140
			public const int chart_overlay_margin_top = 2131362112;
			
			// aapt resource value: 0x7f0a013f
			public const int chart_overlay_row_padding_bottom = 2131362111;
			
			// aapt resource value: 0x7f0a013e
			public const int chart_overlay_row_padding_top = 2131362110;
			
			// aapt resource value: 0x7f0a013d
			public const int chart_overlay_text_margin_right = 2131362109;
			
			// aapt resource value: 0x7f0a00ba
			public const int chev_button_padding_bottom = 2131361978;
			
			// aapt resource value: 0x7f0a00b9
			public const int chev_button_padding_top = 2131361977;
			
			// aapt resource value: 0x7f0a00b8
			public const int circle_button_icon_width = 2131361976;
			
			// aapt resource value: 0x7f0a00b7
			public const int circle_button_width = 2131361975;
			
			// aapt resource value: 0x7f0a008e
			public const int compat_button_inset_horizontal_material = 2131361934;
			
			// aapt resource value: 0x7f0a008f
			public const int compat_button_inset_vertical_material = 2131361935;
			
			// aapt resource value: 0x7f0a0090
			public const int compat_button_padding_horizontal_material = 2131361936;
			
			// aapt resource value: 0x7f0a0091
			public const int compat_button_padding_vertical_material = 2131361937;
			
			// aapt resource value: 0x7f0a0092
			public const int compat_control_corner_material = 2131361938;
			
			// aapt resource value: 0x7f0a0171
			public const int content_tag_horizontal_padding = 2131362161;
			
			// aapt resource value: 0x7f0a0170
			public const int content_tag_vertical_padding = 2131362160;
			
			// aapt resource value: 0x7f0a006c
			public const int design_appbar_elevation = 2131361900;
			
			// aapt resource value: 0x7f0a006d
			public const int design_bottom_navigation_active_item_max_width = 2131361901;
			
			// aapt resource value: 0x7f0a006e
			public const int design_bottom_navigation_active_text_size = 2131361902;
			
			// aapt resource value: 0x7f0a006f
			public const int design_bottom_navigation_elevation = 2131361903;
			
			// aapt resource value: 0x7f0a0070
			public const int design_bottom_navigation_height = 2131361904;
			
			// aapt resource value: 0x7f0a0071
			public const int design_bottom_navigation_item_max_width = 2131361905;
			
			// aapt resource value: 0x7f0a0072
			public const int design_bottom_navigation_item_min_width = 2131361906;
			
			// aapt resource value: 0x7f0a0073
			public const int design_bottom_navigation_margin = 2131361907;
			
			// aapt resource value: 0x7f0a0074
			public const int design_bottom_navigation_shadow_height = 2131361908;
			
			// aapt resource value: 0x7f0a0075
			public const int design_bottom_navigation_text_size = 2131361909;
			
			// aapt resource value: 0x7f0a0076
			public const int design_bottom_sheet_modal_elevation = 2131361910;
			
			// aapt resource value: 0x7f0a0077
			public const int design_bottom_sheet_peek_height_min = 2131361911;
			
			// aapt resource value: 0x7f0a0078
			public const int design_fab_border_width = 2131361912;
			
			// aapt resource value: 0x7f0a0079
			public const int design_fab_elevation = 2131361913;
			
			// aapt resource value: 0x7f0a007a
			public const int design_fab_image_size = 2131361914;
			
			// aapt resource value: 0x7f0a007b
			public const int design_fab_size_mini = 2131361915;
			
			// aapt resource value: 0x7f0a007c
			public const int design_fab_size_normal = 2131361916;
			
			// aapt resource value: 0x7f0a007d
			public const int design_fab_translation_z_pressed = 2131361917;
			
			// aapt resource value: 0x7f0a007e
			public const int design_navigation_elevation = 2131361918;
			
			// aapt resource value: 0x7f0a007f
			public const int design_navigation_icon_padding = 2131361919;
			
			// aapt resource value: 0x7f0a0080
			public const int design_navigation_icon_size = 2131361920;
			
			// aapt resource value: 0x7f0a0064
			public const int design_navigation_max_width = 2131361892;
			
			// aapt resource value: 0x7f0a0081
			public const int design_navigation_padding_bottom = 2131361921;
			
			// aapt resource value: 0x7f0a0082
			public const int design_navigation_separator_vertical_padding = 2131361922;
			
			// aapt resource value: 0x7f0a0065
			public const int design_snackbar_action_inline_max_width = 2131361893;
			
			// aapt resource value: 0x7f0a0066
			public const int design_snackbar_background_corner_radius = 2131361894;
			
			// aapt resource value: 0x7f0a0083
			public const int design_snackbar_elevation = 2131361923;
			
			// aapt resource value: 0x7f0a0067
			public const int design_snackbar_extra_spacing_horizontal = 2131361895;
			
			// aapt resource value: 0x7f0a0068
			public const int design_snackbar_max_width = 2131361896;
			
			// aapt resource value: 0x7f0a0069
			public const int design_snackbar_min_width = 2131361897;
			
			// aapt resource value: 0x7f0a0084
			public const int design_snackbar_padding_horizontal = 2131361924;
			
			// aapt resource value: 0x7f0a0085
			public const int design_snackbar_padding_vertical = 2131361925;
			
			// aapt resource value: 0x7f0a006a
			public const int design_snackbar_padding_vertical_2lines = 2131361898;
			
			// aapt resource value: 0x7f0a0086
			public const int design_snackbar_text_size = 2131361926;
			
			// aapt resource value: 0x7f0a0087
			public const int design_tab_max_width = 2131361927;
			
			// aapt resource value: 0x7f0a006b
			public const int design_tab_scrollable_min_width = 2131361899;
			
			// aapt resource value: 0x7f0a0088
			public const int design_tab_text_size = 2131361928;
			
			// aapt resource value: 0x7f0a0089
			public const int design_tab_text_size_2line = 2131361929;
			
			// aapt resource value: 0x7f0a0053
			public const int disabled_alpha_material_dark = 2131361875;
			
			// aapt resource value: 0x7f0a0054
			public const int disabled_alpha_material_light = 2131361876;
			
			// aapt resource value: 0x7f0a00ce
			public const int edittext_margin_bottom = 2131361998;
			
			// aapt resource value: 0x7f0a00cd
			public const int edittext_padding_bottom = 2131361997;
			
			// aapt resource value: 0x7f0a00ca
			public const int edittext_padding_left = 2131361994;
			
			// aapt resource value: 0x7f0a00cb
			public const int edittext_padding_right = 2131361995;
			
			// aapt resource value: 0x7f0a00cc
			public const int edittext_padding_top = 2131361996;
			
			// aapt resource value: 0x7f0a015e
			public const int empty_appointments_icon_margin_top = 2131362142;
			
			// aapt resource value: 0x7f0a0127
			public const int empty_favourites_icon_height = 2131362087;
			
			// aapt resource value: 0x7f0a0129
			public const int empty_favourites_icon_margin_bottom = 2131362089;
			
			// aapt resource value: 0x7f0a0128
			public const int empty_favourites_icon_margin_top = 2131362088;
			
			// aapt resource value: 0x7f0a0126
			public const int empty_favourites_icon_width = 2131362086;
			
			// aapt resource value: 0x7f0a012c
			public const int empty_favourites_line_margin_bottom = 2131362092;
			
			// aapt resource value: 0x7f0a012d
			public const int empty_favourites_line_width = 2131362093;
			
			// aapt resource value: 0x7f0a012a
			public const int empty_favourites_mountain_margin_top = 2131362090;
			
			// aapt resource value: 0x7f0a012b
			public const int empty_favourites_title_margin_bottom = 2131362091;
			
			// aapt resource value: 0x7f0a00d6
			public const int error_banner_icon_size = 2131362006;
			
			// aapt resource value: 0x7f0a00d5
			public const int error_banner_padding_horizontal = 2131362005;
			
			// aapt resource value: 0x7f0a00d4
			public const int error_banner_padding_vertical = 2131362004;
			
			// aapt resource value: 0x7f0a0000
			public const int fastscroll_default_thickness = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int fastscroll_margin = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int fastscroll_minimum_range = 2131361794;
			
			// aapt resource value: 0x7f0a0055
			public const int highlight_alpha_material_colored = 2131361877;
			
			// aapt resource value: 0x7f0a0056
			public const int highlight_alpha_material_dark = 2131361878;
			
			// aapt resource value: 0x7f0a0057
			public const int highlight_alpha_material_light = 2131361879;
			
			// aapt resource value: 0x7f0a0058
			public const int hint_alpha_material_dark = 2131361880;
			
			// aapt resource value: 0x7f0a0059
			public const int hint_alpha_material_light = 2131361881;
			
			// aapt resource value: 0x7f0a005a
			public const int hint_pressed_alpha_material_dark = 2131361882;
			
			// aapt resource value: 0x7f0a005b
			public const int hint_pressed_alpha_material_light = 2131361883;
			
			// aapt resource value: 0x7f0a00f9
			public const int interests_list_icon_size = 2131362041;
			
			// aapt resource value: 0x7f0a00f8
			public const int interests_list_margin = 2131362040;
			
			// aapt resource value: 0x7f0a00fa
			public const int interests_list_margin_bottom = 2131362042;
			
			// aapt resource value: 0x7f0a00f7
			public const int interests_list_padding = 2131362039;
			
			// aapt resource value: 0x7f0a00fb
			public const int interests_list_text_padding = 2131362043;
			
			// aapt resource value: 0x7f0a0003
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int item_touch_helper_swipe_escape_max_velocity = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int item_touch_helper_swipe_escape_velocity = 2131361797;
			
			// aapt resource value: 0x7f0a00d2
			public const int label_margin_bottom = 2131362002;
			
			// aapt resource value: 0x7f0a0160
			public const int line_height = 2131362144;
			
			// aapt resource value: 0x7f0a0167
			public const int link_card_min_height = 2131362151;
			
			// aapt resource value: 0x7f0a011f
			public const int list_chev_height = 2131362079;
			
			// aapt resource value: 0x7f0a011e
			public const int list_chev_margin_left = 2131362078;
			
			// aapt resource value: 0x7f0a0121
			public const int list_chev_margin_right = 2131362081;
			
			// aapt resource value: 0x7f0a0120
			public const int list_chev_width = 2131362080;
			
			// aapt resource value: 0x7f0a0122
			public const int list_item_padding_bottom = 2131362082;
			
			// aapt resource value: 0x7f0a0123
			public const int list_item_padding_top = 2131362083;
			
			// aapt resource value: 0x7f0a011d
			public const int list_seperator_title_vertical_padding = 2131362077;
			
			// aapt resource value: 0x7f0a00d0
			public const int login_logo_height = 2131362000;
			
			// aapt resource value: 0x7f0a00d1
			public const int login_logo_margin_bottom = 2131362001;
			
			// aapt resource value: 0x7f0a00cf
			public const int login_logo_width = 2131361999;
			
			// aapt resource value: 0x7f0a0133
			public const int measurement_info_padding_bottom = 2131362099;
			
			// aapt resource value: 0x7f0a0132
			public const int measurement_info_padding_top = 2131362098;
			
			// aapt resource value: 0x7f0a0130
			public const int measurement_key_margin_top = 2131362096;
			
			// aapt resource value: 0x7f0a012f
			public const int measurement_key_padding_horizontal = 2131362095;
			
			// aapt resource value: 0x7f0a012e
			public const int measurement_key_padding_vertical = 2131362094;
			
			// aapt resource value: 0x7f0a0131
			public const int measurement_key_stroke_width = 2131362097;
			
			// aapt resource value: 0x7f0a0163
			public const int mindfulness_voice_group_padding_top = 2131362147;
			
			// aapt resource value: 0x7f0a0162
			public const int mindfulness_voice_radio_margin = 2131362146;
			
			// aapt resource value: 0x7f0a0165
			public const int mindfulness_voice_radio_padding = 2131362149;
			
			// aapt resource value: 0x7f0a0161
			public const int mindfulness_voice_radio_size = 2131362145;
			
			// aapt resource value: 0x7f0a0164
			public const int mindfulness_voice_toggle_padding_bottom = 2131362148;
			
			// aapt resource value: 0x7f0a0145
			public const int my_data_chart_fragment_height = 2131362117;
			
			// aapt resource value: 0x7f0a011c
			public const int my_data_icon_margin_right = 2131362076;
			
			// aapt resource value: 0x7f0a011b
			public const int my_data_icon_size = 2131362075;
			
			// aapt resource value: 0x7f0a0144
			public const int my_data_no_data_card_padding = 2131362116;
			
			// aapt resource value: 0x7f0a0143
			public const int my_data_no_data_icon_margin_bottom = 2131362115;
			
			// aapt resource value: 0x7f0a0142
			public const int my_data_no_data_icon_size = 2131362114;
			
			// aapt resource value: 0x7f0a0119
			public const int my_data_title_margin_bottom = 2131362073;
			
			// aapt resource value: 0x7f0a011a
			public const int my_data_title_margin_top = 2131362074;
			
			// aapt resource value: 0x7f0a00e0
			public const int nav_icon_back_height = 2131362016;
			
			// aapt resource value: 0x7f0a00df
			public const int nav_icon_back_size = 2131362015;
			
			// aapt resource value: 0x7f0a0093
			public const int notification_action_icon_size = 2131361939;
			
			// aapt resource value: 0x7f0a0094
			public const int notification_action_text_size = 2131361940;
			
			// aapt resource value: 0x7f0a0095
			public const int notification_big_circle_margin = 2131361941;
			
			// aapt resource value: 0x7f0a008b
			public const int notification_content_margin_start = 2131361931;
			
			// aapt resource value: 0x7f0a0096
			public const int notification_large_icon_height = 2131361942;
			
			// aapt resource value: 0x7f0a0097
			public const int notification_large_icon_width = 2131361943;
			
			// aapt resource value: 0x7f0a008c
			public const int notification_main_column_padding_top = 2131361932;
			
			// aapt resource value: 0x7f0a008d
			public const int notification_media_narrow_margin = 2131361933;
			
			// aapt resource value: 0x7f0a0098
			public const int notification_right_icon_size = 2131361944;
			
			// aapt resource value: 0x7f0a008a
			public const int notification_right_side_padding_top = 2131361930;
			
			// aapt resource value: 0x7f0a0099
			public const int notification_small_icon_background_padding = 2131361945;
			
			// aapt resource value: 0x7f0a009a
			public const int notification_small_icon_size_as_large = 2131361946;
			
			// aapt resource value: 0x7f0a009b
			public const int notification_subtext_size = 2131361947;
			
			// aapt resource value: 0x7f0a009c
			public const int notification_top_pad = 2131361948;
			
			// aapt resource value: 0x7f0a009d
			public const int notification_top_pad_large_text = 2131361949;
			
			// aapt resource value: 0x7f0a014f
			public const int privacy_copy_size = 2131362127;
			
			// aapt resource value: 0x7f0a0150
			public const int privacy_info_padding = 2131362128;
			
			// aapt resource value: 0x7f0a00f5
			public const int profile_setup_circle_margin_bottom = 2131362037;
			
			// aapt resource value: 0x7f0a00f4
			public const int profile_setup_circle_margin_top = 2131362036;
			
			// aapt resource value: 0x7f0a00f3
			public const int profile_setup_circle_size = 2131362035;
			
			// aapt resource value: 0x7f0a00f6
			public const int profile_setup_step_margin_bottom = 2131362038;
			
			// aapt resource value: 0x7f0a00c2
			public const int qol_radio_height = 2131361986;
			
			// aapt resource value: 0x7f0a00c3
			public const int qol_radio_height_inside = 2131361987;
			
			// aapt resource value: 0x7f0a00c1
			public const int qol_radio_padding = 2131361985;
			
			// aapt resource value: 0x7f0a00c0
			public const int qol_radio_radius = 2131361984;
			
			// aapt resource value: 0x7f0a00bb
			public const int qol_section_padding_bottom = 2131361979;
			
			// aapt resource value: 0x7f0a00bc
			public const int qol_section_padding_top = 2131361980;
			
			// aapt resource value: 0x7f0a00be
			public const int qol_subtitle_margin_bottom = 2131361982;
			
			// aapt resource value: 0x7f0a00bf
			public const int qol_subtitle_margin_top = 2131361983;
			
			// aapt resource value: 0x7f0a00bd
			public const int qol_title_margin_bottom = 2131361981;
			
			// aapt resource value: 0x7f0a016f
			public const int quote_card_content_padding = 2131362159;
			
			// aapt resource value: 0x7f0a016d
			public const int quote_card_date_padding = 2131362157;
			
			// aapt resource value: 0x7f0a016e
			public const int quote_card_date_width = 2131362158;
			
			// aapt resource value: 0x7f0a0169
			public const int quote_card_padding = 2131362153;
			
			// aapt resource value: 0x7f0a0168
			public const int quote_icon_size = 2131362152;
			
			// aapt resource value: 0x7f0a016b
			public const int quote_text_margin = 2131362155;
			
			// aapt resource value: 0x7f0a016a
			public const int quote_text_margin_top = 2131362154;
			
			// aapt resource value: 0x7f0a016c
			public const int quotee_margin_bottom = 2131362156;
			
			// aapt resource value: 0x7f0a00e4
			public const int radio_group_button_icon_padding = 2131362020;
			
			// aapt resource value: 0x7f0a00e3
			public const int radio_group_button_margin = 2131362019;
			
			// aapt resource value: 0x7f0a00e1
			public const int radio_group_button_padding = 2131362017;
			
			// aapt resource value: 0x7f0a00e2
			public const int radio_group_button_padding_large = 2131362018;
			
			// aapt resource value: 0x7f0a00fc
			public const int radio_with_icon_padding = 2131362044;
			
			// aapt resource value: 0x7f0a0166
			public const int relative_layout_button_bottom_padding = 2131362150;
			
			// aapt resource value: 0x7f0a014b
			public const int settings_option_icon_height = 2131362123;
			
			// aapt resource value: 0x7f0a014c
			public const int settings_option_icon_width = 2131362124;
			
			// aapt resource value: 0x7f0a014e
			public const int settings_option_padding = 2131362126;
			
			// aapt resource value: 0x7f0a014d
			public const int settings_recycler_view_margin_bottom = 2131362125;
			
			// aapt resource value: 0x7f0a0147
			public const int settings_version_icon_height = 2131362119;
			
			// aapt resource value: 0x7f0a0148
			public const int settings_version_icon_margin = 2131362120;
			
			// aapt resource value: 0x7f0a0146
			public const int settings_version_icon_width = 2131362118;
			
			// aapt resource value: 0x7f0a009e
			public const int side_screen_padding = 2131361950;
			
			// aapt resource value: 0x7f0a00fd
			public const int small_heading_horizontal_padding = 2131362045;
			
			// aapt resource value: 0x7f0a00fe
			public const int small_heading_vertical_padding = 2131362046;
			
			// aapt resource value: 0x7f0a00c4
			public const int splash_logo_margin_bottom = 2131361988;
			
			// aapt resource value: 0x7f0a00c5
			public const int splash_logo_margin_top = 2131361989;
			
			// aapt resource value: 0x7f0a0100
			public const int sub_title_icon_margin_right = 2131362048;
			
			// aapt resource value: 0x7f0a0101
			public const int sub_title_icon_padding_bottom = 2131362049;
			
			// aapt resource value: 0x7f0a00ff
			public const int sub_title_icon_size = 2131362047;
			
			// aapt resource value: 0x7f0a00a5
			public const int subheader_margin_bottom = 2131361957;
			
			// aapt resource value: 0x7f0a00a4
			public const int subtitle_margin_bottom = 2131361956;
			
			// aapt resource value: 0x7f0a00e8
			public const int success_icon_height = 2131362024;
			
			// aapt resource value: 0x7f0a00e5
			public const int success_icon_margin_bottom = 2131362021;
			
			// aapt resource value: 0x7f0a00e6
			public const int success_icon_margin_top = 2131362022;
			
			// aapt resource value: 0x7f0a00ea
			public const int success_icon_mountain_height = 2131362026;
			
			// aapt resource value: 0x7f0a00eb
			public const int success_icon_mountain_margin_bottom = 2131362027;
			
			// aapt resource value: 0x7f0a00e9
			public const int success_icon_mountain_width = 2131362025;
			
			// aapt resource value: 0x7f0a00e7
			public const int success_icon_width = 2131362023;
			
			// aapt resource value: 0x7f0a00c9
			public const int tab_dashboard_icon_margin_bottom = 2131361993;
			
			// aapt resource value: 0x7f0a00c8
			public const int tab_dashboard_text_margin_bottom = 2131361992;
			
			// aapt resource value: 0x7f0a00c7
			public const int tab_dashboard_text_margin_top = 2131361991;
			
			// aapt resource value: 0x7f0a015f
			public const int tab_fragment_padding_bottom = 2131362143;
			
			// aapt resource value: 0x7f0a00c6
			public const int tab_icon_size = 2131361990;
			
			// aapt resource value: 0x7f0a00dd
			public const int thin_button_font_size = 2131362013;
			
			// aapt resource value: 0x7f0a00dc
			public const int thin_button_padding_horiztonal = 2131362012;
			
			// aapt resource value: 0x7f0a00db
			public const int thin_button_padding_vertical = 2131362011;
			
			// aapt resource value: 0x7f0a00a1
			public const int title_margin_bottom = 2131361953;
			
			// aapt resource value: 0x7f0a00a0
			public const int title_margin_top = 2131361952;
			
			// aapt resource value: 0x7f0a00a2
			public const int title_with_subtitle_margin_bottom = 2131361954;
			
			// aapt resource value: 0x7f0a00a3
			public const int title_with_subtitle_margin_top = 2131361955;
			
			// aapt resource value: 0x7f0a005c
			public const int tooltip_corner_radius = 2131361884;
			
			// aapt resource value: 0x7f0a005d
			public const int tooltip_horizontal_padding = 2131361885;
			
			// aapt resource value: 0x7f0a005e
			public const int tooltip_margin = 2131361886;
			
			// aapt resource value: 0x7f0a005f
			public const int tooltip_precise_anchor_extra_offset = 2131361887;
			
			// aapt resource value: 0x7f0a0060
			public const int tooltip_precise_anchor_threshold = 2131361888;
			
			// aapt resource value: 0x7f0a0061
			public const int tooltip_vertical_padding = 2131361889;
			
			// aapt resource value: 0x7f0a0062
			public const int tooltip_y_offset_non_touch = 2131361890;
			
			// aapt resource value: 0x7f0a0063
			public const int tooltip_y_offset_touch = 2131361891;
			
			// aapt resource value: 0x7f0a009f
			public const int top_screen_padding = 2131361951;
			
			// aapt resource value: 0x7f0a014a
			public const int version_margin_bottom = 2131362122;
			
			// aapt resource value: 0x7f0a0149
			public const int version_padding = 2131362121;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
	}
}

#pragma warning restore 1591
