#pragma warning disable 1591

namespace Dratador.Mobile.Droid {
    
    
    /// <summary>
    ///  Wrapper for the application resources
    /// </summary>
    public partial class Resource {
        
        public partial class Drawable {
            
            // aapt resource value: 0x7f020000
            public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
            
            // aapt resource value: 0x7f020001
            public const int abc_action_bar_item_background_material = 2130837505;
            
            // aapt resource value: 0x7f020002
            public const int abc_btn_borderless_material = 2130837506;
            
            // aapt resource value: 0x7f020003
            public const int abc_btn_check_material = 2130837507;
            
            // aapt resource value: 0x7f020004
            public const int abc_btn_check_to_on_mtrl_000 = 2130837508;
            
            // aapt resource value: 0x7f020005
            public const int abc_btn_check_to_on_mtrl_015 = 2130837509;
            
            // aapt resource value: 0x7f020006
            public const int abc_btn_colored_material = 2130837510;
            
            // aapt resource value: 0x7f020007
            public const int abc_btn_default_mtrl_shape = 2130837511;
            
            // aapt resource value: 0x7f020008
            public const int abc_btn_radio_material = 2130837512;
            
            // aapt resource value: 0x7f020009
            public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;
            
            // aapt resource value: 0x7f02000a
            public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;
            
            // aapt resource value: 0x7f02000b
            public const int abc_btn_switch_to_on_mtrl_00001 = 2130837515;
            
            // aapt resource value: 0x7f02000c
            public const int abc_btn_switch_to_on_mtrl_00012 = 2130837516;
            
            // aapt resource value: 0x7f02000d
            public const int abc_cab_background_internal_bg = 2130837517;
            
            // aapt resource value: 0x7f02000e
            public const int abc_cab_background_top_material = 2130837518;
            
            // aapt resource value: 0x7f02000f
            public const int abc_cab_background_top_mtrl_alpha = 2130837519;
            
            // aapt resource value: 0x7f020010
            public const int abc_control_background_material = 2130837520;
            
            // aapt resource value: 0x7f020011
            public const int abc_dialog_material_background = 2130837521;
            
            // aapt resource value: 0x7f020012
            public const int abc_edit_text_material = 2130837522;
            
            // aapt resource value: 0x7f020013
            public const int abc_ic_ab_back_material = 2130837523;
            
            // aapt resource value: 0x7f020014
            public const int abc_ic_arrow_drop_right_black_24dp = 2130837524;
            
            // aapt resource value: 0x7f020015
            public const int abc_ic_clear_material = 2130837525;
            
            // aapt resource value: 0x7f020016
            public const int abc_ic_commit_search_api_mtrl_alpha = 2130837526;
            
            // aapt resource value: 0x7f020017
            public const int abc_ic_go_search_api_material = 2130837527;
            
            // aapt resource value: 0x7f020018
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837528;
            
            // aapt resource value: 0x7f020019
            public const int abc_ic_menu_cut_mtrl_alpha = 2130837529;
            
            // aapt resource value: 0x7f02001a
            public const int abc_ic_menu_overflow_material = 2130837530;
            
            // aapt resource value: 0x7f02001b
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837531;
            
            // aapt resource value: 0x7f02001c
            public const int abc_ic_menu_selectall_mtrl_alpha = 2130837532;
            
            // aapt resource value: 0x7f02001d
            public const int abc_ic_menu_share_mtrl_alpha = 2130837533;
            
            // aapt resource value: 0x7f02001e
            public const int abc_ic_search_api_material = 2130837534;
            
            // aapt resource value: 0x7f02001f
            public const int abc_ic_star_black_16dp = 2130837535;
            
            // aapt resource value: 0x7f020020
            public const int abc_ic_star_black_36dp = 2130837536;
            
            // aapt resource value: 0x7f020021
            public const int abc_ic_star_black_48dp = 2130837537;
            
            // aapt resource value: 0x7f020022
            public const int abc_ic_star_half_black_16dp = 2130837538;
            
            // aapt resource value: 0x7f020023
            public const int abc_ic_star_half_black_36dp = 2130837539;
            
            // aapt resource value: 0x7f020024
            public const int abc_ic_star_half_black_48dp = 2130837540;
            
            // aapt resource value: 0x7f020025
            public const int abc_ic_voice_search_api_material = 2130837541;
            
            // aapt resource value: 0x7f020026
            public const int abc_item_background_holo_dark = 2130837542;
            
            // aapt resource value: 0x7f020027
            public const int abc_item_background_holo_light = 2130837543;
            
            // aapt resource value: 0x7f020028
            public const int abc_list_divider_material = 2130837544;
            
            // aapt resource value: 0x7f020029
            public const int abc_list_divider_mtrl_alpha = 2130837545;
            
            // aapt resource value: 0x7f02002a
            public const int abc_list_focused_holo = 2130837546;
            
            // aapt resource value: 0x7f02002b
            public const int abc_list_longpressed_holo = 2130837547;
            
            // aapt resource value: 0x7f02002c
            public const int abc_list_pressed_holo_dark = 2130837548;
            
            // aapt resource value: 0x7f02002d
            public const int abc_list_pressed_holo_light = 2130837549;
            
            // aapt resource value: 0x7f02002e
            public const int abc_list_selector_background_transition_holo_dark = 2130837550;
            
            // aapt resource value: 0x7f02002f
            public const int abc_list_selector_background_transition_holo_light = 2130837551;
            
            // aapt resource value: 0x7f020030
            public const int abc_list_selector_disabled_holo_dark = 2130837552;
            
            // aapt resource value: 0x7f020031
            public const int abc_list_selector_disabled_holo_light = 2130837553;
            
            // aapt resource value: 0x7f020032
            public const int abc_list_selector_holo_dark = 2130837554;
            
            // aapt resource value: 0x7f020033
            public const int abc_list_selector_holo_light = 2130837555;
            
            // aapt resource value: 0x7f020034
            public const int abc_menu_hardkey_panel_mtrl_mult = 2130837556;
            
            // aapt resource value: 0x7f020035
            public const int abc_popup_background_mtrl_mult = 2130837557;
            
            // aapt resource value: 0x7f020036
            public const int abc_ratingbar_indicator_material = 2130837558;
            
            // aapt resource value: 0x7f020037
            public const int abc_ratingbar_material = 2130837559;
            
            // aapt resource value: 0x7f020038
            public const int abc_ratingbar_small_material = 2130837560;
            
            // aapt resource value: 0x7f020039
            public const int abc_scrubber_control_off_mtrl_alpha = 2130837561;
            
            // aapt resource value: 0x7f02003a
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837562;
            
            // aapt resource value: 0x7f02003b
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837563;
            
            // aapt resource value: 0x7f02003c
            public const int abc_scrubber_primary_mtrl_alpha = 2130837564;
            
            // aapt resource value: 0x7f02003d
            public const int abc_scrubber_track_mtrl_alpha = 2130837565;
            
            // aapt resource value: 0x7f02003e
            public const int abc_seekbar_thumb_material = 2130837566;
            
            // aapt resource value: 0x7f02003f
            public const int abc_seekbar_tick_mark_material = 2130837567;
            
            // aapt resource value: 0x7f020040
            public const int abc_seekbar_track_material = 2130837568;
            
            // aapt resource value: 0x7f020041
            public const int abc_spinner_mtrl_am_alpha = 2130837569;
            
            // aapt resource value: 0x7f020042
            public const int abc_spinner_textfield_background_material = 2130837570;
            
            // aapt resource value: 0x7f020043
            public const int abc_switch_thumb_material = 2130837571;
            
            // aapt resource value: 0x7f020044
            public const int abc_switch_track_mtrl_alpha = 2130837572;
            
            // aapt resource value: 0x7f020045
            public const int abc_tab_indicator_material = 2130837573;
            
            // aapt resource value: 0x7f020046
            public const int abc_tab_indicator_mtrl_alpha = 2130837574;
            
