#pragma warning disable 1591

namespace Dratador.Mobile.Droid {
	
	
	/// <summary>Automatically generated, DO NOT EDIT</summary>
	public partial class Resource {
		
		public partial class Id {
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131427329;
			
			public const int abc_config_activityShortDur = 2131427330;
			
			public const int app_bar_elevation_anim_duration = 2131427334;
			
			public const int bottom_sheet_slide_duration = 2131427335;
			
			public const int cancel_button_image_alpha = 2131427331;
			
			public const int config_tooltipAnimTime = 2131427332;
			
			public const int design_snackbar_text_max_lines = 2131427333;
			
			public const int design_tab_indicator_anim_duration_ms = 2131427336;
			
			public const int google_play_services_version = 2131427328;
			
			public const int hide_password_duration = 2131427337;
			
			public const int item_columns = 2131427344;
			
			public const int mtrl_btn_anim_delay_ms = 2131427338;
			
			public const int mtrl_btn_anim_duration_ms = 2131427339;
			
			public const int mtrl_chip_anim_duration = 2131427340;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131427341;
			
			public const int show_password_duration = 2131427342;
			
			public const int status_bar_notification_info_maxnum = 2131427343;
			
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Interpolator {
			
			public const int mtrl_fast_out_linear_in = 2131230720;
			
			public const int mtrl_fast_out_slow_in = 2131230721;
			
			public const int mtrl_linear = 2131230722;
			
			public const int mtrl_linear_out_slow_in = 2131230723;
			
			static Interpolator() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public partial class Menu {
			
			public const int bottom_navigation_menu = 2131886080;
			
			public const int bottom_navigation_menu_instantmessage = 2131886081;
			
			public const int chat = 2131886082;
			
			public const int menu = 2131886083;
			
			public const int menu_main = 2131886084;
			
			public const int messagecenter_menuitems = 2131886085;
			
			static Menu() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Mipmap {
			
			public const int appicon = 2130903040;
			
			public const int ic_launcher = 2130903041;
			
			public const int ic_launcher_round = 2130903042;
			
			static Mipmap() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public partial class Layout {
			
			public const int abc_action_bar_title_item = 2131034112;
			public const int abc_action_bar_up_container = 2131034113;
			public const int abc_action_menu_item_layout = 2131034114;
			public const int abc_action_menu_layout = 2131034115;
			public const int abc_action_mode_bar = 2131034116;
			public const int abc_action_mode_close_item_material = 2131034117;
			public const int abc_activity_chooser_view = 2131034118;
			public const int abc_activity_chooser_view_list_item = 2131034119;
			public const int abc_alert_dialog_button_bar_material = 2131034120;
			public const int abc_alert_dialog_material = 2131034121;
			public const int abc_alert_dialog_title_material = 2131034122;
			public const int abc_cascading_menu_item_layout = 2131034123;
			public const int abc_dialog_title_material = 2131034124;
			public const int abc_expanded_menu_layout = 2131034125;
			public const int abc_list_menu_item_checkbox = 2131034126;
			public const int abc_list_menu_item_icon = 2131034127;
			public const int abc_list_menu_item_layout = 2131034128;
			public const int abc_list_menu_item_radio = 2131034129;
			public const int abc_popup_menu_header_item_layout = 2131034130;
			public const int abc_popup_menu_item_layout = 2131034131;
			public const int abc_screen_content_include = 2131034132;
			public const int abc_screen_simple = 2131034133;
			public const int abc_screen_simple_overlay_action_mode = 2131034134;
			public const int abc_screen_toolbar = 2131034135;
			public const int abc_search_dropdown_item_icons_2line = 2131034136;
			public const int abc_search_view = 2131034137;
			public const int abc_select_dialog_material = 2131034138;
			public const int abc_tooltip = 2131034139;
			public const int activity_webview = 2131034140;
			public const int AlertDialogWhenDisconnectCall = 2131034141;
			public const int AppointmentDetailsView = 2131034142;
			public const int AppointmentSuccessView = 2131034143;
			public const int AppointmentSummaryView = 2131034144;
			public const int ApprovalRejectDailogView = 2131034145;
			public const int AssesmentsView = 2131034146;
			public const int AudioPlayer = 2131034147;
			public const int AudioPlayerBottomSheetDialogView = 2131034148;
			public const int BillingClaimDetailsView = 2131034149;
			public const int BillingClaimView = 2131034150;
			public const int BodyMeasurementsView = 2131034151;
			public const int BodyPartsSelectedListItem = 2131034152;
			public const int browser_actions_context_menu_page = 2131034153;
			public const int browser_actions_context_menu_row = 2131034154;
			public const int CalendarDialog = 2131034155;
			public const int CantactPermissionDialogView = 2131034156;
			public const int CaseManagementNotesView = 2131034157;
			public const int ChatActivity = 2131034158;
			public const int ComposeMailView = 2131034159;
			public const int CountryNameDialogView = 2131034160;
			public const int DashboardView = 2131034161;
			public const int design_bottom_navigation_item = 2131034162;
			public const int design_bottom_sheet_dialog = 2131034163;
			public const int design_layout_snackbar = 2131034164;
			public const int design_layout_snackbar_include = 2131034165;
			public const int design_layout_tab_icon = 2131034166;
			public const int design_layout_tab_text = 2131034167;
			public const int design_menu_item_action_area = 2131034168;
			public const int design_navigation_item = 2131034169;
			public const int design_navigation_item_header = 2131034170;
			public const int design_navigation_item_separator = 2131034171;
			public const int design_navigation_item_subheader = 2131034172;
			public const int design_navigation_menu = 2131034173;
			public const int design_navigation_menu_item = 2131034174;
			public const int design_text_input_password_icon = 2131034175;
			public const int DiagnosisDialogFragmentListItem = 2131034176;
			public const int DiagnosisDialogView = 2131034177;
			public const int DiagnosisListView = 2131034178;
			public const int DiagnosisTestView = 2131034179;
			public const int DiagnosisView = 2131034180;
			public const int DicationFooterView = 2131034181;
			public const int DictationAudioRecorderDialogView = 2131034182;
			public const int DictationBottomDialogView = 2131034183;
			public const int DictationBottomViewListItem = 2131034184;
			public const int DictationDeleteAudioDialogView = 2131034185;
			public const int DictationListFragmentView = 2131034186;
			public const int DictationMenuFragmentView = 2131034187;
			public const int DictationPhotoPreView = 2131034188;
			public const int DictationPhotoViewerView = 2131034189;
			public const int DictationStatusDialog = 2131034190;
			public const int DictationSubmitDialogView = 2131034191;
			public const int DictationSubmitUploadAudioDialogView = 2131034192;
			public const int DictationSuccessAlertDialogView = 2131034193;
			public const int DictationView = 2131034194;
			public const int DraftDetailView = 2131034195;
			public const int DraftListView = 2131034196;
			public const int EpisodesFiltersView = 2131034197;
			public const int Erx_Unconfigured_dialogview = 2131034198;
			public const int erx_view = 2131034199;
			public const int ExistingDiagnosisandProgressCPTCodesDialog = 2131034200;
			public const int ExistingDiagnosisandProgressPainScaleDialog = 2131034201;
			public const int ExistingDiagnosisAndProgressView = 2131034202;
			public const int ExistingDiagnosisCodeView = 2131034203;
			public const int ExistingProviderListView = 2131034204;
			public const int ExternalAttachmentListItems_View = 2131034205;
			public const int ExternalAttachmentView = 2131034206;
			public const int ExternalDicPhotoView = 2131034207;
			public const int ExternalDictationDialogForRecordingView = 2131034208;
			public const int ExternalDictationView = 2131034209;
			public const int FilterByPatientNameDialog = 2131034210;
			public const int FilterOptionView = 2131034211;
			public const int FirstView = 2131034212;
			public const int fragment_AppointmentTypeListDialogFragment_View = 2131034213;
			public const int fragment_BodyPartRangeListDialogFragment_View = 2131034214;
			public const int fragment_InsurancePhotoPreview_View = 2131034215;
			public const int fragment_menu = 2131034216;
			public const int fragment_ProviderListDialogFragment_View = 2131034217;
			public const int fragment_ProviderSpecialitySelectDialogFragmentDialog = 2131034218;
			public const int Header = 2131034219;
			public const int IMGroupMembersView = 2131034220;
			public const int IMGroupNameDialogView = 2131034221;
			public const int InboxDetailView = 2131034222;
			public const int InboxListView = 2131034223;
			public const int InstantMessageAddContactView = 2131034224;
			public const int InstantMessageCallsView = 2131034225;
			public const int InstantMessageContactView = 2131034226;
			public const int InstantMessageFooterView = 2131034227;
			public const int InstantMessageNewGroupAddedCostomeView = 2131034228;
			public const int InstantMessageNewGroupView = 2131034229;
			public const int InstantMessageSettingView = 2131034230;
			public const int InstantMessageView = 2131034231;
			public const int InsuranceImagePickerView = 2131034232;
			public const int invite_intro_dialog_view = 2131034233;
			public const int invite_location_listview = 2131034234;
			public const int invite_location_listview_item = 2131034235;
			public const int invite_sent_view = 2131034236;
			public const int invite_view = 2131034237;
			public const int item_appointmentstatus_list_view = 2131034238;
			public const int item_appointmenttype_view = 2131034239;
			public const int item_calls_instantmessagelist = 2131034240;
			public const int item_claims_list = 2131034241;
			public const int item_clinical_appointmnet_count_list = 2131034242;
			public const int item_clinical_bodypart_list = 2131034243;
			public const int item_clinical_future_appointments_list = 2131034244;
			public const int item_clinical_past_appointments_list = 2131034245;
			public const int item_country_list = 2131034246;
			public const int item_diagnosis_view = 2131034247;
			public const int item_diagnosisandprogress_listview = 2131034248;
			public const int item_diagnosistest_header_list = 2131034249;
			public const int item_diagnosistest_list = 2131034250;
			public const int item_dictation_audio_list = 2131034251;
			public const int item_draft_list = 2131034252;
			public const int item_excptcode_view = 2131034253;
			public const int item_exdiagandprog_cptcode_list = 2131034254;
			public const int item_existingdiagnosisandprogress_baseview = 2131034255;
			public const int item_existingproviderslist_view = 2131034256;
			public const int item_exsisting_diagnosis_code_view = 2131034257;
			public const int item_ExtAttachmentItemList_View = 2131034258;
			public const int item_ExternalAttachmentList_View = 2131034259;
			public const int item_externalaudio_listview = 2131034260;
			public const int item_imgroupmembers_list = 2131034261;
			public const int item_imnewgroup_contact_list = 2131034262;
			public const int item_inbox_list = 2131034263;
			public const int item_instantcontact_list = 2131034264;
			public const int item_instantmessageaddcontact_list = 2131034265;
			public const int item_invite_addcontact_list = 2131034266;
			public const int item_listview_list = 2131034267;
			public const int item_menu = 2131034268;
			public const int item_messagetextbox_list = 2131034269;
			public const int item_past_view = 2131034270;
			public const int item_patient_allergies_list = 2131034271;
			public const int item_patient_bodyparts = 2131034272;
			public const int item_patient_documents_list = 2131034273;
			public const int item_patient_history_list = 2131034274;
			public const int item_patient_insurance_list = 2131034275;
			public const int item_patient_lab_list = 2131034276;
			public const int item_patient_labdocuments_list = 2131034277;
			public const int item_patient_medications_list = 2131034278;
			public const int item_patient_problem_list = 2131034279;
			public const int item_patient_procedure_list = 2131034280;
			public const int item_patient_visit_list = 2131034281;
			public const int item_PatientPastList_view = 2131034282;
			public const int item_patientsearch_quickappointment = 2131034283;
			public const int item_PatientUpcomingList_view = 2131034284;
			public const int item_profile_menu = 2131034285;
			public const int item_provider_specialist = 2131034286;
			public const int item_ProviderPatient_list = 2131034287;
			public const int item_ProviderPatientAssessmentBodyPartSide_View = 2131034288;
			public const int item_ProviderPatientCareTeam_list = 2131034289;
			public const int item_ProviderPatientCasesList_view = 2131034290;
			public const int item_ProviderPatientDocument_list = 2131034291;
			public const int item_ProviderPatientDocumentHeader_view = 2131034292;
			public const int item_ProviderPatientHeader_list = 2131034293;
			public const int item_ProviderPatientInsuranceList_view = 2131034294;
			public const int item_providerslist_view = 2131034295;
			public const int item_providerslocationlist_view = 2131034296;
			public const int item_request_view = 2131034297;
			public const int item_schedule_list = 2131034298;
			public const int item_sent_list = 2131034299;
			public const int item_settings_menu = 2131034300;
			public const int item_telemedicine_audio_list = 2131034301;
			public const int item_TelemedicinePastList_view = 2131034302;
			public const int item_TelemedicineUpcomingList_view = 2131034303;
			public const int item_treatment_summary_list = 2131034304;
			public const int item_upcoming_view = 2131034305;
			public const int item_VideoCallUploadedDocument_list = 2131034306;
			public const int item_xray_list = 2131034307;
			public const int layout_loading_dialog = 2131034308;
			public const int LocationListDialog = 2131034309;
			public const int Login = 2131034310;
			public const int MainView = 2131034311;
			public const int ManualDictationViewPhotos = 2131034312;
			public const int MemberProfilePicDialogView = 2131034313;
			public const int MemberProfileView = 2131034314;
			public const int MenuCollectionDialogView = 2131034315;
			public const int month = 2131034316;
			public const int mtrl_layout_snackbar = 2131034317;
			public const int mtrl_layout_snackbar_include = 2131034318;
			public const int my_message_list_item = 2131034319;
			public const int NotesView = 2131034320;
			public const int notification_action = 2131034321;
			public const int notification_action_tombstone = 2131034322;
			public const int notification_media_action = 2131034323;
			public const int notification_media_cancel_action = 2131034324;
			public const int notification_template_big_media = 2131034325;
			public const int notification_template_big_media_custom = 2131034326;
			public const int notification_template_big_media_narrow = 2131034327;
			public const int notification_template_big_media_narrow_custom = 2131034328;
			public const int notification_template_custom_big = 2131034329;
			public const int notification_template_icon_group = 2131034330;
			public const int notification_template_lines_media = 2131034331;
			public const int notification_template_media = 2131034332;
			public const int notification_template_media_custom = 2131034333;
			public const int notification_template_part_chronometer = 2131034334;
			public const int notification_template_part_time = 2131034335;
			public const int PainScaleTypeLayoutView = 2131034336;
			public const int Patient_Allergies_View = 2131034337;
			public const int patient_appointment_reschedule_view = 2131034338;
			public const int patient_appointment_telemedicine_fup_view = 2131034339;
			public const int Patient_AppointmentSummary_View = 2131034340;
			public const int Patient_Documents_View = 2131034341;
			public const int Patient_FamilyHx_View = 2131034342;
			public const int Patient_InsuranceBackImage_View = 2131034343;
			public const int Patient_InsuranceFrontImage_View = 2131034344;
			public const int Patient_InsuranceInfo_View = 2131034345;
			public const int Patient_Lab_View = 2131034346;
			public const int Patient_LabDocuments_View = 2131034347;
			public const int Patient_Medications_View = 2131034348;
			public const int Patient_Problems_view = 2131034349;
			public const int Patient_Procedures_View = 2131034350;
			public const int Patient_VisitEncounters_view = 2131034351;
			public const int PatientAppointmentsView = 2131034352;
			public const int PatientBottomMenuView = 2131034353;
			public const int PatientCreateAppointmentView = 2131034354;
			public const int PatientDemographicsView = 2131034355;
			public const int PatientHealthProfileView = 2131034356;
			public const int PatientHealthRecordsView = 2131034357;
			public const int PatientHistoryConditionsView = 2131034358;
			public const int PatientInsuranceDetailView = 2131034359;
			public const int PatientMedicationNameView = 2131034360;
			public const int PatientPastAppointmentSummaryView = 2131034361;
			public const int PatientPastAppointmentView = 2131034362;
			public const int PatientPastAppointmentViewingReportView = 2131034363;
			public const int PatientPastView = 2131034364;
			public const int PatientProfileHistoryView = 2131034365;
			public const int PatientProfileMenuView = 2131034366;
			public const int PatientRequestView = 2131034367;
			public const int PatientSearchQuickAppointmentDialogView = 2131034368;
			public const int PatientUpcomingAppointmentView = 2131034369;
			public const int PatientUpcomingView = 2131034370;
			public const int PatientVirtualVisitView = 2131034371;
			public const int PdfView = 2131034372;
			public const int PINEntryTouchDialogView = 2131034373;
			public const int PINEntryView = 2131034374;
			public const int ProviderAvailabilityFilterView = 2131034375;
			public const int ProviderListDialog = 2131034376;
			public const int ProviderListView = 2131034377;
			public const int ProviderPatientAppointmentView = 2131034378;
			public const int ProviderPatientAssessmentsView = 2131034379;
			public const int ProviderPatientCareTeamView = 2131034380;
			public const int ProviderPatientCaseDetailsView = 2131034381;
			public const int ProviderPatientDocumentsView = 2131034382;
			public const int ProviderPatientListView = 2131034383;
			public const int ProviderPatientOverviewView = 2131034384;
			public const int ProviderSearchLocationView = 2131034385;
			public const int QuickAppointmentRejectDailogView = 2131034386;
			public const int QuickAppointmentView = 2131034387;
			public const int RecommendTreatmentPlanView = 2131034388;
			public const int RegisterView = 2131034389;
			public const int RescheduleDateAndTimeDialogView = 2131034390;
			public const int RescheduleDateAndTimeRequestDialogView = 2131034391;
			public const int ScheduleAnAppointmentNotesView = 2131034392;
			public const int ScheduleAnAppointmentView = 2131034393;
			public const int ScheduleAppointmentPickercDialogView = 2131034394;
			public const int ScheduleDictationDialogView = 2131034395;
			public const int ScheduleFooterView = 2131034396;
			public const int ScheduleHeaderView = 2131034397;
			public const int SchedulesView = 2131034398;
			public const int SearchProviderListView = 2131034399;
			public const int SeassionStartView = 2131034400;
			public const int select_dialog_item_material = 2131034401;
			public const int select_dialog_multichoice_material = 2131034402;
			public const int select_dialog_singlechoice_material = 2131034403;
			public const int SentDetailView = 2131034404;
			public const int SentListView = 2131034405;
			public const int SettingsMenuView = 2131034406;
			public const int SignUpView = 2131034407;
			public const int SplashScreen = 2131034408;
			public const int SrartUpToolbar = 2131034409;
			public const int StartUpView = 2131034410;
			public const int SuperbillCommentsDialogView = 2131034411;
			public const int SuperBillSubmitDialogView = 2131034412;
			public const int SuperBillView = 2131034413;
			public const int support_simple_spinner_dropdown_item = 2131034414;
			public const int SurgeryDictationDialogFragmentView = 2131034415;
			public const int tab = 2131034416;
			public const int TabMenuHeader = 2131034417;
			public const int TabMenuListItem = 2131034418;
			public const int TabMenuListView = 2131034419;
			public const int TelemedicineAppointmentActionsView = 2131034420;
			public const int TelemedicineAppointmentStatusDailogView = 2131034421;
			public const int TelemedicineAudioListView = 2131034422;
			public const int TelemedicineCalenderDialogView = 2131034423;
			public const int TelemedicinePastAppointmentView = 2131034424;
			public const int TelemedicineSendEmailOrTextDialogView = 2131034425;
			public const int TelemedicineUpcomingAppointmentView = 2131034426;
			public const int TeleMedicineView = 2131034427;
			public const int TextChatFragment = 2131034428;
			public const int toolbar = 2131034429;
			public const int TranscriptionDialogSuperbill = 2131034430;
			public const int TreatmentPlanDialogView = 2131034431;
			public const int TreatmentSummaryView = 2131034432;
			public const int UpdatePasswordView = 2131034433;
			public const int UpdatePinView = 2131034434;
			public const int UserOTPView = 2131034435;
			public const int Videocall_view = 2131034436;
			public const int VideoCallAssessmentReportView = 2131034437;
			public const int VideoCallDialogView = 2131034438;
			public const int VideoCallPatientInfoView = 2131034439;
			public const int VideoCallPhotoPreviewDialogView = 2131034440;
			public const int VideocallTelemedicineFupView = 2131034441;
			public const int VideoCallUploadedFilesView = 2131034442;
			public const int VideoCallWebViewDocumentsView = 2131034443;
			public const int VideoChatFragment = 2131034444;
			public const int VideoChatView = 2131034445;
			public const int VideoFileView = 2131034446;
			public const int week = 2131034447;
			public const int WelcomeView = 2131034448;
			public const int WorkStatusView = 2131034449;
			public const int XRayView = 2131034450;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class String {
			
			public const int AppBundleId = 2131361893;
			public const int ApplicationName = 2131361885;
			public const int Hello = 2131361884;
			public const int HockeyAPPId = 2131361889;
			public const int Submit = 2131361916;
			public const int Urgent = 2131361919;
			public const int VersionName = 2131361888;
			public const int abc_action_bar_home_description = 2131361818;
			public const int abc_action_bar_up_description = 2131361819;
			public const int abc_action_menu_overflow_description = 2131361820;
			public const int abc_action_mode_done = 2131361821;
			public const int abc_activity_chooser_view_see_all = 2131361822;
			public const int abc_activitychooserview_choose_application = 2131361823;
			public const int abc_capital_off = 2131361824;
			public const int abc_capital_on = 2131361825;
			public const int abc_font_family_body_1_material = 2131361846;
			public const int abc_font_family_body_2_material = 2131361847;
			public const int abc_font_family_button_material = 2131361848;
			public const int abc_font_family_caption_material = 2131361849;
			public const int abc_font_family_display_1_material = 2131361850;
			public const int abc_font_family_display_2_material = 2131361851;
			public const int abc_font_family_display_3_material = 2131361852;
			public const int abc_font_family_display_4_material = 2131361853;
			public const int abc_font_family_headline_material = 2131361854;
			public const int abc_font_family_menu_material = 2131361855;
			public const int abc_font_family_subhead_material = 2131361856;
			public const int abc_font_family_title_material = 2131361857;
			public const int abc_menu_alt_shortcut_label = 2131361826;
			public const int abc_menu_ctrl_shortcut_label = 2131361827;
			public const int abc_menu_delete_shortcut_label = 2131361828;
			public const int abc_menu_enter_shortcut_label = 2131361829;
			public const int abc_menu_function_shortcut_label = 2131361830;
			public const int abc_menu_meta_shortcut_label = 2131361831;
			public const int abc_menu_shift_shortcut_label = 2131361832;
			public const int abc_menu_space_shortcut_label = 2131361833;
			public const int abc_menu_sym_shortcut_label = 2131361834;
			public const int abc_prepend_shortcut_label = 2131361835;
			public const int abc_search_hint = 2131361836;
			public const int abc_searchview_description_clear = 2131361837;
			public const int abc_searchview_description_query = 2131361838;
			public const int abc_searchview_description_search = 2131361839;
			public const int abc_searchview_description_submit = 2131361840;
			public const int abc_searchview_description_voice = 2131361841;
			public const int abc_shareactionprovider_share_with = 2131361842;
			public const int abc_shareactionprovider_share_with_application = 2131361843;
			public const int abc_toolbar_collapse_description = 2131361844;
			public const int accept = 2131361918;
			public const int app_name = 2131361892;
			
			public const int appbar_scrolling_view_behavior = 2131361858;
			
			public const int april = 2131361897;
			public const int audio = 2131361935;
			public const int august = 2131361901;
			
			public const int bottom_sheet_behavior = 2131361859;
			
			public const int buttonText = 2131361933;
			public const int cancel = 2131361932;
			
			public const int character_counter_content_description = 2131361860;
			
			public const int character_counter_pattern = 2131361861;
			
			public const int common_google_play_services_enable_button = 2131361800;
			public const int common_google_play_services_enable_text = 2131361801;
			public const int common_google_play_services_enable_title = 2131361802;
			public const int common_google_play_services_install_button = 2131361803;
			public const int common_google_play_services_install_text = 2131361804;
			public const int common_google_play_services_install_title = 2131361805;
			public const int common_google_play_services_notification_ticker = 2131361806;
			public const int common_google_play_services_unknown_issue = 2131361799;
			public const int common_google_play_services_unsupported_text = 2131361807;
			public const int common_google_play_services_update_button = 2131361808;
			public const int common_google_play_services_update_text = 2131361809;
			public const int common_google_play_services_update_title = 2131361810;
			public const int common_google_play_services_updating_text = 2131361811;
			public const int common_google_play_services_wear_update_text = 2131361812;
			public const int common_open_on_phone = 2131361813;
			public const int common_signin_button_text = 2131361814;
			public const int common_signin_button_text_long = 2131361815;
			public const int contactpermission = 2131361922;
			public const int day_name_format = 2131361883;
			public const int december = 2131361905;
			public const int decline = 2131361917;
			public const int default_web_client_id = 2131361794;
			public const int drawer_close = 2131361891;
			public const int drawer_open = 2131361890;
			public const int fab_scroll_shrink_grow_autohide_behavior = 2131361886;
			
			public const int fab_transformation_scrim_behavior = 2131361862;
			
			public const int fab_transformation_sheet_behavior = 2131361863;
			
			public const int fcm_fallback_notification_channel_label = 2131361816;
			public const int february = 2131361895;
			public const int firebase_database_url = 2131361795;
			public const int friday = 2131361911;
			public const int gcm_defaultSenderId = 2131361792;
			public const int google_api_key = 2131361796;
			public const int google_app_id = 2131361793;
			public const int google_crash_reporting_api_key = 2131361797;
			public const int google_storage_bucket = 2131361798;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131361864;
			
			public const int invalid_date = 2131361881;
			public const int january = 2131361894;
			public const int july = 2131361900;
			public const int june = 2131361899;
			public const int library_name = 2131361872;
			public const int mandatory_upgrade_label = 2131361926;
			public const int march = 2131361896;
			public const int may = 2131361898;
			public const int messageSpeakNow = 2131361915;
			public const int monday = 2131361907;
			public const int month_name_format = 2131361882;
			
			public const int mtrl_chip_close_icon_content_description = 2131361865;
			
			public const int november = 2131361904;
			public const int october = 2131361903;
			
			public const int password_toggle_content_description = 2131361866;
			
			public const int past_appointments_text = 2131361923;
			public const int past_message = 2131361924;
			
			public const int path_password_eye = 2131361867;
			
			public const int path_password_eye_mask_strike_through = 2131361868;
			
			public const int path_password_eye_mask_visible = 2131361869;
			
			public const int path_password_strike_through = 2131361870;
			
			public const int planet_prompt = 2131361913;
			public const int play_store_url = 2131361925;
			public const int rationale_ask_again = 2131361929;
			public const int rationale_video_app = 2131361928;
			public const int resend_text = 2131361921;
			public const int saturday = 2131361912;
			public const int search_menu_title = 2131361845;
			public const int sendingOTP = 2131361920;
			public const int september = 2131361902;
			public const int setting = 2131361931;
			public const int sfpdfviewer_copy = 2131361873;
			public const int sfpdfviewer_highlight = 2131361874;
			public const int sfpdfviewer_hyperlink_cancel = 2131361880;
			public const int sfpdfviewer_hyperlink_message = 2131361878;
			public const int sfpdfviewer_hyperlink_open = 2131361879;
			public const int sfpdfviewer_hyperlink_title = 2131361877;
			public const int sfpdfviewer_strikethrough = 2131361876;
			public const int sfpdfviewer_underline = 2131361875;
			public const int status_bar_notification_info_overflow = 2131361871;
			public const int sunday = 2131361906;
			public const int text_switch = 2131361914;
			public const int thursday = 2131361910;
			public const int title_activity_webview = 2131361817;
			public const int title_settings_dialog = 2131361930;
			public const int tuesday = 2131361908;
			public const int update_label = 2131361927;
			public const int video = 2131361934;
			public const int view_scroll_translation_autohide_behavior = 2131361887;
			public const int wednesday = 2131361909;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