            // aapt resource value: 0x7f020047
            public const int abc_text_cursor_material = 2130837575;
            
            // aapt resource value: 0x7f020048
            public const int abc_text_select_handle_left_mtrl_dark = 2130837576;
            
            // aapt resource value: 0x7f020049
            public const int abc_text_select_handle_left_mtrl_light = 2130837577;
            
            // aapt resource value: 0x7f02004a
            public const int abc_text_select_handle_middle_mtrl_dark = 2130837578;
            
            // aapt resource value: 0x7f02004b
            public const int abc_text_select_handle_middle_mtrl_light = 2130837579;
            
            // aapt resource value: 0x7f02004c
            public const int abc_text_select_handle_right_mtrl_dark = 2130837580;
            
            // aapt resource value: 0x7f02004d
            public const int abc_text_select_handle_right_mtrl_light = 2130837581;
            
            // aapt resource value: 0x7f02004e
            public const int abc_textfield_activated_mtrl_alpha = 2130837582;
            
            // aapt resource value: 0x7f02004f
            public const int abc_textfield_default_mtrl_alpha = 2130837583;
            
            // aapt resource value: 0x7f020050
            public const int abc_textfield_search_activated_mtrl_alpha = 2130837584;
            
            // aapt resource value: 0x7f020051
            public const int abc_textfield_search_default_mtrl_alpha = 2130837585;
            
            // aapt resource value: 0x7f020052
            public const int abc_textfield_search_material = 2130837586;
            
            // aapt resource value: 0x7f020053
            public const int abc_vector_test = 2130837587;
            
            // aapt resource value: 0x7f020054
            public const int action_tele_border_blue = 2130837588;
            
            // aapt resource value: 0x7f020055
            public const int active_appointment_icon = 2130837589;
            
            // aapt resource value: 0x7f020056
            public const int active_assessment_icon = 2130837590;
            
            // aapt resource value: 0x7f020057
            public const int active_billingclaims_icon = 2130837591;
            
            // aapt resource value: 0x7f020058
            public const int active_dashboard_icon = 2130837592;
            
            // aapt resource value: 0x7f020059
            public const int active_erx_icon = 2130837593;
            
            // aapt resource value: 0x7f02005a
            public const int active_instantmessage_icon = 2130837594;
            
            // aapt resource value: 0x7f02005b
            public const int active_invite_icon = 2130837595;
            
            // aapt resource value: 0x7f02005c
            public const int active_logout_icon = 2130837596;
            
            // aapt resource value: 0x7f02005d
            public const int active_manualattachment_icon = 2130837597;
            
            // aapt resource value: 0x7f02005e
            public const int active_manualdictation_icon = 2130837598;
            
            // aapt resource value: 0x7f02005f
            public const int active_messagecenter_icon = 2130837599;
            
            // aapt resource value: 0x7f020060
            public const int active_myhealth_icon = 2130837600;
            
            // aapt resource value: 0x7f020061
            public const int active_patients_icon = 2130837601;
            
            // aapt resource value: 0x7f020062
            public const int active_profile_icon = 2130837602;
            
            // aapt resource value: 0x7f020063
            public const int active_schedule_icon = 2130837603;
            
            // aapt resource value: 0x7f020064
            public const int active_settings_icon = 2130837604;
            
            // aapt resource value: 0x7f020065
            public const int active_telemedicine_icon = 2130837605;
            
            // aapt resource value: 0x7f020066
            public const int add_contact_icon = 2130837606;
            
            // aapt resource value: 0x7f020067
            public const int add_contactscreen_icon = 2130837607;
            
            // aapt resource value: 0x7f020068
            public const int add_participants = 2130837608;
            
            // aapt resource value: 0x7f020069
            public const int add_white_button = 2130837609;
            
            // aapt resource value: 0x7f02006a
            public const int alert_cancel_icon = 2130837610;
            
            // aapt resource value: 0x7f02006b
            public const int alert_image = 2130837611;
            
            // aapt resource value: 0x7f02006c
            public const int appointment_location_icon = 2130837612;
            
            // aapt resource value: 0x7f02006d
            public const int approve_round_btn = 2130837613;
            
            // aapt resource value: 0x7f02006e
            public const int arrow_right_icon = 2130837614;
            
            // aapt resource value: 0x7f02006f
            public const int assessment_arrow_left_icon = 2130837615;
            
            // aapt resource value: 0x7f020070
            public const int assessment_arrow_right = 2130837616;
            
            // aapt resource value: 0x7f020071
            public const int attachment1 = 2130837617;
            
            // aapt resource value: 0x7f020072
            public const int attachment_camera_border = 2130837618;
            
            // aapt resource value: 0x7f020073
            public const int attachment_camera_icon = 2130837619;
            
            // aapt resource value: 0x7f020074
            public const int attachment_cancel_btn_border = 2130837620;
            
            // aapt resource value: 0x7f020075
            public const int attachment_emergency_addon_btn_border = 2130837621;
            
            // aapt resource value: 0x7f020076
            public const int attachment_view_icon = 2130837622;
            
            // aapt resource value: 0x7f020077
            public const int audio = 2130837623;
            
            // aapt resource value: 0x7f020078
            public const int audio_pause_icon = 2130837624;
            
            // aapt resource value: 0x7f020079
            public const int audio_play_icon = 2130837625;
            
            // aapt resource value: 0x7f02007a
            public const int avd_hide_password = 2130837626;
            
            // aapt resource value: 0x7f020269
            public const int avd_hide_password_1 = 2130838121;
            
            // aapt resource value: 0x7f02026a
            public const int avd_hide_password_2 = 2130838122;
            
            // aapt resource value: 0x7f02026b
            public const int avd_hide_password_3 = 2130838123;
            
            // aapt resource value: 0x7f02007b
            public const int avd_show_password = 2130837627;
            
            // aapt resource value: 0x7f02026c
            public const int avd_show_password_1 = 2130838124;
            
            // aapt resource value: 0x7f02026d
            public const int avd_show_password_2 = 2130838125;
            
            // aapt resource value: 0x7f02026e
            public const int avd_show_password_3 = 2130838126;
            
            // aapt resource value: 0x7f02007c
            public const int background_whiteborder = 2130837628;
            
            // aapt resource value: 0x7f02007d
            public const int badge = 2130837629;
            
            // aapt resource value: 0x7f02007e
            public const int bg_pin = 2130837630;
            
            // aapt resource value: 0x7f02007f
            public const int bg_pin_round = 2130837631;
            
            // aapt resource value: 0x7f020080
            public const int border_button = 2130837632;
            
            // aapt resource value: 0x7f020081
            public const int bottomSheetDialog_roundeddialog = 2130837633;
            
            // aapt resource value: 0x7f020082
            public const int btn_disabled = 2130837634;
            
            // aapt resource value: 0x7f020083
            public const int btn_enabled = 2130837635;
            
            // aapt resource value: 0x7f020084
            public const int btn_pause_static = 2130837636;
            
            // aapt resource value: 0x7f020085
            public const int btn_play_static = 2130837637;
            
            // aapt resource value: 0x7f020086
            public const int button_down_border = 2130837638;
            
            // aapt resource value: 0x7f020087
            public const int button_next = 2130837639;
            
            // aapt resource value: 0x7f020088
            public const int button_option = 2130837640;
            
            // aapt resource value: 0x7f020089
            public const int button_pause = 2130837641;
            
            // aapt resource value: 0x7f02008a
            public const int button_play = 2130837642;
            
            // aapt resource value: 0x7f02008b
            public const int button_previous = 2130837643;
            
            // aapt resource value: 0x7f02008c
            public const int button_selector = 2130837644;
            
            // aapt resource value: 0x7f02008d
            public const int c96 = 2130837645;
            
            // aapt resource value: 0x7f02008e
            public const int calendar_bg_selector = 2130837646;
            
            // aapt resource value: 0x7f02008f
            public const int calendar_border = 2130837647;
            
            // aapt resource value: 0x7f020090
            public const int calender = 2130837648;
            
            // aapt resource value: 0x7f020091
            public const int calender_icon = 2130837649;
            
            // aapt resource value: 0x7f020092
            public const int calender_white = 2130837650;
            
            // aapt resource value: 0x7f020093
            public const int CalenderBorder = 2130837651;
            
            // aapt resource value: 0x7f020094
            public const int camera = 2130837652;
            
            // aapt resource value: 0x7f020095
            public const int cancel = 2130837653;
            
            // aapt resource value: 0x7f020096
            public const int cancel_round_btn = 2130837654;
            
            // aapt resource value: 0x7f020097
            public const int chat = 2130837655;
            
            // aapt resource value: 0x7f020098
            public const int @checked = 2130837656;
            
            // aapt resource value: 0x7f020099
            public const int checked_traetment_summary = 2130837657;
            
            // aapt resource value: 0x7f02009a
            public const int circle1 = 2130837658;
            
            // aapt resource value: 0x7f02009b
            public const int circular_view_im = 2130837659;
            
            // aapt resource value: 0x7f02009c
            public const int ClaimCustomBtn = 2130837660;
            
            // aapt resource value: 0x7f02009d
            public const int clear_filter_blue = 2130837661;
            
            // aapt resource value: 0x7f02009e
            public const int clear_icon = 2130837662;
            
            // aapt resource value: 0x7f02009f
            public const int clearfilter = 2130837663;
            
            // aapt resource value: 0x7f0200a0
            public const int common_full_open_on_phone = 2130837664;
            
            // aapt resource value: 0x7f0200a1
            public const int common_google_signin_btn_icon_dark = 2130837665;
            
            // aapt resource value: 0x7f0200a2
            public const int common_google_signin_btn_icon_dark_focused = 2130837666;
            
            // aapt resource value: 0x7f0200a3
            public const int common_google_signin_btn_icon_dark_normal = 2130837667;
            
            // aapt resource value: 0x7f0200a4
            public const int common_google_signin_btn_icon_dark_normal_background = 2130837668;
            
            // aapt resource value: 0x7f0200a5
            public const int common_google_signin_btn_icon_disabled = 2130837669;
            
            // aapt resource value: 0x7f0200a6
            public const int common_google_signin_btn_icon_light = 2130837670;
            
            // aapt resource value: 0x7f0200a7
            public const int common_google_signin_btn_icon_light_focused = 2130837671;
            
            // aapt resource value: 0x7f0200a8
            public const int common_google_signin_btn_icon_light_normal = 2130837672;
            
            // aapt resource value: 0x7f0200a9
            public const int common_google_signin_btn_icon_light_normal_background = 2130837673;
            
            // aapt resource value: 0x7f0200aa
            public const int common_google_signin_btn_text_dark = 2130837674;
            
            // aapt resource value: 0x7f0200ab
            public const int common_google_signin_btn_text_dark_focused = 2130837675;
            
            // aapt resource value: 0x7f0200ac
            public const int common_google_signin_btn_text_dark_normal = 2130837676;
            
            // aapt resource value: 0x7f0200ad
            public const int common_google_signin_btn_text_dark_normal_background = 2130837677;
            
            // aapt resource value: 0x7f0200ae
            public const int common_google_signin_btn_text_disabled = 2130837678;
            
            // aapt resource value: 0x7f0200af
            public const int common_google_signin_btn_text_light = 2130837679;
            
            // aapt resource value: 0x7f0200b0
            public const int common_google_signin_btn_text_light_focused = 2130837680;
            
            // aapt resource value: 0x7f0200b1
            public const int common_google_signin_btn_text_light_normal = 2130837681;
            
            // aapt resource value: 0x7f0200b2
            public const int common_google_signin_btn_text_light_normal_background = 2130837682;
            
            // aapt resource value: 0x7f0200b3
            public const int compose_send = 2130837683;
            
            // aapt resource value: 0x7f0200b4
            public const int corner_radius_bng_startuppage = 2130837684;
            
            // aapt resource value: 0x7f0200b5
            public const int custom_button = 2130837685;
            
            // aapt resource value: 0x7f0200b6
            public const int custom_checkbox = 2130837686;
            
            // aapt resource value: 0x7f0200b7
            public const int dashboard_Assessment_icon = 2130837687;
            
            // aapt resource value: 0x7f0200b8
            public const int dashboard_attachment_icon = 2130837688;
            
            // aapt resource value: 0x7f0200b9
            public const int dashboard_billing_icon = 2130837689;
            
            // aapt resource value: 0x7f0200ba
            public const int dashboard_claim_icon = 2130837690;
            
            // aapt resource value: 0x7f0200bb
            public const int dashboard_dictation_icon = 2130837691;
            
            // aapt resource value: 0x7f0200bc
            public const int dashboard_ePrescription_icon = 2130837692;
            
            // aapt resource value: 0x7f0200bd
            public const int dashboard_icon = 2130837693;
            
            // aapt resource value: 0x7f0200be
            public const int dashboard_instantmessage_icon = 2130837694;
            
            // aapt resource value: 0x7f0200bf
            public const int dashboard_invites_icon = 2130837695;
            
            // aapt resource value: 0x7f0200c0
            public const int dashboard_logout_icon = 2130837696;
            
            // aapt resource value: 0x7f0200c1
            public const int dashboard_messages_icon = 2130837697;
            
            // aapt resource value: 0x7f0200c2
            public const int dashboard_my_health_icon = 2130837698;
            
            // aapt resource value: 0x7f0200c3
            public const int dashboard_patients_icon = 2130837699;
            
            // aapt resource value: 0x7f0200c4
            public const int dashboard_profile_icon = 2130837700;
            
            // aapt resource value: 0x7f0200c5
            public const int dashboard_Schedule_icon = 2130837701;
            
            // aapt resource value: 0x7f0200c6
            public const int dashboard_selected_36 = 2130837702;
            
            // aapt resource value: 0x7f0200c7
            public const int dashboard_settings_icon = 2130837703;
            
            // aapt resource value: 0x7f0200c8
            public const int dashboard_Telemedicine_icon = 2130837704;
            
            // aapt resource value: 0x7f0200c9
            public const int dashborad_round_textview = 2130837705;
            
            // aapt resource value: 0x7f0200ca
            public const int db_assesment_pending = 2130837706;
            
            // aapt resource value: 0x7f0200cb
            public const int db_claim_pending = 2130837707;
            
            // aapt resource value: 0x7f0200cc
            public const int db_pending_claim_approval = 2130837708;
            
            // aapt resource value: 0x7f0200cd
            public const int db_pending_dictation = 2130837709;
            
            // aapt resource value: 0x7f0200ce
            public const int db_pending_dictation_approval = 2130837710;
            
            // aapt resource value: 0x7f0200cf
            public const int db_todays_appointment = 2130837711;
            
            // aapt resource value: 0x7f0200d0
            public const int delete_group_icon = 2130837712;
            
            // aapt resource value: 0x7f0200d1
            public const int design_bottom_navigation_item_background = 2130837713;
            
            // aapt resource value: 0x7f0200d2
            public const int design_fab_background = 2130837714;
            
            // aapt resource value: 0x7f0200d3
            public const int design_ic_visibility = 2130837715;
            
            // aapt resource value: 0x7f0200d4
            public const int design_ic_visibility_off = 2130837716;
            
            // aapt resource value: 0x7f0200d5
            public const int design_password_eye = 2130837717;
            
            // aapt resource value: 0x7f0200d6
            public const int design_snackbar_background = 2130837718;
            
            // aapt resource value: 0x7f0200d7
            public const int diagnosis_arrow_down = 2130837719;
            
            // aapt resource value: 0x7f0200d8
            public const int diagnosis_header_textview_corner = 2130837720;
            
            // aapt resource value: 0x7f0200d9
            public const int diagnosis_linear_border = 2130837721;
            
            // aapt resource value: 0x7f0200da
            public const int diagnosis_right_icon = 2130837722;
            
            // aapt resource value: 0x7f0200db
            public const int diagnostic_text_border = 2130837723;
            
            // aapt resource value: 0x7f0200dc
            public const int diagnostictest_buttonborder = 2130837724;
            
            // aapt resource value: 0x7f0200dd
            public const int dialog_bg = 2130837725;
            
            // aapt resource value: 0x7f0200de
            public const int dictate_filled_blue_border = 2130837726;
            
            // aapt resource value: 0x7f0200df
            public const int dictation_audio_buttons = 2130837727;
            
            // aapt resource value: 0x7f0200e0
            public const int dictation_audio_icon = 2130837728;
            
            // aapt resource value: 0x7f0200e1
            public const int dictation_audio_UpLoad = 2130837729;
            
            // aapt resource value: 0x7f0200e2
            public const int dictation_audio_UpLoadSucess = 2130837730;
            
            // aapt resource value: 0x7f0200e3
            public const int dictation_bg_2 = 2130837731;
            
            // aapt resource value: 0x7f0200e4
            public const int dictation_camera_icon = 2130837732;
            
            // aapt resource value: 0x7f0200e5
            public const int dictation_delete_icon = 2130837733;
            
            // aapt resource value: 0x7f0200e6
            public const int dictation_dismiss_icon = 2130837734;
            
            // aapt resource value: 0x7f0200e7
            public const int dictation_file_border = 2130837735;
            
            // aapt resource value: 0x7f0200e8
            public const int dictation_file_border_full = 2130837736;
            
            // aapt resource value: 0x7f0200e9
            public const int dictation_image_icon = 2130837737;
            
            // aapt resource value: 0x7f0200ea
            public const int dictation_list_border = 2130837738;
            
            // aapt resource value: 0x7f0200eb
            public const int dictation_record_icon = 2130837739;
            
            // aapt resource value: 0x7f0200ec
            public const int dictation_record_pause = 2130837740;
            
            // aapt resource value: 0x7f0200ed
            public const int dictation_round_btn = 2130837741;
            
            // aapt resource value: 0x7f0200ee
            public const int dictation_rounded_corner = 2130837742;
            
            // aapt resource value: 0x7f0200ef
            public const int dictation_save_btn = 2130837743;
            
            // aapt resource value: 0x7f0200f0
            public const int dictation_stop_send_btn = 2130837744;
            
            // aapt resource value: 0x7f0200f1
            public const int dictation_submit_corner = 2130837745;
            
            // aapt resource value: 0x7f0200f2
            public const int dictation_submit_corner_cancel = 2130837746;
            
            // aapt resource value: 0x7f0200f3
            public const int dictation_submit_icon = 2130837747;
            
            // aapt resource value: 0x7f0200f4
            public const int dictation_success_icon = 2130837748;
            
            // aapt resource value: 0x7f0200f5
            public const int dictation_superbill_icon = 2130837749;
            
            // aapt resource value: 0x7f0200f6
            public const int dictation_togglebutton_playpause = 2130837750;
            
            // aapt resource value: 0x7f0200f7
            public const int dictation_uploadfile_icon = 2130837751;
            
            // aapt resource value: 0x7f0200f8
            public const int dictationtype_round_btn = 2130837752;
            
            // aapt resource value: 0x7f0200f9
            public const int doctor_profile = 2130837753;
            
            // aapt resource value: 0x7f0200fa
            public const int document = 2130837754;
            
            // aapt resource value: 0x7f0200fb
            public const int draft = 2130837755;
            
            // aapt resource value: 0x7f0200fc
            public const int drawer_shadow_dark = 2130837756;
            
            // aapt resource value: 0x7f0200fd
            public const int drawer_shadow_light = 2130837757;
            
            // aapt resource value: 0x7f0200fe
            public const int dubble_check_green = 2130837758;
            
            // aapt resource value: 0x7f0200ff
            public const int dubble_check_grey = 2130837759;
            
            // aapt resource value: 0x7f020100
            public const int edit_icon = 2130837760;
            
            // aapt resource value: 0x7f020101
            public const int edittext_bottom_border = 2130837761;
            
            // aapt resource value: 0x7f020102
            public const int edittextbox_round_view = 2130837762;
            
            // aapt resource value: 0x7f020103
            public const int email = 2130837763;
            
            // aapt resource value: 0x7f020104
            public const int email_icon = 2130837764;
            
            // aapt resource value: 0x7f020105
            public const int email_light = 2130837765;
            
            // aapt resource value: 0x7f020106
            public const int episode_icon = 2130837766;
            
            // aapt resource value: 0x7f020107
            public const int external_dic_gradient_spinner = 2130837767;
            
            // aapt resource value: 0x7f020108
            public const int ExternalDictationCameralRoundbtn = 2130837768;
            
            // aapt resource value: 0x7f020109
            public const int eye_icon_grey = 2130837769;
            
            // aapt resource value: 0x7f02010a
            public const int filter = 2130837770;
            
            // aapt resource value: 0x7f02010b
            public const int filter1 = 2130837771;
            
            // aapt resource value: 0x7f02010c
            public const int filter_blue = 2130837772;
            
            // aapt resource value: 0x7f02010d
            public const int fingerprint_icon = 2130837773;
            
            // aapt resource value: 0x7f02010e
            public const int gallery = 2130837774;
            
            // aapt resource value: 0x7f02010f
            public const int gender_female_dark = 2130837775;
            
            // aapt resource value: 0x7f020110
            public const int gender_female_light = 2130837776;
            
            // aapt resource value: 0x7f020111
            public const int gender_male_dark = 2130837777;
            
            // aapt resource value: 0x7f020112
            public const int gender_male_light = 2130837778;
            
            // aapt resource value: 0x7f020113
            public const int gender_other_dark = 2130837779;
            
            // aapt resource value: 0x7f020114
            public const int gender_other_light = 2130837780;
            
            // aapt resource value: 0x7f020115
            public const int genderborder_quickappointment = 2130837781;
            
            // aapt resource value: 0x7f020116
            public const int googleg_disabled_color_18 = 2130837782;
            
            // aapt resource value: 0x7f020117
            public const int googleg_standard_color_18 = 2130837783;
            
            // aapt resource value: 0x7f020118
            public const int gradient_spinner = 2130837784;
            
            // aapt resource value: 0x7f020119
            public const int gradient_spinner_rtp = 2130837785;
            
            // aapt resource value: 0x7f02011a
            public const int green = 2130837786;
            
            // aapt resource value: 0x7f02011b
            public const int grey = 2130837787;
            
            // aapt resource value: 0x7f02011c
            public const int hamburger_menu = 2130837788;
            
            // aapt resource value: 0x7f02011d
            public const int history_add_icon = 2130837789;
            
            // aapt resource value: 0x7f02011e
            public const int historywhiteborder = 2130837790;
            
            // aapt resource value: 0x7f02011f
            public const int ic_action_name = 2130837791;
            
            // aapt resource value: 0x7f020120
            public const int ic_arrow_back = 2130837792;
            
            // aapt resource value: 0x7f020121
            public const int ic_cam_active_call = 2130837793;
            
            // aapt resource value: 0x7f020122
            public const int ic_cam_disabled_call = 2130837794;
            
            // aapt resource value: 0x7f020123
            public const int ic_end_call = 2130837795;
            
            // aapt resource value: 0x7f020124
            public const int ic_filter = 2130837796;
            
            // aapt resource value: 0x7f020125
            public const int ic_invite_info = 2130837797;
            
            // aapt resource value: 0x7f020126
            public const int ic_invite_intro_header = 2130837798;
            
            // aapt resource value: 0x7f020127
            public const int ic_invite_location = 2130837799;
            
            // aapt resource value: 0x7f020128
            public const int ic_invite_location_selected = 2130837800;
            
            // aapt resource value: 0x7f020129
            public const int ic_invite_online = 2130837801;
            
            // aapt resource value: 0x7f02012a
            public const int ic_invite_sent = 2130837802;
            
            // aapt resource value: 0x7f02012b
            public const int ic_keyboard_arrow_left_white_24dp = 2130837803;
            
            // aapt resource value: 0x7f02012c
            public const int ic_mic_active_call = 2130837804;
            
            // aapt resource value: 0x7f02012d
            public const int ic_mic_inactive_call = 2130837805;
            
            // aapt resource value: 0x7f02012e
            public const int ic_mic_muted_call = 2130837806;
            
            // aapt resource value: 0x7f02012f
            public const int ic_mtrl_chip_checked_black = 2130837807;
            
            // aapt resource value: 0x7f020130
            public const int ic_mtrl_chip_checked_circle = 2130837808;
            
            // aapt resource value: 0x7f020131
            public const int ic_mtrl_chip_close_circle = 2130837809;
            
            // aapt resource value: 0x7f020132
            public const int ic_mute = 2130837810;
            
            // aapt resource value: 0x7f020133
            public const int ic_switch_camera_call = 2130837811;
            
            // aapt resource value: 0x7f020134
            public const int ic_today_white_24dp = 2130837812;
            
            // aapt resource value: 0x7f020135
            public const int ic_toggle = 2130837813;
            
            // aapt resource value: 0x7f020136
            public const int ic_toggle_bg = 2130837814;
            
            // aapt resource value: 0x7f020137
            public const int ic_unmute = 2130837815;
            
            // aapt resource value: 0x7f020138
            public const int ic_upload_dictation = 2130837816;
            
            // aapt resource value: 0x7f020139
            public const int ic_video_chat = 2130837817;
            
            // aapt resource value: 0x7f02013a
            public const int icon_add_participants = 2130837818;
            
            // aapt resource value: 0x7f02013b
            public const int icon_arrow_down = 2130837819;
            
            // aapt resource value: 0x7f02013c
            public const int icon_arrow_down_blue = 2130837820;
            
            // aapt resource value: 0x7f02013d
            public const int icon_arrow_up_blue = 2130837821;
            
            // aapt resource value: 0x7f02013e
            public const int icon_next_active = 2130837822;
            
            // aapt resource value: 0x7f02013f
            public const int icon_next_static = 2130837823;
            
            // aapt resource value: 0x7f020140
            public const int icon_options_active = 2130837824;
            
            // aapt resource value: 0x7f020141
            public const int icon_options_static = 2130837825;
            
            // aapt resource value: 0x7f020142
            public const int icon_prev_active = 2130837826;
            
            // aapt resource value: 0x7f020143
            public const int icon_prev_static = 2130837827;
            
            // aapt resource value: 0x7f020144
            public const int icon_repeat_active = 2130837828;
            
            // aapt resource value: 0x7f020145
            public const int icon_repeat_static = 2130837829;
            
            // aapt resource value: 0x7f020146
            public const int icon_shuffle_active = 2130837830;
            
            // aapt resource value: 0x7f020147
            public const int icon_shuffle_static = 2130837831;
            
            // aapt resource value: 0x7f020148
            public const int iconborder = 2130837832;
            
            // aapt resource value: 0x7f020149
            public const int IConMenuMic = 2130837833;
            
            // aapt resource value: 0x7f02014a
            public const int iconsAudioWave0 = 2130837834;
            
            // aapt resource value: 0x7f02014b
            public const int iconsAudioWave1 = 2130837835;
            
            // aapt resource value: 0x7f02014c
            public const int iconsAudioWave2 = 2130837836;
            
            // aapt resource value: 0x7f02014d
            public const int iconsAudioWave3 = 2130837837;
            
            // aapt resource value: 0x7f02014e
            public const int iconsAudioWave4 = 2130837838;
            
            // aapt resource value: 0x7f02014f
            public const int iconsAudioWave5 = 2130837839;
            
            // aapt resource value: 0x7f020150
            public const int iconsAudioWave6 = 2130837840;
            
            // aapt resource value: 0x7f020151
            public const int iconsAudioWave7 = 2130837841;
            
            // aapt resource value: 0x7f020152
            public const int im = 2130837842;
            
            // aapt resource value: 0x7f020153
            public const int im_attachments = 2130837843;
            
            // aapt resource value: 0x7f020154
            public const int im_blue_icon = 2130837844;
            
            // aapt resource value: 0x7f020155
            public const int im_delete_basket_icon = 2130837845;
            
            // aapt resource value: 0x7f020156
            public const int im_group_icon = 2130837846;
            
            // aapt resource value: 0x7f020157
            public const int im_header_textview_corner = 2130837847;
            
            // aapt resource value: 0x7f020158
            public const int im_icon = 2130837848;
            
            // aapt resource value: 0x7f020159
            public const int im_send_button = 2130837849;
            
            // aapt resource value: 0x7f02015a
            public const int im_smilies = 2130837850;
            
            // aapt resource value: 0x7f02015b
            public const int image_capturing_icon = 2130837851;
            
            // aapt resource value: 0x7f02015c
            public const int image_view_btn = 2130837852;
            
            // aapt resource value: 0x7f02015d
            public const int imdeletegrup_edittextbox_round_view = 2130837853;
            
            // aapt resource value: 0x7f02015e
            public const int imgm_profileIcon = 2130837854;
            
            // aapt resource value: 0x7f02015f
            public const int imng_cancel_icon = 2130837855;
            
            // aapt resource value: 0x7f020160
            public const int imsend_roundview = 2130837856;
            
            // aapt resource value: 0x7f020161
            public const int inactive_appointment_icon = 2130837857;
            
            // aapt resource value: 0x7f020162
            public const int inactive_assessment_icon = 2130837858;
            
            // aapt resource value: 0x7f020163
            public const int inactive_billingclaims_icon = 2130837859;
            
            // aapt resource value: 0x7f020164
            public const int inactive_dashboard_icon = 2130837860;
            
            // aapt resource value: 0x7f020165
            public const int inactive_erx_icon = 2130837861;
            
            // aapt resource value: 0x7f020166
            public const int inactive_instantmessage_icon = 2130837862;
            
            // aapt resource value: 0x7f020167
            public const int inactive_invite_icon = 2130837863;
            
            // aapt resource value: 0x7f020168
            public const int inactive_logout_icon = 2130837864;
            
            // aapt resource value: 0x7f020169
            public const int inactive_manualattachment_icon = 2130837865;
            
            // aapt resource value: 0x7f02016a
            public const int inactive_manualdictation_icon = 2130837866;
            
            // aapt resource value: 0x7f02016b
            public const int inactive_messagecenter_icon = 2130837867;
            
            // aapt resource value: 0x7f02016c
            public const int inactive_myhealth_icon = 2130837868;
            
            // aapt resource value: 0x7f02016d
            public const int inactive_patients_icon = 2130837869;
            
            // aapt resource value: 0x7f02016e
            public const int inactive_profile_icon = 2130837870;
            
            // aapt resource value: 0x7f02016f
            public const int inactive_schedule_icon = 2130837871;
            
            // aapt resource value: 0x7f020170
            public const int inactive_settings_icon = 2130837872;
            
            // aapt resource value: 0x7f020171
            public const int inactive_telemedicine_icon = 2130837873;
            
            // aapt resource value: 0x7f020172
            public const int inbox = 2130837874;
            
            // aapt resource value: 0x7f020173
            public const int incoming_call_icon = 2130837875;
            
            // aapt resource value: 0x7f020174
            public const int info = 2130837876;
            
            // aapt resource value: 0x7f020175
            public const int instant_message_online_icon_blue = 2130837877;
            
            // aapt resource value: 0x7f020176
            public const int instant_round_corner_search = 2130837878;
            
            // aapt resource value: 0x7f020177
            public const int instantmessage = 2130837879;
            
            // aapt resource value: 0x7f020178
            public const int instantmessage_plus_icon = 2130837880;
            
            // aapt resource value: 0x7f020179
            public const int invite_bold_edittext_border = 2130837881;
            
            // aapt resource value: 0x7f02017a
            public const int invite_edittext_border = 2130837882;
            
            // aapt resource value: 0x7f02017b
            public const int invite_round_corner = 2130837883;
            
            // aapt resource value: 0x7f02017c
            public const int invite_roundcorner_button = 2130837884;
            
            // aapt resource value: 0x7f02017d
            public const int join_call_filled_blue_button = 2130837885;
            
            // aapt resource value: 0x7f02017e
            public const int l96 = 2130837886;
            
            // aapt resource value: 0x7f02017f
            public const int layout_border = 2130837887;
            
            // aapt resource value: 0x7f020180
            public const int layout_icon_border = 2130837888;
            
            // aapt resource value: 0x7f020181
            public const int list_view_bottom_border = 2130837889;
            
            // aapt resource value: 0x7f020182
            public const int location = 2130837890;
            
            // aapt resource value: 0x7f020183
            public const int location_empty_roundcorner_textview = 2130837891;
            
            // aapt resource value: 0x7f020184
            public const int location_fill_roundcorner_textview = 2130837892;
            
            // aapt resource value: 0x7f020185
            public const int login_edittext_border = 2130837893;
            
            // aapt resource value: 0x7f020186
            public const int loginbutton_roundview = 2130837894;
            
            // aapt resource value: 0x7f020187
            public const int loginpassword_drawable_selector = 2130837895;
            
            // aapt resource value: 0x7f020188
            public const int loginuser_drawable_selector = 2130837896;
            
            // aapt resource value: 0x7f020189
            public const int Measurementbtnborder = 2130837897;
            
            // aapt resource value: 0x7f02018a
            public const int media_player_pause_icon = 2130837898;
            
            // aapt resource value: 0x7f02018b
            public const int media_recorder_pause = 2130837899;
            
            // aapt resource value: 0x7f02018c
            public const int media_recorder_start = 2130837900;
            
            // aapt resource value: 0x7f02018d
            public const int memberProfileCustomBtn = 2130837901;
            
            // aapt resource value: 0x7f02018e
            public const int memo = 2130837902;
            
            // aapt resource value: 0x7f02018f
            public const int menu_claims = 2130837903;
            
            // aapt resource value: 0x7f020190
            public const int menu_dashboard = 2130837904;
            
            // aapt resource value: 0x7f020191
            public const int menu_draft = 2130837905;
            
            // aapt resource value: 0x7f020192
            public const int menu_extnl_dictation = 2130837906;
            
            // aapt resource value: 0x7f020193
            public const int menu_imessage = 2130837907;
            
            // aapt resource value: 0x7f020194
            public const int menu_inbox = 2130837908;
            
            // aapt resource value: 0x7f020195
            public const int menu_logout = 2130837909;
            
            // aapt resource value: 0x7f020196
            public const int menu_message_center = 2130837910;
            
            // aapt resource value: 0x7f020197
            public const int menu_schedule_icon = 2130837911;
            
            // aapt resource value: 0x7f020198
            public const int menu_sent = 2130837912;
            
            // aapt resource value: 0x7f020199
            public const int MenuBtnBorder = 2130837913;
            
            // aapt resource value: 0x7f02019a
            public const int mic_icon = 2130837914;
            
            // aapt resource value: 0x7f02019b
            public const int missed_call_icon = 2130837915;
            
            // aapt resource value: 0x7f02019c
            public const int mtrl_snackbar_background = 2130837916;
            
            // aapt resource value: 0x7f02019d
            public const int mtrl_tabs_default_indicator = 2130837917;
            
            // aapt resource value: 0x7f02019e
            public const int mymessage_round_view = 2130837918;
            
            // aapt resource value: 0x7f02019f
            public const int navigation_empty_icon = 2130837919;
            
            // aapt resource value: 0x7f0201a0
            public const int new_group_icon = 2130837920;
            
            // aapt resource value: 0x7f0201a1
            public const int notesdesign = 2130837921;
            
            // aapt resource value: 0x7f0201a2
            public const int notification_action_background = 2130837922;
            
            // aapt resource value: 0x7f0201a3
            public const int notification_bg = 2130837923;
            
            // aapt resource value: 0x7f0201a4
            public const int notification_bg_low = 2130837924;
            
            // aapt resource value: 0x7f0201a5
            public const int notification_bg_low_normal = 2130837925;
            
            // aapt resource value: 0x7f0201a6
            public const int notification_bg_low_pressed = 2130837926;
            
            // aapt resource value: 0x7f0201a7
            public const int notification_bg_normal = 2130837927;
            
            // aapt resource value: 0x7f0201a8
            public const int notification_bg_normal_pressed = 2130837928;
            
            // aapt resource value: 0x7f0201a9
            public const int notification_icon = 2130837929;
            
            // aapt resource value: 0x7f0201aa
            public const int notification_icon_background = 2130837930;
            
            // aapt resource value: 0x7f020267
            public const int notification_template_icon_bg = 2130838119;
            
            // aapt resource value: 0x7f020268
            public const int notification_template_icon_low_bg = 2130838120;
            
            // aapt resource value: 0x7f0201ab
            public const int notification_tile_bg = 2130837931;
            
            // aapt resource value: 0x7f0201ac
            public const int notifictaion_logo_icon = 2130837932;
            
            // aapt resource value: 0x7f0201ad
            public const int notify_panel_notification_icon_bg = 2130837933;
            
            // aapt resource value: 0x7f0201ae
            public const int online_green = 2130837934;
            
            // aapt resource value: 0x7f0201af
            public const int other_diagnostic_border = 2130837935;
            
            // aapt resource value: 0x7f0201b0
            public const int otpEdittext_bottom_border = 2130837936;
            
            // aapt resource value: 0x7f0201b1
            public const int otpenevolop_icon = 2130837937;
            
            // aapt resource value: 0x7f0201b2
            public const int outgoing_call_icon = 2130837938;
            
            // aapt resource value: 0x7f0201b3
            public const int outline_check_black_48 = 2130837939;
            
            // aapt resource value: 0x7f0201b4
            public const int oval_black_background_solid_selector = 2130837940;
            
            // aapt resource value: 0x7f0201b5
            public const int oval_black_solid = 2130837941;
            
            // aapt resource value: 0x7f0201b6
            public const int oval_purple_solid = 2130837942;
            
            // aapt resource value: 0x7f0201b7
            public const int password = 2130837943;
            
            // aapt resource value: 0x7f0201b8
            public const int password_light = 2130837944;
            
            // aapt resource value: 0x7f0201b9
            public const int patient_hurt = 2130837945;
            
            // aapt resource value: 0x7f0201ba
            public const int patient_inperson = 2130837946;
            
            // aapt resource value: 0x7f0201bb
            public const int patient_location = 2130837947;
            
            // aapt resource value: 0x7f0201bc
            public const int patient_location_search_text = 2130837948;
            
            // aapt resource value: 0x7f0201bd
            public const int patient_online = 2130837949;
            
            // aapt resource value: 0x7f0201be
            public const int patient_providersearch_roundbtn = 2130837950;
            
            // aapt resource value: 0x7f0201bf
            public const int patient_scheduletime = 2130837951;
            
            // aapt resource value: 0x7f0201c0
            public const int patient_select_doctor = 2130837952;
            
            // aapt resource value: 0x7f0201c1
            public const int pause = 2130837953;
            
            // aapt resource value: 0x7f0201c2
            public const int pause_button = 2130837954;
            
            // aapt resource value: 0x7f0201c3
            public const int PenEntryCircularBtn = 2130837955;
            
            // aapt resource value: 0x7f0201c4
            public const int phone_light = 2130837956;
            
            // aapt resource value: 0x7f0201c5
            public const int phone_number = 2130837957;
            
            // aapt resource value: 0x7f0201c6
            public const int phonenumber = 2130837958;
            
            // aapt resource value: 0x7f0201c7
            public const int pinentry_roundedview = 2130837959;
            
            // aapt resource value: 0x7f0201c8
            public const int plain_imfriend_icon = 2130837960;
            
            // aapt resource value: 0x7f0201c9
            public const int plain_member_icon = 2130837961;
            
            // aapt resource value: 0x7f0201ca
            public const int play_button = 2130837962;
            
            // aapt resource value: 0x7f0201cb
            public const int play_dictate_grey_filled = 2130837963;
            
            // aapt resource value: 0x7f0201cc
            public const int play_grey_icon = 2130837964;
            
            // aapt resource value: 0x7f0201cd
            public const int plus = 2130837965;
            
            // aapt resource value: 0x7f0201ce
            public const int plus_icon = 2130837966;
            
            // aapt resource value: 0x7f0201cf
            public const int plusicon_button = 2130837967;
            
            // aapt resource value: 0x7f0201d0
            public const int profile_blue_icon = 2130837968;
            
            // aapt resource value: 0x7f0201d1
            public const int profile_demographic_icon = 2130837969;
            
            // aapt resource value: 0x7f0201d2
            public const int profile_forms_icon = 2130837970;
            
            // aapt resource value: 0x7f0201d3
            public const int profile_history_icon = 2130837971;
            
            // aapt resource value: 0x7f0201d4
            public const int profile_insurance_icon = 2130837972;
            
            // aapt resource value: 0x7f0201d5
            public const int profile_measuremrnt_icon = 2130837973;
            
            // aapt resource value: 0x7f0201d6
            public const int profile_medication_icon = 2130837974;
            
            // aapt resource value: 0x7f0201d7
            public const int profile_menu = 2130837975;
            
            // aapt resource value: 0x7f0201d8
            public const int profile_records = 2130837976;
            
            // aapt resource value: 0x7f0201d9
            public const int ProgressBar = 2130837977;
            
            // aapt resource value: 0x7f0201da
            public const int provider_icon = 2130837978;
            
            // aapt resource value: 0x7f0201db
            public const int provider_icon1 = 2130837979;
            
            // aapt resource value: 0x7f0201dc
            public const int provider_locationselect_background = 2130837980;
            
            // aapt resource value: 0x7f0201dd
            public const int quickApp_roundborder = 2130837981;
            
            // aapt resource value: 0x7f0201de
            public const int quickappointment_textViewroundview = 2130837982;
            
            // aapt resource value: 0x7f0201df
            public const int radail_menu_inbox = 2130837983;
            
            // aapt resource value: 0x7f0201e0
            public const int radial_menu_appointmnet = 2130837984;
            
            // aapt resource value: 0x7f0201e1
            public const int radial_menu_claim = 2130837985;
            
            // aapt resource value: 0x7f0201e2
            public const int radial_menu_dashboard = 2130837986;
            
            // aapt resource value: 0x7f0201e3
            public const int radial_menu_dictation = 2130837987;
            
            // aapt resource value: 0x7f0201e4
            public const int radial_menu_draft = 2130837988;
            
            // aapt resource value: 0x7f0201e5
            public const int radial_menu_external_attachment = 2130837989;
            
            // aapt resource value: 0x7f0201e6
            public const int radial_menu_instant_message = 2130837990;
            
            // aapt resource value: 0x7f0201e7
            public const int radial_menu_logout = 2130837991;
            
            // aapt resource value: 0x7f0201e8
            public const int radial_menu_message_center = 2130837992;
            
            // aapt resource value: 0x7f0201e9
            public const int radial_menu_myhealth = 2130837993;
            
            // aapt resource value: 0x7f0201ea
            public const int radial_menu_profile = 2130837994;
            
            // aapt resource value: 0x7f0201eb
            public const int radial_menu_schedule = 2130837995;
            
            // aapt resource value: 0x7f0201ec
            public const int radial_menu_sent = 2130837996;
            
            // aapt resource value: 0x7f0201ed
            public const int radial_menu_settings = 2130837997;
            
            // aapt resource value: 0x7f0201ee
            public const int RadialMenu_Logopng = 2130837998;
            
            // aapt resource value: 0x7f0201ef
            public const int receive_call = 2130837999;
            
            // aapt resource value: 0x7f0201f0
            public const int recommeded_treatmentplan_edittext_background = 2130838000;
            
            // aapt resource value: 0x7f0201f1
            public const int recordable = 2130838001;
            
            // aapt resource value: 0x7f0201f2
            public const int recorder = 2130838002;
            
            // aapt resource value: 0x7f0201f3
            public const int red = 2130838003;
            
            // aapt resource value: 0x7f0201f4
            public const int refresh_icon = 2130838004;
            
            // aapt resource value: 0x7f0201f5
            public const int reject_round_btn = 2130838005;
            
            // aapt resource value: 0x7f0201f6
            public const int remove_image = 2130838006;
            
            // aapt resource value: 0x7f0201f7
            public const int report = 2130838007;
            
            // aapt resource value: 0x7f0201f8
            public const int report_dic = 2130838008;
            
            // aapt resource value: 0x7f0201f9
            public const int RightArrow = 2130838009;
            
            // aapt resource value: 0x7f0201fa
            public const int round_btn_loginDetails = 2130838010;
            
            // aapt resource value: 0x7f0201fb
            public const int round_button = 2130838011;
            
            // aapt resource value: 0x7f0201fc
            public const int round_corner_textview = 2130838012;
            
            // aapt resource value: 0x7f0201fd
            public const int round_shadow_button = 2130838013;
            
            // aapt resource value: 0x7f0201fe
            public const int rounded_dialog = 2130838014;
            
            // aapt resource value: 0x7f0201ff
            public const int rounded_shadow_shape = 2130838015;
            
            // aapt resource value: 0x7f020200
            public const int rounded_textview = 2130838016;
            
            // aapt resource value: 0x7f020201
            public const int rounded_video_shape = 2130838017;
            
            // aapt resource value: 0x7f020202
            public const int rounded_video_shape_opaque = 2130838018;
            
            // aapt resource value: 0x7f020203
            public const int schedule_blue_icon = 2130838019;
            
            // aapt resource value: 0x7f020204
            public const int schedule_header_textview_corner = 2130838020;
            
            // aapt resource value: 0x7f020205
            public const int schedule_menu_icon = 2130838021;
            
            // aapt resource value: 0x7f020206
            public const int scheduleappointment_shadowbackground = 2130838022;
            
            // aapt resource value: 0x7f020207
            public const int ScheduleDictationCancelRoundbtn = 2130838023;
            
            // aapt resource value: 0x7f020208
            public const int ScheduleDictationRoundbtn = 2130838024;
            
            // aapt resource value: 0x7f020209
            public const int ScheduleDictationStopandSendRoundbtn = 2130838025;
            
            // aapt resource value: 0x7f02020a
            public const int search = 2130838026;
            
            // aapt resource value: 0x7f02020b
            public const int search_round_btn = 2130838027;
            
            // aapt resource value: 0x7f02020c
            public const int search_round_btn1 = 2130838028;
            
            // aapt resource value: 0x7f02020d
            public const int search_round_btn2 = 2130838029;
            
            // aapt resource value: 0x7f02020e
            public const int search_round_btnexternalcpt = 2130838030;
            
            // aapt resource value: 0x7f02020f
            public const int searchable = 2130838031;
            
            // aapt resource value: 0x7f020210
            public const int searchview = 2130838032;
            
            // aapt resource value: 0x7f020211
            public const int secondary_button_selector = 2130838033;
            
            // aapt resource value: 0x7f020212
            public const int seekbar_background = 2130838034;
            
            // aapt resource value: 0x7f020213
            public const int seekbar_control = 2130838035;
            
            // aapt resource value: 0x7f020214
            public const int seekbar_default = 2130838036;
            
            // aapt resource value: 0x7f020215
            public const int seekbar_disabled = 2130838037;
            
            // aapt resource value: 0x7f020216
            public const int seekbar_focused = 2130838038;
            
            // aapt resource value: 0x7f020217
            public const int seekbar_pressed = 2130838039;
            
            // aapt resource value: 0x7f020218
            public const int seekbar_primary = 2130838040;
            
            // aapt resource value: 0x7f020219
            public const int seekbar_progress = 2130838041;
            
            // aapt resource value: 0x7f02021a
            public const int seekbar_secondary = 2130838042;
            
            // aapt resource value: 0x7f02021b
            public const int setting_blue_icon = 2130838043;
            
            // aapt resource value: 0x7f02021c
            public const int setting_pin_icon = 2130838044;
            
            // aapt resource value: 0x7f02021d
            public const int setting_profile_icon = 2130838045;
            
            // aapt resource value: 0x7f02021e
            public const int settings = 2130838046;
            
            // aapt resource value: 0x7f02021f
            public const int settings_menu = 2130838047;
            
            // aapt resource value: 0x7f020220
            public const int settings_password_icon = 2130838048;
            
            // aapt resource value: 0x7f020221
            public const int ShadowBackground = 2130838049;
            
            // aapt resource value: 0x7f020222
            public const int shadowView = 2130838050;
            
            // aapt resource value: 0x7f020223
            public const int signupemail_drawable_selector = 2130838051;
            
            // aapt resource value: 0x7f020224
            public const int signupfirstname_drawable_selector = 2130838052;
            
            // aapt resource value: 0x7f020225
            public const int signupphonenumber_drawable_selector = 2130838053;
            
            // aapt resource value: 0x7f020226
            public const int single_check_grey = 2130838054;
            
            // aapt resource value: 0x7f020227
            public const int spalshscreen1 = 2130838055;
            
            // aapt resource value: 0x7f020228
            public const int speech_to_text = 2130838056;
            
            // aapt resource value: 0x7f020229
            public const int spinner_border = 2130838057;
            
            // aapt resource value: 0x7f02022a
            public const int spinner_border_background = 2130838058;
            
            // aapt resource value: 0x7f02022b
            public const int splash_background = 2130838059;
            
            // aapt resource value: 0x7f02022c
            public const int submit_superbill_round_view = 2130838060;
            
            // aapt resource value: 0x7f02022d
            public const int submitIcon = 2130838061;
            
            // aapt resource value: 0x7f02022e
            public const int superbill_checked = 2130838062;
            
            // aapt resource value: 0x7f02022f
            public const int superbill_comments_icon = 2130838063;
            
            // aapt resource value: 0x7f020230
            public const int superbill_custom_checkbox = 2130838064;
            
            // aapt resource value: 0x7f020231
            public const int superbill_dic_icon = 2130838065;
            
            // aapt resource value: 0x7f020232
            public const int superbill_gradientspinner = 2130838066;
            
            // aapt resource value: 0x7f020233
            public const int superbill_sections_gradientspinner = 2130838067;
            
            // aapt resource value: 0x7f020234
            public const int superbill_unchecked = 2130838068;
            
            // aapt resource value: 0x7f020235
            public const int superbillsendarrow = 2130838069;
            
            // aapt resource value: 0x7f020236
            public const int sync_contacts = 2130838070;
            
            // aapt resource value: 0x7f020237
            public const int tab_color_selector = 2130838071;
            
            // aapt resource value: 0x7f020238
            public const int telemedicine_border_action_send = 2130838072;
            
            // aapt resource value: 0x7f020239
            public const int telemedicine_calender_icon = 2130838073;
            
            // aapt resource value: 0x7f02023a
            public const int telemedicine_tabselector = 2130838074;
            
            // aapt resource value: 0x7f02023b
            public const int TelemedicineSerachBtnBorder = 2130838075;
            
            // aapt resource value: 0x7f02023c
            public const int textview_border_exitgroup = 2130838076;
            
            // aapt resource value: 0x7f02023d
            public const int textview_bottom_border_login = 2130838077;
            
            // aapt resource value: 0x7f02023e
            public const int theirmessage_round_view = 2130838078;
            
            // aapt resource value: 0x7f02023f
            public const int three_dots = 2130838079;
            
            // aapt resource value: 0x7f020240
            public const int TimeSlotBtnBorder = 2130838080;
            
            // aapt resource value: 0x7f020241
            public const int tm_dictate_icon = 2130838081;
            
            // aapt resource value: 0x7f020242
            public const int tm_play_icon = 2130838082;
            
            // aapt resource value: 0x7f020243
            public const int toggle_repeat = 2130838083;
            
            // aapt resource value: 0x7f020244
            public const int toggle_repeat_active = 2130838084;
            
            // aapt resource value: 0x7f020245
            public const int toggle_repeat_static = 2130838085;
            
            // aapt resource value: 0x7f020246
            public const int toggle_shuffle = 2130838086;
            
            // aapt resource value: 0x7f020247
            public const int toggle_shuffle_active = 2130838087;
            
            // aapt resource value: 0x7f020248
            public const int toggle_shuffle_static = 2130838088;
            
            // aapt resource value: 0x7f020249
            public const int togglebutton_playpause = 2130838089;
            
            // aapt resource value: 0x7f02024a
            public const int toolbar_dropshadow = 2130838090;
            
            // aapt resource value: 0x7f02024b
            public const int toolbar_search_back_icon = 2130838091;
            
            // aapt resource value: 0x7f02024c
            public const int toolbar_search_icon = 2130838092;
            
            // aapt resource value: 0x7f02024d
            public const int tooltip_frame_dark = 2130838093;
            
            // aapt resource value: 0x7f02024e
            public const int tooltip_frame_light = 2130838094;
            
            // aapt resource value: 0x7f02024f
            public const int transcription_grey = 2130838095;
            
            // aapt resource value: 0x7f020250
            public const int transcription_red = 2130838096;
            
            // aapt resource value: 0x7f020251
            public const int transcription_text_border = 2130838097;
            
            // aapt resource value: 0x7f020252
            public const int transcription_white = 2130838098;
            
            // aapt resource value: 0x7f020253
            public const int @unchecked = 2130838099;
            
            // aapt resource value: 0x7f020254
            public const int unchecked_treatment_summary = 2130838100;
            
            // aapt resource value: 0x7f020255
            public const int UpLoad = 2130838101;
            
            // aapt resource value: 0x7f020256
            public const int upload_blue = 2130838102;
            
            // aapt resource value: 0x7f020257
            public const int UpLoadSucess = 2130838103;
            
            // aapt resource value: 0x7f020258
            public const int UpLoadSucess1 = 2130838104;
            
            // aapt resource value: 0x7f020259
            public const int user = 2130838105;
            
            // aapt resource value: 0x7f02025a
            public const int username = 2130838106;
            
            // aapt resource value: 0x7f02025b
            public const int username_icon = 2130838107;
            
            // aapt resource value: 0x7f02025c
            public const int username_light = 2130838108;
            
            // aapt resource value: 0x7f02025d
            public const int video_chat = 2130838109;
            
            // aapt resource value: 0x7f02025e
            public const int VideocallBackground = 2130838110;
            
            // aapt resource value: 0x7f02025f
            public const int view_report_icon = 2130838111;
            
            // aapt resource value: 0x7f020260
            public const int workstatus_textview_bluebackground = 2130838112;
            
            // aapt resource value: 0x7f020261
            public const int workstatus_textview_filledbluebackground = 2130838113;
            
            // aapt resource value: 0x7f020262
            public const int workstatus_textview_filledgreenbackground = 2130838114;
            
            // aapt resource value: 0x7f020263
            public const int workstatus_textview_greenbackground = 2130838115;
            
            // aapt resource value: 0x7f020264
            public const int ydrslogo = 2130838116;
            
            // aapt resource value: 0x7f020265
            public const int yellow = 2130838117;
            
            // aapt resource value: 0x7f020266
            public const int dratador_menu_logo = 2130838118;
        }
    }
}
#pragma warning restore 1591
