#pragma warning disable 1591

namespace Dratador.Mobile.Droid {
	
	
	/// <summary>
	///  Auto-generated. Do not touch.
	///  Provides access to resources from <see cref="Android.Content.Res.Resources"/>, including
	///  strings, layouts, colors, and more.
	/// </summary>
	public partial class Resource {
		public partial class Id {
			/// <summary>
			/// ALT, CTRL, FUNCTION, META, SHIFT and SYM hold the six consecutive values 2131624022
			/// to 2131624027 (ALT 022, CTRL 023, FUNCTION 024, META 025, SHIFT 026, SYM 027). The
			/// list is ordered by name, not by value, so these six sit far apart here. Their values
			/// carry no meaning beyond identity, so look each one up by name rather than adding to
			/// a neighbour.
			/// </summary>
			public const int ALT = 2131624022;
			
			/// <summary>
			/// Names are sorted in ordinal character order, where upper-case letters come before
			/// the underscore and the underscore before lower-case letters. That is why
			/// Accident_Date follows ALT ('L' sorts before 'c'). Accident_Date (2131624194) and
			/// accident_date (2131624937) are distinct constants because C# names are
			/// case-sensitive, so typing one for the other still compiles but targets a different
			/// view. By value, Accident_Date is one below accident_date_text (2131624195).
			/// </summary>
			public const int Accident_Date = 2131624194;
			
			/// <summary>
			/// Appointment_doc_type (2131624540) and Appointment_doc_type_text (2131624541) differ
			/// by one. That adjacency is a fact about the current numbers only; nothing in the
			/// class promises it, so code that adds 1 to get the text id would break once the
			/// values change.
			/// </summary>
			public const int Appointment_doc_type = 2131624540;
			
			public const int Appointment_doc_type_text = 2131624541;
			
			/// <summary>
			/// Appointment_time is 2131624163, and the very next value, 2131624164, belongs to
			/// appointment_date_text, not to a name containing "time". Checked_in_time (2131624159)
			/// and checked_in_timetext (2131624160) form a similar capitalised-name and
			/// lower-case-name pair. Pair ids by their declared names, never by numeric order.
			/// </summary>
			public const int Appointment_time = 2131624163;
			
			public const int Appointment_type = 2131624167;
			
			/// <summary>
			/// Two spellings are in use across this class: Assessment_report_web_view (2131625788)
			/// here and assesment_report_btn (2131624809) further down. Each name has to be written
			/// exactly as declared; any other spelling is a different identifier and will not
			/// compile unless something declares it.
			/// </summary>
			public const int Assessment_report_web_view = 2131625788;
			
			public const int CTRL = 2131624023;
			
			public const int Cancel_image_btn = 2131624724;
			
			public const int Carrier_header = 2131625055;
			
			public const int Carrier_text = 2131625056;
			
			/// <summary>
			/// Case_no (2131624192), case_no (2131624460) and case_no_text (2131624193) are three
			/// separate constants. Case_no and case_no_text are one apart, while the all-lower-case
			/// case_no sits elsewhere, so a wrong capital letter silently selects another view.
			/// </summary>
			public const int Case_no = 2131624192;
			
			public const int Checked_in_time = 2131624159;
			
			/// <summary>
			/// The compliance names form two pairs that differ only in case. Compliance
			/// (2131624206) and Compliance_text (2131624207) are one pair; compliance_header
			/// (2131625804) and compliance_text (2131625805) are the other. Compliance_text and
			/// compliance_text are therefore different values, 2131624207 against 2131625805.
			/// </summary>
			public const int Compliance = 2131624206;
			
			public const int Compliance_text = 2131624207;
			
			public const int Copay = 2131624203;
			
			/// <summary>
			/// CptChargeTotal (2131624287) is one above cpt_codes (2131624286) and one below
			/// medical_report (2131624288). Because of the ordinal sort it appears among the
			/// capitalised names at the top rather than beside cpt_codes.
			/// </summary>
			public const int CptChargeTotal = 2131624287;
			
			/// <summary>
			/// The DDV_ values do not follow their name order. DDV_name is 2131624371,
			/// DDV_name_text1 is 374, DDV_name_search is 375, DDV_cancel_btn is 376 and DDV_list is
			/// 377, while the list shows DDV_cancel_btn first because 'c' sorts before 'l' and 'n'.
			/// </summary>
			public const int DDV_cancel_btn = 2131624376;
			
			public const int DDV_list = 2131624377;
			
			public const int DDV_name = 2131624371;
			
			public const int DDV_name_search = 2131624375;
			
			public const int DDV_name_text1 = 2131624374;
			
			/// <summary>
			/// In the run from 2131625175 to 2131625191, each *_count_text sits one above its
			/// *_text partner. For example, Depositions_text is 186 and Depositions_count_text is
			/// 187; Narratives_text is 189 and Narratives_count_text is 190; claims_text is 181 and
			/// claims_count_text is 182. dictation_count_text (185) and report_count_text (188)
			/// have no _text partner inside that run.
			/// </summary>
			public const int Depositions_count_text = 2131625187;
			
			public const int Depositions_text = 2131625186;
			
			/// <summary>
			/// Description (2131624546) and Description_text (2131624547) are adjacent, but the
			/// lower-case description is 2131624934. All three exist at once, so the case of the
			/// first letter decides which view is meant.
			/// </summary>
			public const int Description = 2131624546;
			
			public const int Description_text = 2131624547;
			
			/// <summary>
			/// DictationSearchProviderName (2131624409) is one above showResult (2131624408), and
			/// it is listed among the capitalised names only because of the ordinal sort.
			/// </summary>
			public const int DictationSearchProviderName = 2131624409;
			
			/// <summary>
			/// Dictation_status (2131624447), dictatin_status (2131625076) and
			/// patient_dictation_status (2131625077) are three different constants despite the
			/// similar names. IsStatFile (2131624448) sits next to Dictation_status, and
			/// is_stat_file is 2131624449.
			/// </summary>
			public const int Dictation_status = 2131624447;
			
			public const int EA_linear_layout = 2131624580;
			
			/// <summary>
			/// EDPhotoView (2131624423) falls between dictation_photo_view (2131624422) and
			/// dictations_photo_header (2131624424).
			/// </summary>
			public const int EDPhotoView = 2131624423;
			
			/// <summary>
			/// ExsistingDiagnosisCodeLayout (2131624878) is one below dop_exsisting_diagnosis_code
			/// (2131624879). exsisting_diagnosis_code (2131624530) and exsisting_dia_code_main_view
			/// (2131624529) are separate ids with similar names. Every one of them must be written
			/// with the spelling it is declared under.
			/// </summary>
			public const int ExsistingDiagnosisCodeLayout = 2131624878;
			
			public const int FUNCTION = 2131624024;
			
			/// <summary>
			/// F_u_count sorts after FUNCTION because 'U' comes before '_' in ordinal order. Its
			/// values run F_u_count 2131624218, f_u_count_text 219 and f_u_count_text_view 220,
			/// which are three distinct names differing in case and suffix.
			/// </summary>
			public const int F_u_count = 2131624218;
			
			/// <summary>
			/// Imaging_text (2131625360) is one above imaging_layout (2131625359).
			/// </summary>
			public const int Imaging_text = 2131625360;
			
			public const int IsStatFile = 2131624448;
			
			/// <summary>
			/// Last_f_u (2131624221) is followed by last_f_u_text1 (2131624222). The text id
			/// carries a trailing 1, so Last_f_u_text or last_f_u_text would not compile.
			/// </summary>
			public const int Last_f_u = 2131624221;
			
			/// <summary>
			/// Linaer_view (2131625322) follows sliding_tabs (2131625320) and viewpager
			/// (2131625321). Refer to it by exactly this spelling.
			/// </summary>
			public const int Linaer_view = 2131625322;
			
			/// <summary>
			/// LinearLayout (2131625660), linearLayout (2131624550) and LinearLayout02 (2131624505)
			/// are three separate constants, and linearLayout1 through linearLayout4 are further
			/// ones. Only the case of the first letter separates the first two.
			/// </summary>
			public const int LinearLayout = 2131625660;
			
			/// <summary>
			/// LinearLayout02 has a zero-padded suffix; there is no LinearLayout2 in this class, so
			/// the suffix has to be copied exactly.
			/// </summary>
			public const int LinearLayout02 = 2131624505;
			
			public const int MD_linear_layout = 2131624618;
			
			public const int META = 2131624025;
			
			/// <summary>
			/// Mainrelativelayout (2131624920), RequestMainrelativelayout (2131625066) and
			/// UpcomingMainrelativelayout (2131625111) share a suffix but have unrelated values, so
			/// no prefix rule maps one to another.
			/// </summary>
			public const int Mainrelativelayout = 2131624920;
			
			/// <summary>
			/// MessageFrom (2131624858), MessageSubject (859) and MessageBody (860) run in that
			/// order by value, unlike their alphabetical order here. The lower-case messageFrom
			/// (2131624482) is a different constant.
			/// </summary>
			public const int MessageBody = 2131624860;
			
			public const int MessageFrom = 2131624858;
			
			/// <summary>
			/// MessageFrominbox (2131624903) and MessageToSent (2131625079) are not part of the
			/// MessageFrom, MessageSubject, MessageBody run; they are separate ids.
			/// </summary>
			public const int MessageFrominbox = 2131624903;
			
			public const int MessageSubject = 2131624859;
			
			public const int MessageToSent = 2131625079;
			
			public const int Message_menu = 2131625326;
			
			/// <summary>
			/// MvvmCrossTagId (2131623973) and MvxBindingTagUnique (2131623974) are consecutive and
			/// sit just above text (2131623969), text2 (970), title (971) and
			/// day_view_adapter_class (972).
			/// </summary>
			public const int MvvmCrossTagId = 2131623973;
			
			public const int MvxBindingTagUnique = 2131623974;
			
			public const int Narratives_count_text = 2131625190;
			
			public const int Narratives_text = 2131625189;
			
			/// <summary>
			/// The referral edit rows come as triples of header, edit field and remove button, with
			/// mixed capitalisation inside each triple. ortho_header is 2131625550, Ortho_edittext
			/// 551 and ortho_text_remove 552. The same holds for spine_ (547 to 549),
			/// painmanagment_header, Pain_edittext and Pain_text_remove (553 to 555), podiatry_
			/// (556 to 558) and other_header, Others_edittext and others_text_remove (559 to 561).
			/// </summary>
			public const int Ortho_edittext = 2131625551;
			
			public const int Other_text = 2131625168;
			
			public const int Others_edittext = 2131625560;
			
			/// <summary>
			/// P_t_count (2131624216) and p_t_count_text (217) differ in case. The pt_auth_counts
			/// names, with no underscore between p and t, are a different set: pt_auth_counts 226,
			/// pt_auth_counts_text 227 and pt_auth_counts_view 228.
			/// </summary>
			public const int P_t_count = 2131624216;
			
			public const int Pain_edittext = 2131625554;
			
			public const int Pain_text_remove = 2131625555;
			
			/// <summary>
			/// Five separate constants name a patient with small spelling changes: Patient_Name
			/// (2131624180), patient_name_text (2131624181), patient_name (2131624445), patientName
			/// (2131624736) and patientname (2131625479). Case and underscores both count, so each
			/// spelling selects its own view.
			/// </summary>
			public const int Patient_Name = 2131624180;
			
			/// <summary>
			/// Patient_appointment_overview_layout (2131625716) is two below overview_patient_name
			/// (2131625718); toolbar_serach_icon (2131625717) sits between them.
			/// </summary>
			public const int Patient_appointment_overview_layout = 2131625716;
			
			/// <summary>
			/// Patient_insurance_text (2131625301) falls between front_no_image_found_text (300)
			/// and insurance_front_image_view (302), inside the insurance image run.
			/// </summary>
			public const int Patient_insurance_text = 2131625301;
			
			/// <summary>
			/// The three Physical_Therapy spinners are not adjacent.
			/// Physical_Therapy_x_weeks_spinner is 2131625536, Physical_Therapy_weeks_spinner 538
			/// and Physical_Therapy_follow_up_x_weeks_spinner 542, with header ids such as
			/// for_physicaltheropy_header (537) and in_followup_header (541) between them.
			/// </summary>
			public const int Physical_Therapy_follow_up_x_weeks_spinner = 2131625542;
			
			public const int Physical_Therapy_weeks_spinner = 2131625538;
			
			public const int Physical_Therapy_x_weeks_spinner = 2131625536;
			
			/// <summary>
			/// The header and text pairs run Plan_header 2131625057 with Plan_text 058,
			/// Carrier_header 055 with Carrier_text 056, and claim_no_header 053 with claim_no_text
			/// 054, so each header is one below its text.
			/// </summary>
			public const int Plan_header = 2131625057;
			
			public const int Plan_text = 2131625058;
			
			public const int Podiatry_edittext = 2131625557;
			
			public const int Procedures_count_text = 2131625184;
			
			public const int Procedures_text = 2131625183;
			
			/// <summary>
			/// Profile_menu (2131625329) and profile_menu (2131625007) differ only in the case of
			/// the first letter.
			/// </summary>
			public const int Profile_menu = 2131625329;
			
			/// <summary>
			/// Provider_name (2131624171) is paired by value with provider_name_text (172).
			/// provider_name (2131624961), providerName (2131624898) and prov_name (2131625446) are
			/// three more distinct ids with near-identical names.
			/// </summary>
			public const int Provider_name = 2131624171;
			
			public const int RequestMainrelativelayout = 2131625066;
			
			public const int Request_relativelayout = 2131625279;
			
			public const int SHIFT = 2131624026;
			
			/// <summary>
			/// SV_Provider_name (2131624175) is one below sv_provider_name_text (2131624176); the
			/// two differ in case as well as suffix.
			/// </summary>
			public const int SV_Provider_name = 2131624175;
			
			public const int SYM = 2131624027;
			
			/// <summary>
			/// Schedule_time_text (2131624973) is one below Schedule_date_text (2131624974), the
			/// reverse of their alphabetical order, and if_past_today_date (2131624975) follows
			/// directly.
			/// </summary>
			public const int Schedule_date_text = 2131624974;
			
			/// <summary>
			/// The bottom tab ids interleave by value: linearlayout_tabmenuitem1 2131625323,
			/// Schedule_menu 324, linearlayout_tabmenuitem2 325, Message_menu 326,
			/// linearlayout_tabmenuitem3 327, radial_menu 328, Profile_menu 329,
			/// linearlayout_tabmenuitem5 330, Settings_menu 331. linearlayout_tabmenuitem4
			/// (2131625192) is outside that run.
			/// </summary>
			public const int Schedule_menu = 2131625324;
			
			public const int Schedule_time_text = 2131624973;
			
			public const int Settings_menu = 2131625331;
			
			public const int TabMenuList = 2131625653;
			
			/// <summary>
			/// TableLayout (2131625091) and tableLayout (2131625546) differ only in case.
			/// tableLayout1 through tableLayout4 and tableLayout11 are further separate ids.
			/// </summary>
			public const int TableLayout = 2131625091;
			
			/// <summary>
			/// Telephone_no (2131624182) sits one below telephone_no_text (183). The
			/// telephone_number pair runs the other way: telephone_number_text is 2131624151 and
			/// telephone_number is 152.
			/// </summary>
			public const int Telephone_no = 2131624182;
			
			public const int UpcomingMainrelativelayout = 2131625111;
			
			/// <summary>
			/// The lower-case accident_date (2131624937) is unrelated by value to Accident_Date
			/// (2131624194) and accident_date_text (2131624195).
			/// </summary>
			public const int accident_date = 2131624937;
			
			public const int accident_date_text = 2131624195;
			
			public const int account_text = 2131624993;
			
			/// <summary>
			/// action0 sorts before action_bar because the digit '0' comes before '_' in ordinal
			/// order. Its value, 2131625217, is far from the action_bar ids, which lie near
			/// 2131624112.
			/// </summary>
			public const int action0 = 2131625217;
			
			/// <summary>
			/// The action bar ids are close in value but not in name order: action_bar_root
			/// 2131624112, action_mode_bar_stub 113, action_mode_bar 114, decor_content_parent 115,
			/// action_bar_container 116, action_bar 117, action_context_bar 118.
			/// action_bar_activity_content (2131623937) and action_bar_spinner (938) are much
			/// lower.
			/// </summary>
			public const int action_bar = 2131624117;
			
			public const int action_bar_activity_content = 2131623937;
			
			public const int action_bar_container = 2131624116;
			
			public const int action_bar_root = 2131624112;
			
			public const int action_bar_spinner = 2131623938;
			
			public const int action_bar_subtitle = 2131624082;
			
			public const int action_bar_title = 2131624081;
			
			/// <summary>
			/// action_calender (2131625893) is one of a run at the top of the value range: visible
			/// 885, masked 886, dictation 887, super_billing 888, instant_message_chat 889, calls
			/// 890, action_chat 891, action_location 892, action_calender 893.
			/// </summary>
			public const int action_calender = 2131625893;
			
			public const int action_chat = 2131625891;
			
			public const int action_container = 2131625214;
			
			public const int action_context_bar = 2131624118;
			
			public const int action_divider = 2131625221;
			
			public const int action_image = 2131625215;
			
			public const int action_location = 2131625892;
			
			public const int action_menu_divider = 2131623939;
			
			public const int action_menu_presenter = 2131623940;
			
			public const int action_mode_bar = 2131624114;
			
			public const int action_mode_bar_stub = 2131624113;
			
			public const int action_mode_close_button = 2131624083;
			
			/// <summary>
			/// action_settings (2131625897) and action_settingsbox (898) are followed by inbox
			/// (899), sent (900) and draft (901).
			/// </summary>
			public const int action_settings = 2131625897;
			
			public const int action_settingsbox = 2131625898;
			
			public const int action_text = 2131625216;
			
			public const int actions = 2131625230;
			
			/// <summary>
			/// active_medication_text_header (2131625822) is one below active_medication_text
			/// (2131625823), so the header id is the lower value even though it sorts after the
			/// text id by name.
			/// </summary>
			public const int active_medication_text = 2131625823;
			
			public const int active_medication_text_header = 2131625822;
			
			public const int active_status_header = 2131624786;
			
			public const int active_status_text = 2131624787;
			
			/// <summary>
			/// In the run from 2131625796 to 2131625807, each *_header is one below its *_text
			/// partner: patientname_gender_dob 796 and 797, casetype_injury_doa 798 and 799,
			/// activesince_workstatus 800 and 801, episode_status 802 and 803, compliance 804 and
			/// 805, referral_source 806 and 807.
			/// </summary>
			public const int activesince_workstatus_header = 2131625800;
			
			public const int activesince_workstatus_text = 2131625801;
			
			public const int activity_chooser_view_content = 2131624084;
			
			public const int activity_main = 2131625768;
			
			/// <summary>
			/// The @ prefix lets a C# keyword be used as a name. add and async are contextual
			/// keywords, where @ is optional, while fixed is reserved and needs it. The field's
			/// name is add, so Resource.Id.add and Resource.Id.@add both give 2131624011.
			/// </summary>
			public const int @add = 2131624011;
			
			public const int addAppointmentConstraintLayout = 2131625506;
			
			public const int addContact = 2131624486;
			
			public const int addCptCodeBtn = 2131624502;
			
			public const int add_allergies_condition = 2131625413;
			
			/// <summary>
			/// Each add_conditon_btn id is one below its add_*_condition partner: add_conditon_btn
			/// 2131625395 with add_medical_condition 396, add_conditon_btn1 401 with
			/// add_surgical_condition 402, add_conditon_btn2 407 with add_family_history_condition
			/// 408, and add_conditon_btn3 412 with add_allergies_condition 413. The button names
			/// share the declared spelling "conditon".
			/// </summary>
			public const int add_conditon_btn = 2131625395;
			
			public const int add_conditon_btn1 = 2131625401;
			
			public const int add_conditon_btn2 = 2131625407;
			
			public const int add_conditon_btn3 = 2131625412;
			
			public const int add_family_history_condition = 2131625408;
			
			public const int add_medical_condition = 2131625396;
			
			public const int add_rx_btn = 2131625486;
			
			public const int add_surgical_condition = 2131625402;
			
			public const int addcontact_invite = 2131624681;
			
			public const int addcontact_list = 2131624680;
			
			public const int additional_info_layout = 2131625371;
			
			public const int additional_information = 2131625372;
			
			public const int additional_information_text = 2131625370;
			
			/// <summary>
			/// additional_notes (2131624245) sits in the booking run between selected_a_doctor
			/// (244) and submit_appointment (246).
			/// </summary>
			public const int additional_notes = 2131624245;
			
			public const int addparticipants = 2131624664;
			
			public const int address = 2131624751;
			
			public const int address_header = 2131625485;
			
			public const int address_text = 2131624972;
			
			/// <summary>
			/// adjust_height (2131623993) and adjust_width (994) are adjacent, and none (995)
			/// follows them.
			/// </summary>
			public const int adjust_height = 2131623993;
			
			public const int adjust_width = 2131623994;
			
			public const int admin_member = 2131624899;
			
			/// <summary>
			/// age (2131624184) and age_text (185) are adjacent, and the dob names follow: dob 186,
			/// dob_text 187, dob_text_view 188.
			/// </summary>
			public const int age = 2131624184;
			
			public const int age_text = 2131624185;
			
			/// <summary>
			/// The history section ids are sequential: social_history_header 2131625384,
			/// smoke_header 385, smoke_switch_btn 386, alcohol_header 387, alcohol_text 388,
			/// patient_spinner_alcohol 389, drugs_header 390, drugs_switch_btn 391.
			/// </summary>
			public const int alcohol_header = 2131625387;
			
			public const int alcohol_text = 2131625388;
			
			public const int alertTitle = 2131624103;
			
			public const int alert_icon = 2131624494;
			
			public const int all = 2131624064;
			
			public const int all_cpt_codes = 2131625742;
			
			public const int all_previous_dictation_button = 2131624418;
			
			public const int allergic_to_text = 2131624925;
			
			public const int allergies_header = 2131625824;
			
			public const int allergies_no_records_found_text = 2131625238;
			
			public const int allergies_text = 2131625825;
			
			public const int allergy_type_text = 2131624926;
			
			public const int allowButton = 2131624320;
			
			public const int alpahbetical_header_text = 2131625012;
			
			/// <summary>
			/// always (2131624028), collapseActionView (029), ifRoom (030), never (031) and
			/// withText (032) are five consecutive values.
			/// </summary>
			public const int always = 2131624028;
			
			public const int appType_header = 2131624611;
			
			public const int app_providerName = 2131624853;
			
			public const int appointmentCount_text = 2131624774;
			
			/// <summary>
			/// From 2131624735 the header ids sit one below their value ids: patientNameHeader 735
			/// with patientName 736, dateOfBirthHeader 737 with dateOfBirth 738, and
			/// appointmentDateHeader 742 with appointmentDate 743. emailHeader (739) is not
			/// followed by email, which is 2131624646; phoneHeader 740 and phone 741 follow it.
			/// </summary>
			public const int appointmentDate = 2131624743;
			
			public const int appointmentDateHeader = 2131624742;
			
			public const int appointmentName = 2131625272;
			
			public const int appointmentName_header = 2131624773;
			
			public const int appointmentName_text = 2131625271;
			
			public const int appointmentType = 2131625243;
			
			public const int appointmentTypeHeader = 2131625241;
			
			public const int appointmentTypeLabel = 2131625260;
			
			public const int appointmentTypeSpinner = 2131625261;
			
			public const int appointment_add_button = 2131625530;
			
			/// <summary>
			/// The appointment action ids run appointment_checkIn 2131625587, appointment_checkOut
			/// 588, appointment_superbill 589, appointment_approve 590, appointment_reject 591,
			/// appointment_cancel 592. The plain reject (594) is a different constant from
			/// appointment_reject.
			/// </summary>
			public const int appointment_approve = 2131625590;
			
			public const int appointment_cancel = 2131625592;
			
			public const int appointment_cancel_button = 2131625529;
			
			public const int appointment_case_number_text = 2131624464;
			
			public const int appointment_checkIn = 2131625587;
			
			public const int appointment_checkOut = 2131625588;
			
			public const int appointment_count_layout = 2131625829;
			
			public const int appointment_count_list = 2131625830;
			
			public const int appointment_count_not_found_text = 2131625831;
			
			public const int appointment_count_text = 2131625464;
			
			public const int appointment_date_text = 2131624164;
			
			/// <summary>
			/// appointment_detail_header (2131624155) starts a block in which each tableRowN is
			/// followed by a capitalised label and its lower-case text. tableRow1 158 with
			/// Checked_in_time 159 and checked_in_timetext 160, then tableRow2 162 with
			/// Appointment_time 163 and appointment_date_text 164.
			/// </summary>
			public const int appointment_detail_header = 2131624155;
			
			public const int appointment_header = 2131625599;
			
			public const int appointment_header_layout = 2131625172;
			
			public const int appointment_header_text = 2131625173;
			
			/// <summary>
			/// The section ids from 2131625463 have no fixed stride. appointment_layout 463 and
			/// appointment_count_text 464; assesment_layout 465 and assesments_header_text 466;
			/// document_layout 467, documents_count_text 468 and docuemets_header_text 469;
			/// refferals_count_text 470 and refferal_header_text 471; care_team_layout 472,
			/// care_team_count_text 473 and care_team_header_text 474.
			/// </summary>
			public const int appointment_layout = 2131625463;
			
			public const int appointment_location = 2131624987;
			
			public const int appointment_notes_cancel_btn = 2131625574;
			
			public const int appointment_registering_btn = 2131625604;
			
			public const int appointment_reject = 2131625591;
			
			public const int appointment_status = 2131624465;
			
			public const int appointment_sucess_ok_btn = 2131624240;
			
			public const int appointment_superbill = 2131625589;
			
			public const int appointment_tab_layout = 2131624597;
			
			public const int appointment_type_text = 2131624168;
			
			public const int appointment_type_text1 = 2131624461;
			
			public const int appointment_video_chat_view = 2131625278;
			
			public const int appointmentdate_text = 2131625273;
			
			public const int appointmentdetails_headertext = 2131625507;
			
			public const int appointmentreasonreq_text = 2131625281;
			
			public const int appointments_no_records_found_text = 2131625420;
			
			/// <summary>
			/// appointmentstatusCountLabel (2131625657), appointmentstatusViewCancel (658),
			/// appointmentstatus_relative1 (659), LinearLayout (660), appointmentstatusGridView
			/// (661) and showResultofappointmentstatus (662) follow the same order as
			/// dictationBottomViewProviderCountLabel (2131624405), dictationBottomViewCancel (406),
			/// dictationBottomMenuListView (407) and showResult (408).
			/// </summary>
			public const int appointmentstatusCountLabel = 2131625657;
			
			public const int appointmentstatusGridView = 2131625661;
			
			public const int appointmentstatusViewCancel = 2131625658;
			
			public const int appointmentstatus_relative1 = 2131625659;
			
			public const int appointmentstatus_text = 2131625276;
			
			public const int appointmentstatusreq_text = 2131625287;
			
			public const int appointmenttype_CheckboxLinear = 2131624755;
			
			public const int appointmenttype_LinearLayout = 2131624635;
			
			public const int appointmenttype_spinner = 2131625518;
			
			public const int appointmenttype_text = 2131624633;
			
			public const int appointmenttype_textheader = 2131625517;
			
			public const int appointmenttypes_list = 2131624634;
			
			public const int approval = 2131625595;
			
			public const int appstatus_header = 2131624803;
			
			public const int appstatus_text = 2131624804;
			
			public const int apptype_header = 2131625813;
			
			public const int apptype_spinner = 2131625814;
			
			public const int apptype_text = 2131624797;
			
			/// <summary>
			/// Between assesment_arrow_left (2131625016) and assesment_arrow_right (019) lie
			/// first_appointment_date (017) and second_appointment_date (018).
			/// </summary>
			public const int assesment_arrow_left = 2131625016;
			
			public const int assesment_arrow_right = 2131625019;
			
			public const int assesment_layout = 2131625465;
			
			public const int assesment_report_btn = 2131624809;
			
			public const int assesments_count_text = 2131625178;
			
			public const int assesments_header_text = 2131625466;
			
			public const int assesments_layout = 2131625375;
			
			public const int assesments_text = 2131625177;
			
			public const int assessment_body_part_list = 2131625451;
			
			public const int assessment_body_part_side_list = 2131625452;
			
			public const int assessment_first_body_part_side = 2131625020;
			
			public const int assessment_first_disabilty = 2131625022;
			
			/// <summary>
			/// From 2131625020 to 033 the ids alternate first and second: body part side 020 and
			/// 021, disabilty 022 and 023, persent_disabilty 024 and 025, progress_field_spinner
			/// 026 and 027, painscale_selected_text 028 and 029, cpt_code_text 030 and 031,
			/// dx_code_text 032 and 033. This first one is declared as
			/// assessment_fisrt_persent_disabilty and has to be written that way.
			/// </summary>
			public const int assessment_fisrt_persent_disabilty = 2131625024;
			
			public const int assessment_second_body_part_side = 2131625021;
			
			public const int assessment_second_disabilty = 2131625023;
			
			public const int assessment_second_persent_disabilty = 2131625025;
			
			public const int assessments_pending = 2131624356;
			
			public const int assessments_pending_count = 2131624357;
			
			public const int assessments_status_report_text = 2131624808;
			
			public const int assessments_status_text = 2131624807;
			
			public const int assessments_text = 2131625376;
			
			public const int @async = 2131624077;
			
			public const int attachmen_location_name_text = 2131624539;
			
			public const int attachment_file = 2131625696;
			
			public const int attachment_header = 2131624548;
			
			public const int attachment_header_text = 2131624535;
			
			public const int attachment_location_name = 2131624538;
			
			public const int attachment_practice_name = 2131624536;
			
			public const int attachment_practice_name_text = 2131624537;
			
			public const int attorney_header = 2131625457;
			
			public const int attorney_text = 2131625458;
			
			public const int audio_dictation_btn = 2131624477;
			
			public const int audio_player_layout = 2131624625;
			
			public const int audio_uploadedstatus = 2131624848;
			
			public const int audio_view = 2131624466;
			
			public const int authorization_status_text = 2131624806;
			
			public const int auto = 2131623999;
			
			/// <summary>
			/// The back and front insurance capture ids are exactly 5 apart for their first five
			/// entries. back_image_capture_btn_layout 2131625291 pairs with
			/// front_image_capture_btn_layout 296, back_image_capture_btn 292 with
			/// front_image_capture_btn 297, and so on through back_no_image_found_text 295 and
			/// front_no_image_found_text 300. The later view ids reverse the order: front 302 and
			/// 303, back 304 and 305.
			/// </summary>
			public const int back_image_capture_btn = 2131625292;
			
			public const int back_image_capture_btn_layout = 2131625291;
			
			public const int back_no_image_found_text = 2131625295;
			
			public const int badge = 2131625645;
			
			public const int barrier = 2131624073;
			
			/// <summary>
			/// beginning (2131624019), end (020) and middle (021) do not run in positional order by
			/// value: end is below middle.
			/// </summary>
			public const int beginning = 2131624019;
			
			/// <summary>
			/// The side choices come in pairs where each *_dt is one below view_*: left_dt
			/// 2131624835 with view_left 836, right_dt 837 with view_right 838, both_dt 839 with
			/// view_both 840, na_dt 841 with view_na 842, bilateral_dt 843 with view_bilateral 844.
			/// The plain both (817), na (818) and bilateral (819) form a separate group, while left
			/// and right (2131624048 and 049) belong to another range.
			/// </summary>
			public const int bilateral = 2131624819;
			
			public const int bilateral_dt = 2131624843;
			
			public const int billing_status_text = 2131624810;
			
			public const int blocking = 2131624078;
			
			public const int bodparts_LinearLayout = 2131624640;
			
			public const int bodyPartsSelectedItemLayout = 2131624304;
			
			/// <summary>
			/// body_part (2131624886) and body_part_side (887) are separate from bodypart
			/// (2131624951) and the other bodypart-prefixed ids, so the underscore changes which
			/// view is meant.
			/// </summary>
			public const int body_part = 2131624886;
			
			public const int body_part_side = 2131624887;
			
			public const int bodypart = 2131624951;
			
			public const int bodypart_edittext = 2131625601;
			
			public const int bodypart_header = 2131624776;
			
			public const int bodypart_selected = 2131624242;
			
			public const int bodypart_status_header = 2131624778;
			
			public const int bodypart_status_text = 2131624779;
			
			public const int bodypart_text = 2131624777;
			
			public const int bodypartnamebutton = 2131624822;
			
			public const int bodypartreqText = 2131625285;
			
			public const int bodyparts_CheckboxLinear = 2131624931;
			
			public const int bodyparts_list = 2131624639;
			
			public const int bodyparts_text = 2131624638;
			
			public const int both = 2131624817;
			
			public const int both_dt = 2131624839;
			
			/// <summary>
			/// bottom (2131624033) and top (034) start a run that continues with enterAlways 035,
			/// enterAlwaysCollapsed 036, exitUntilCollapsed 037, scroll 038, snap 039 and
			/// snapMargins 040.
			/// </summary>
			public const int bottom = 2131624033;
			
			public const int bottom_navigation = 2131624249;
			
			public const int bottom_video_call_menu = 2131625781;
			
			public const int browser_actions_header_text = 2131624308;
			
			public const int browser_actions_menu_item_icon = 2131624310;
			
			public const int browser_actions_menu_item_text = 2131624311;
			
			public const int browser_actions_menu_items = 2131624309;
			
			public const int browser_actions_menu_view = 2131624307;
			
			public const int btnMenuStartDictationRecording = 2131624420;
			
			/// <summary>
			/// btnPlayPause (2131624262), btnPrevious (263) and btnNext (264) close a run that
			/// starts at gridLayout1 (250).
			/// </summary>
			public const int btnNext = 2131624264;
			
			public const int btnPlayPause = 2131624262;
			
			public const int btnPrevious = 2131624263;
			
			public const int btnRecord = 2131625213;
			
			public const int btnSave = 2131625622;
			
			/// <summary>
			/// The recording button ids are scattered: btnMenuStartDictationRecording 2131624420,
			/// btnStartDictationRecording 451, btnSubmit 453, btnStopNContinueDictationRecording
			/// 467, btnStopDictationRecording 468, externalbtnStartDictationRecording 591 and
			/// btnStopDictationRecordingexternal 594. The "external" marker is a prefix in one name
			/// and a suffix in another.
			/// </summary>
			public const int btnStartDictationRecording = 2131624451;
			
			public const int btnStopDictationRecording = 2131624468;
			
			public const int btnStopDictationRecordingexternal = 2131624594;
			
			public const int btnStopNContinueDictationRecording = 2131624467;
			
			public const int btnSubmit = 2131624453;
			
			/// <summary>
			/// btn_yes (2131625834) is one below btn_no (835), the reverse of their alphabetical
			/// order.
			/// </summary>
			public const int btn_no = 2131625835;
			
			public const int btn_yes = 2131625834;
			
			public const int btnstopAndsendDictationRecording = 2131625593;
			
			public const int bubble_layout_parent = 2131625197;
			
			public const int buttonGridView = 2131625194;
			
			public const int buttonPanel = 2131624090;
			
			public const int c_status = 2131624429;
			
			/// <summary>
			/// calendar1 (2131624314), calendarView (2131625333) and calendar_grid (2131625196) use
			/// one spelling, while calender_icon (2131624290) and action_calender (2131625893) use
			/// another. Each name resolves only as declared.
			/// </summary>
			public const int calendar1 = 2131624314;
			
			public const int calendarView = 2131625333;
			
			public const int calendar_clear_filter = 2131625719;
			
			public const int calendar_grid = 2131625196;
			
			public const int calender_icon = 2131624290;
			
			/// <summary>
			/// The incoming call ids are consecutive but not grouped by name: end_call_button
			/// 2131625786, display_alert 787, Assessment_report_web_view 788, inc_caller_name_text
			/// 789, inc_caller_name 790, call_rcv_btn 791, call_accpet 792, call_reject_btn 793,
			/// call_reject 794.
			/// </summary>
			public const int call_accpet = 2131625792;
			
			public const int call_duration = 2131624760;
			
			public const int call_rcv_btn = 2131625791;
			
			public const int call_reject = 2131625794;
			
			public const int call_reject_btn = 2131625793;
			
			public const int call_type = 2131624759;
			
			public const int calls = 2131625890;
			
			public const int calls_click = 2131624687;
			
			public const int camera = 2131625157;
			
			public const int cameraclick = 2131624617;
			
			/// <summary>
			/// cancel (2131624593), cancelBtn (2131625266), cancel_btn (2131624292), cancel_item
			/// (2131624697) and cancel_text (2131625636) are five separate ids. The suffix or case
			/// decides which control is meant.
			/// </summary>
			public const int cancel = 2131624593;
			
			public const int cancelBtn = 2131625266;
			
			public const int cancel_action = 2131625218;
			
			public const int cancel_appointment = 2131624247;
			
			public const int cancel_btn = 2131624292;
			
			/// <summary>
			/// In each of these cancel and ok pairs the cancel id is one below its ok partner:
			/// cancel_btn1 2131624315 with ok_btn1 316, the existing_cptcode pair 506 and 507, the
			/// existing_painlevel pair 516 and 517, the appointmenttype pair 636 and 637, the
			/// bodyparts pair 641 and 642, and the providerSpecialist pair 656 and 657.
			/// </summary>
			public const int cancel_btn1 = 2131624315;
			
			public const int cancel_btn1_existing_cptcode = 2131624506;
			
			public const int cancel_btn1_existing_painlevel = 2131624516;
			
			public const int cancel_btn_appointmenttype = 2131624636;
			
			public const int cancel_btn_bodyparts = 2131624641;
			
			public const int cancel_btn_location = 2131625127;
			
			public const int cancel_btn_provider = 2131625447;
			
			public const int cancel_btn_providerSpecialist = 2131624656;
			
			public const int cancel_item = 2131624697;
			
			public const int cancel_locationName_btn = 2131625584;
			
			public const int cancel_text = 2131625636;
			
			public const int capital_letter_text = 2131625752;
			
			public const int card_view = 2131624684;
			
			public const int card_view2 = 2131624917;
			
			public const int card_viewexistproviderlist = 2131624880;
			
			public const int card_viewproviderlist = 2131625059;
			
			public const int card_viewrequestlist = 2131624918;
			
			/// <summary>
			/// cardview1 to cardview6 step by 4, from 2131624334 to 354, and each is followed by
			/// three related ids. For example cardview2 (338) is followed by pending_dictation_icon
			/// 339, pending_dictation 340 and pending_dic_count 341, and cardview5 (350) by
			/// db_claim_pending 351, claim_pending 352 and claim_pending_count 353.
			/// </summary>
			public const int cardview1 = 2131624334;
			
			public const int cardview2 = 2131624338;
			
			public const int cardview3 = 2131624342;
			
			public const int cardview4 = 2131624346;
			
			public const int cardview5 = 2131624350;
			
			public const int cardview6 = 2131624354;
			
			public const int care_team_count_text = 2131625473;
			
			public const int care_team_header_text = 2131625474;
			
			public const int care_team_info_layout = 2131625035;
			
			public const int care_team_layout = 2131625472;
			
			public const int care_team_member_name = 2131625038;
			
			/// <summary>
			/// The care team item ids run patient_care_team_item_layout 2131625034,
			/// care_team_info_layout 035, care_team_member_profile_image 036,
			/// care_team_member_visit_count 037, care_team_member_name 038 and care_team_specality
			/// 039.
			/// </summary>
			public const int care_team_member_profile_image = 2131625036;
			
			public const int care_team_member_visit_count = 2131625037;
			
			public const int care_team_specality = 2131625039;
			
			public const int case_detail_header = 2131624775;
			
			public const int case_details_header = 2131624189;
			
			public const int case_header = 2131625043;
			
			/// <summary>
			/// case_management_notes_haeder (2131625826) and case_management_notes_text (827) use
			/// "management". The case_managment_notes pair (2131624229 and 231) uses "managment"
			/// and has view10 (230) between its two members.
			/// </summary>
			public const int case_management_notes_haeder = 2131625826;
			
			public const int case_management_notes_text = 2131625827;
			
			public const int case_managment_notes = 2131624229;
			
			public const int case_managment_notes_text = 2131624231;
			
			public const int case_no = 2131624460;
			
			public const int case_no_text = 2131624193;
			
			public const int case_status = 2131624198;
			
			public const int case_status_text = 2131624199;
			
			public const int case_text = 2131624991;
			
			public const int case_type = 2131624196;
			
			public const int case_type_text = 2131624197;
			
			public const int cases_header = 2131625487;
			
			public const int cases_list = 2131625488;
			
			public const int casetype_injury_doa_header = 2131625798;
			
			public const int casetype_injury_doa_text = 2131625799;
			
			/// <summary>
			/// In the quick booking form each header id is one below its input: casetype_textheader
			/// 2131625509 with casetype_spinner 510, casetypestate_textheader 512 with
			/// casetypestate_spinner 513, dateofaccident_textheader 514 with dateofAccident 515,
			/// and the same pattern continues through timetext_header 525 with time_spinner 526.
			/// casetypetextmessage (511) sits between the first two pairs.
			/// </summary>
			public const int casetype_spinner = 2131625510;
			
			public const int casetype_textheader = 2131625509;
			
			public const int casetypestate_spinner = 2131625513;
			
			public const int casetypestate_textheader = 2131625512;
			
			public const int casetypetextmessage = 2131625511;
			
			/// <summary>
			/// center (2131624041), center_horizontal (045), center_vertical (046), fill_vertical
			/// (047), left (048), right (049) and start (050) are near one another by value, while
			/// fill (058) and fill_horizontal (063) are further up.
			/// </summary>
			public const int center = 2131624041;
			
			public const int center_horizontal = 2131624045;
			
			public const int center_reqprogressbar = 2131625153;
			
			public const int center_vertical = 2131624046;
			
			public const int chains = 2131624074;
			
			public const int change_password = 2131625754;
			
			public const int chat_click = 2131624686;
			
			public const int chatcallheader = 2131624683;
			
			public const int checkbox = 2131624110;
			
			public const int checkbox_appointmenttype = 2131624756;
			
			public const int checkbox_bodyparts = 2131624932;
			
			/// <summary>
			/// Each checkbox_* id is one above a *CheckboxLinear or *checkboxLinear container:
			/// appointmenttype_CheckboxLinear 2131624755 with checkbox_appointmenttype 756,
			/// bodyparts_CheckboxLinear 931 with checkbox_bodyparts 932,
			/// providerspeciaist_CheckboxLinear 2131625008 with checkbox_providerspecialist 009,
			/// and x_ray_checkboxLinear 123 with checkbox_xray 124.
			/// </summary>
			public const int checkbox_cptcode_exdiagandprog = 2131624863;
			
			public const int checkbox_providerspecialist = 2131625009;
			
			public const int checkbox_treatmentsummary = 2131624862;
			
			public const int checkbox_treatmentsummary_text = 2131625110;
			
			public const int checkbox_xray = 2131625124;
			
			public const int checkboxclaim = 2131624762;
			
			public const int checked_in_timetext = 2131624160;
			
			public const int choosephoto_btn = 2131624722;
			
			public const int chronometer = 2131625226;
			
			public const int circleImageView = 2131624644;
			
			public const int circleTextView = 2131624856;
			
			public const int circularprofilepic = 2131625159;
			
			public const int city_text_header = 2131625350;
			
			public const int claim_Cpt_codes_header = 2131624285;
			
			public const int claim_case_type = 2131624279;
			
			public const int claim_diagnosis_code_header = 2131624282;
			
			public const int claim_diagnosis_codes = 2131624283;
			
			public const int claim_no_header = 2131625053;
			
			public const int claim_no_text = 2131625054;
			
			/// <summary>
			/// The claim detail ids run claim_patient_name 2131624277, claim_type 278,
			/// claim_case_type 279, claim_provider_name 280, linearlayout2 281,
			/// claim_diagnosis_code_header 282, claim_diagnosis_codes 283, linearlayout3 284,
			/// claim_Cpt_codes_header 285, cpt_codes 286. linearlayout1 (276) comes just before
			/// claim_patient_name.
			/// </summary>
			public const int claim_patient_name = 2131624277;
			
			public const int claim_pending = 2131624352;
			
			public const int claim_pending_count = 2131624353;
			
			public const int claim_provider_name = 2131624280;
			
			public const int claim_time = 2131624764;
			
			public const int claim_type = 2131624278;
			
			public const int claim_waiting = 2131624348;
			
			public const int claim_waiting_count = 2131624349;
			
			public const int claims_count_text = 2131625182;
			
			public const int claims_list = 2131624296;
			
			public const int claims_status = 2131624769;
			
			public const int claims_text = 2131625181;
			
			public const int clear_button = 2131625528;
			
			/// <summary>
			/// clearallFields (2131624621) and ea_clearallFields (2131624581) are distinct. The ea_
			/// prefix picks the other id and does not add a fixed amount.
			/// </summary>
			public const int clearallFields = 2131624621;
			
			/// <summary>
			/// clinical_header (2131625808), clinical_bodypart_layout (809), clinical_bodypart_list
			/// (810) and clinical_bodypart_not_found_text (811) follow the header and text pairs
			/// that end at 807.
			/// </summary>
			public const int clinical_bodypart_layout = 2131625809;
			
			public const int clinical_bodypart_list = 2131625810;
			
			public const int clinical_bodypart_not_found_text = 2131625811;
			
			public const int clinical_header = 2131625808;
			
			public const int clip_horizontal = 2131624061;
			
			public const int clip_vertical = 2131624062;
			
			public const int collapseActionView = 2131624029;
			
			public const int comments = 2131624745;
			
			public const int commentsHeader = 2131624744;
			
			public const int comments_header = 2131625630;
			
			public const int comments_text = 2131624930;
			
			public const int compliance_header = 2131625804;
			
			public const int compliance_text = 2131625805;
			
			/// <summary>
			/// composeFrom (2131624326), composeFrom_list (327), composeTo (328),
			/// compose_Contact_List (329), compose_Subject (330) and compose_Mail (331) are
			/// consecutive. compose_send (2131625695) is far away among the toolbar ids.
			/// </summary>
			public const int composeFrom = 2131624326;
			
			public const int composeFrom_list = 2131624327;
			
			public const int composeTo = 2131624328;
			
			public const int compose_Contact_List = 2131624329;
			
			public const int compose_Mail = 2131624331;
			
			public const int compose_Subject = 2131624330;
			
			public const int compose_send = 2131625695;
			
			public const int condition_name = 2131625369;
			
			public const int confirm_password = 2131625746;
			
			/// <summary>
			/// confirmationView (2131624726), confirmationSentView (2131624734) and
			/// confirmation_text (2131625268) differ by more than case; none is derived from
			/// another.
			/// </summary>
			public const int confirmationSentView = 2131624734;
			
			public const int confirmationView = 2131624726;
			
			public const int confirmation_text = 2131625268;
			
			public const int constraintLayout2 = 2131624556;
			
			public const int constraintlayout = 2131625040;
			
			public const int constraintlayout1 = 2131624380;
			
			public const int constraintlayout_workstatus_audio = 2131625532;
			
			/// <summary>
			/// In the contact block, header ids come before values: email_text_header 2131625344
			/// with patient_email 345, contact_header 346 with patient_contact_text 347,
			/// street_text_header 348 with patient_street_text 349, and city_text_header 350 with
			/// patient_city_text 351. contact_text (343) stands alone, and view12 (352) and view13
			/// (355) break the run.
			/// </summary>
			public const int contact_header = 2131625346;
			
			public const int contact_text = 2131625343;
			
			public const int container = 2131624293;
			
			public const int content = 2131624106;
			
			public const int contentPanel = 2131624093;
			
			public const int content_frame = 2131624632;
			
			public const int continue_next_btn = 2131625575;
			
			public const int coordinator = 2131624360;
			
			public const int copay_text = 2131624204;
			
			public const int countryName = 2131624812;
			
			public const int countryName_list = 2131624332;
			
			public const int country_name = 2131625618;
			
			public const int cpt_codes = 2131624286;
			
			public const int cptcode_linearlayout = 2131624613;
			
			public const int cptcodes_dailog = 2131624876;
			
			public const int cpycode_textheader = 2131624846;
			
			public const int create_new_patient = 2131625418;
			
			public const int created_by = 2131624939;
			
			public const int createdby = 2131624666;
			
			public const int createddate = 2131625122;
			
			public const int createddate_header = 2131625121;
			
			public const int createdon = 2131624667;
			
			/// <summary>
			/// The workstatus run from 2131625855 mixes spellings. currentlu_disabled_linearlayout
			/// (862) and currentludisabled_otherfields_linearlayout (865) use "currentlu", while
			/// the workstatus_currentlydisabled_* ids around them (860 to 868) use "currently".
			/// </summary>
			public const int currentlu_disabled_linearlayout = 2131625862;
			
			public const int currentlu_working_linearlayout = 2131624885;
			
			public const int currentludisabled_otherfields_linearlayout = 2131625865;
			
			public const int custom = 2131624100;
			
			public const int customPanel = 2131624099;
			
			public const int d_status = 2131624428;
			
			public const int daiagnosis_item_main_layout = 2131624827;
			
			public const int dark = 2131624000;
			
			public const int date = 2131624857;
			
			/// <summary>
			/// The date of birth names are all separate constants: dateOfBirth 2131624738,
			/// date_of_birth 2131624605, dob 2131624186, ea_date_of_birth 2131624568 and
			/// userDateOfBirth 2131625162.
			/// </summary>
			public const int dateOfBirth = 2131624738;
			
			public const int dateOfBirthHeader = 2131624737;
			
			public const int date_header = 2131625332;
			
			public const int date_of_accident = 2131624940;
			
			public const int date_of_birth = 2131624605;
			
			public const int date_of_order = 2131624950;
			
			/// <summary>
			/// firstName (2131624603), lastName (604), date_of_birth (605), dob_remove (606),
			/// dos_header (607), date_of_service (608) and dos_remove (609) are consecutive.
			/// </summary>
			public const int date_of_service = 2131624608;
			
			public const int date_select_edittext = 2131625565;
			
			public const int date_text = 2131625441;
			
			public const int date_time_selected = 2131624241;
			
			public const int dateofAccident = 2131625515;
			
			public const int dateofService = 2131625524;
			
			public const int dateofaccident_textheader = 2131625514;
			
			public const int dateofservice_textheader = 2131625523;
			
			public const int datetextHeader = 2131625564;
			
			/// <summary>
			/// datetime_cancelbtn (2131625569) is one below datetime_okbtn (570), as are
			/// episode_cancelbtn and episode_okbtn (2131624492 and 493), provider_filter_cancel_btn
			/// and provider_filter_ok_btn (2131625444 and 445), dianosis_cancel_btn and
			/// dianosis_ok_btn (2131624522 and 523), and superbill_comments_cancel_btn and
			/// superbill_comments_ok_btn (2131625632 and 633).
			/// </summary>
			public const int datetime_cancelbtn = 2131625569;
			
			public const int datetime_okbtn = 2131625570;
			
			/// <summary>
			/// day_view_adapter_class (2131623972) sits right after text (969), text2 (970) and
			/// title (971), and right before MvvmCrossTagId (973).
			/// </summary>
			public const int day_view_adapter_class = 2131623972;
			
			public const int db_assesment_pending = 2131624355;
			
			public const int db_claim_pending = 2131624351;
			
			/// <summary>
			/// db_linear_layout (2131624333) is one below cardview1 (334) and one above
			/// countryName_list (332).
			/// </summary>
			public const int db_linear_layout = 2131624333;
			
			public const int db_pending_claim_approval = 2131624347;
			
			public const int db_pending_dictation_approval = 2131624343;
			
			public const int db_todays_appointment_icon = 2131624335;
			
			public const int decor_content_parent = 2131624115;
			
			public const int default_activity_button = 2131624087;
			
			public const int delete_group = 2131624665;
			
			public const int delete_history_item_btn = 2131625366;
			
			public const int desciprtion = 2131624955;
			
			public const int description = 2131624934;
			
			public const int description_header = 2131624576;
			
			/// <summary>
			/// coordinator (2131624360), touch_outside (361), design_bottom_sheet (362),
			/// navigation_header_container (363) and design_navigation_view (364) are consecutive.
			/// </summary>
			public const int design_bottom_sheet = 2131624362;
			
			public const int design_menu_item_action_area = 2131624367;
			
			public const int design_menu_item_action_area_stub = 2131624366;
			
			public const int design_menu_item_text = 2131624365;
			
			public const int design_navigation_view = 2131624364;
			
			public const int diag_item_view = 2131624833;
			
			public const int diag_test_header_arrow_right = 2131624825;
			
			public const int diagnosisDialogListItemTextView = 2131624370;
			
			public const int diagnosisTestLinearHeader = 2131624823;
			
			public const int diagnosis_arrowicon = 2131624815;
			
			public const int diagnosis_bodypart = 2131624813;
			
			public const int diagnosis_code_header_layout = 2131624369;
			
			public const int diagnosis_code_text = 2131624820;
			
			public const int diagnosis_code_text_dt = 2131624847;
			
			public const int diagnosis_date_text = 2131624965;
			
			public const int diagnosis_header = 2131624784;
			
			public const int diagnosis_list_view = 2131624386;
			
			public const int diagnosis_ok_btn = 2131624372;
			
			public const int diagnosis_text = 2131624785;
			
			public const int diagnosis_view = 2131624378;
			
			public const int diagnosisandprogress_bodypart_detail_view = 2131624527;
			
			public const int diagnosisandprogress_comments = 2131624528;
			
			public const int diagnosisandprogress_comments1 = 2131624519;
			
			public const int diagnosistest_view = 2131624382;
			
			public const int diagnosistestbodyparttextview_dt = 2131624830;
			
			public const int diagnosistextYourText = 2131624387;
			
			public const int diagnosistextYourText1 = 2131624385;
			
			public const int diagnosistext_cptcodes_linearlayout = 2131624845;
			
			public const int diagnostictest_header = 2131624824;
			
			public const int diagnostictext_rightarrowicon = 2131624832;
			
			public const int dialogClose = 2131624727;
			
			public const int dianosis_add_btn = 2131624526;
			
			public const int dianosis_cancel_btn = 2131624522;
			
			public const int dianosis_ok_btn = 2131624523;
			
			public const int dic_cancel_btn = 2131624592;
			
			public const int dic_tab_rl = 2131624390;
			
			public const int dictatin_status = 2131625076;
			
			public const int dictation = 2131625887;
			
			public const int dictationBottomMenuListView = 2131624407;
			
			public const int dictationBottomViewCancel = 2131624406;
			
			public const int dictationBottomViewProviderCountLabel = 2131624405;
			
			public const int dictationButton = 2131624417;
			
			public const int dictationListProviderFilterLabel = 2131624414;
			
			/// <summary>
			/// dictationTime (2131624394) is one below dictationSize (395), and
			/// dictationWindowClose (396) and dictation_save_btn_text (397) follow.
			/// </summary>
			public const int dictationSize = 2131624395;
			
			public const int dictationTime = 2131624394;
			
			public const int dictationWindowClose = 2131624396;
			
			public const int dictation_Main_LinearLayout = 2131624470;
			
			public const int dictation_add_rx_btn = 2131624472;
			
			public const int dictation_appointmentdate = 2131624265;
			
			public const int dictation_audio_player_layout = 2131624272;
			
			public const int dictation_audio_view = 2131624400;
			
			public const int dictation_audiofileName = 2131624267;
			
			public const int dictation_audiolength = 2131624269;
			
			public const int dictation_audiolength_header = 2131624268;
			
			public const int dictation_audiosize = 2131624271;
			
			public const int dictation_audiosize_header = 2131624270;
			
			public const int dictation_audiostatus = 2131624266;
			
			public const int dictation_cameraclick = 2131624452;
			
			public const int dictation_count_text = 2131625185;
			
			/// <summary>
			/// Each dictation confirm pair has the cancel id one below the textview id:
			/// dictation_delete_audio_cancel 2131624411 with dictation_delete_audio_textview 412,
			/// dictation_submit_cancel 431 with dictation_submit_textview 432, and
			/// dictation_submit_audio_cancel 433 with dictation_submit_audio_textview 434.
			/// </summary>
			public const int dictation_delete_audio_cancel = 2131624411;
			
			public const int dictation_delete_audio_textview = 2131624412;
			
			public const int dictation_delete_btn = 2131624403;
			
			public const int dictation_dismiss_icon = 2131624436;
			
			public const int dictation_footer_text = 2131624391;
			
			public const int dictation_frame_heder = 2131624476;
			
			public const int dictation_iamge_view = 2131624427;
			
			/// <summary>
			/// dictation_photo_header (2131624421) and dictations_photo_header (2131624424) differ
			/// by one letter "s" and name different views.
			/// </summary>
			public const int dictation_photo_header = 2131624421;
			
			public const int dictation_photo_view = 2131624422;
			
			public const int dictation_photo_view_btn = 2131624479;
			
			public const int dictation_photos_layout = 2131624426;
			
			public const int dictation_record_animation_image = 2131624399;
			
			public const int dictation_record_icon = 2131624401;
			
			public const int dictation_record_view = 2131624398;
			
			public const int dictation_recorded_list = 2131624413;
			
			public const int dictation_save_btn_text = 2131624397;
			
			public const int dictation_submit_audio_cancel = 2131624433;
			
			public const int dictation_submit_audio_textview = 2131624434;
			
			public const int dictation_submit_btn = 2131624402;
			
			public const int dictation_submit_cancel = 2131624431;
			
			public const int dictation_submit_textview = 2131624432;
			
			public const int dictation_superbillClick = 2131624475;
			
			/// <summary>
			/// Four tab ids have ea_ partners exactly 45 lower: appointment_tab_layout 2131624597
			/// and ea_appointment_tab_layout 552, externalappointment_tab 598 and 553,
			/// dictation_tab_layout 599 and 554, externaldictation_tab 600 and 555. Other ea_ pairs
			/// do not share that offset.
			/// </summary>
			public const int dictation_tab_header = 2131624596;
			
			public const int dictation_tab_layout = 2131624599;
			
			public const int dictation_text = 2131624590;
			
			public const int dictation_timer_text = 2131624454;
			
			public const int dictation_view = 2131624439;
			
			public const int dictation_view1 = 2131624458;
			
			public const int dictation_view5 = 2131624462;
			
			public const int dictation_view_header = 2131624443;
			
			public const int dictation_view_image_view = 2131624441;
			
			public const int dictation_window_header = 2131624383;
			
			public const int dictationlist_audio_record_floatingbtn = 2131624415;
			
			public const int dictations_photo_header = 2131624424;
			
			public const int dictationstatus_color = 2131624771;
			
			public const int dictationstatusfilter = 2131624430;
			
			public const int dictationtypeheader = 2131625642;
			
			public const int dimensions = 2131624075;
			
			public const int direct = 2131624076;
			
			public const int disability_field_spinner = 2131624867;
			
			public const int disableHome = 2131624005;
			
			public const int discard_btn = 2131624274;
			
			public const int discription = 2131624888;
			
			/// <summary>
			/// displayLine1 (2131624765), displayLine2 (766) and displayLine3 (767) are
			/// consecutive, and patient_claims_status (768) and claims_status (769) follow.
			/// </summary>
			public const int displayLine1 = 2131624765;
			
			public const int displayLine2 = 2131624766;
			
			public const int displayLine3 = 2131624767;
			
			public const int display_alert = 2131625787;
			
			/// <summary>
			/// doa_header (2131625041) and doa_text (042) come right after constraintlayout (040)
			/// and before case_header (043).
			/// </summary>
			public const int doa_header = 2131625041;
			
			public const int doa_text = 2131625042;
			
			public const int dob = 2131624186;
			
			public const int dob1 = 2131624459;
			
			public const int dobHeader = 2131625240;
			
			public const int dob_header = 2131624567;
			
			public const int dob_painscale_headerlayout = 2131624511;
			
			public const int dob_remove = 2131624606;
			
			public const int dob_text = 2131624187;
			
			public const int dob_text_view = 2131624188;
			
			public const int doctor_searchview_edittext = 2131624531;
			
			public const int docuemets_header_text = 2131625469;
			
			public const int document = 2131625832;
			
			public const int documentView = 2131625119;
			
			/// <summary>
			/// The document item ids are consecutive, with several spellings that must be copied
			/// exactly: documnet_item_layout 2131625044, document_type_name 045,
			/// document_providername 046, document_header_layout 047, document_headr_name 048,
			/// document_header_counts 049, document_arrowicon 050,
			/// patient_document_list_linearlayout 051, patient_document_list_recyler_view 052.
			/// </summary>
			public const int document_arrowicon = 2131625050;
			
			/// <summary>
			/// document_catagery (2131624935) and document_category (2131624954) are two different
			/// constants whose names differ by one letter.
			/// </summary>
			public const int document_catagery = 2131624935;
			
			public const int document_category = 2131624954;
			
			public const int document_header = 2131624570;
			
			public const int document_header_counts = 2131625049;
			
			public const int document_header_layout = 2131625047;
			
			public const int document_headr_name = 2131625048;
			
			public const int document_layout = 2131625467;
			
			public const int document_providername = 2131625046;
			
			public const int document_type = 2131624936;
			
			public const int document_type_name = 2131625045;
			
			public const int documents_count_text = 2131625468;
			
			public const int documents_no_records_found_text = 2131625290;
			
			public const int documents_not_found_text = 2131625476;
			
			public const int documnet_item_layout = 2131625044;
			
			/// <summary>
			/// dop_apppointment_date (2131624864), dop_bodypartsidename1 (865) and
			/// dop_bodypartsidename (866) start the run that goes on to
			/// dop_exsisting_diagnosis_code (879). Here the suffixed name is the lower value.
			/// </summary>
			public const int dop_apppointment_date = 2131624864;
			
			public const int dop_bodypartsidename = 2131624866;
			
			public const int dop_bodypartsidename1 = 2131624865;
			
			public const int dop_cptcode = 2131624877;
			
			/// <summary>
			/// Each spinner is followed by its dop_ id: disability_field_spinner 2131624867 with
			/// dop_disability 868, persent_disability_field_spinner 869 with dop_percentdisability
			/// 870, and progress_field_spinner 871 with dop_progress 872. The spinner names say
			/// "persent" and the dop_ name says "percent".
			/// </summary>
			public const int dop_disability = 2131624868;
			
			public const int dop_exsisting_diagnosis_code = 2131624879;
			
			public const int dop_painscale = 2131624513;
			
			public const int dop_painscaletypelayoutview = 2131624515;
			
			public const int dop_percentdisability = 2131624870;
			
			public const int dop_progress = 2131624872;
			
			public const int dos = 2131624967;
			
			public const int dos_header = 2131624607;
			
			public const int dos_remove = 2131624609;
			
			public const int dos_text = 2131624798;
			
			public const int dose_text = 2131624960;
			
			public const int draft = 2131625901;
			
			public const int draftDetail_from = 2131624481;
			
			public const int draftDetail_to = 2131624483;
			
			public const int draft_DetailSubject = 2131624480;
			
			public const int draft_list = 2131624490;
			
			public const int draft_serach_cancel_btn = 2131624489;
			
			/// <summary>
			/// draft_serach_filter (2131624487) and draft_serach_cancel_btn (489) have
			/// tm_search_cancel_btn (488) between them, so a tm_ name can sit inside the draft run.
			/// inbox_serach_* and sent_serach_* share the same declared spelling.
			/// </summary>
			public const int draft_serach_filter = 2131624487;
			
			public const int drawer_layout = 2131625151;
			
			public const int drugs_header = 2131625390;
			
			public const int drugs_switch_btn = 2131625391;
			
			public const int dummy_header = 2131624583;
			
			public const int dx_code_text = 2131625032;
			
			public const int dx_header = 2131624782;
			
			public const int dx_text = 2131624783;
			
			public const int ea_appointment_tab_layout = 2131624552;
			
			public const int ea_cameraclick = 2131624578;
			
			public const int ea_clearallFields = 2131624581;
			
			public const int ea_date_of_birth = 2131624568;
			
			public const int ea_dictation_tab_layout = 2131624554;
			
			public const int ea_dob_remove = 2131624569;
			
			public const int ea_externalappointment_tab = 2131624553;
			
			public const int ea_externaldictation_tab = 2131624555;
			
			/// <summary>
			/// ea_firstName (2131624564) is 39 below firstName (603), while ea_lastName (566) is 38
			/// below lastName (604). The ea_ prefix maps to no fixed offset.
			/// </summary>
			public const int ea_firstName = 2131624564;
			
			public const int ea_inputSearch = 2131624585;
			
			public const int ea_lastName = 2131624566;
			
			public const int ea_locationspinner = 2131624560;
			
			public const int ea_norecords_text = 2131624588;
			
			public const int ea_practicespinner = 2131624558;
			
			public const int ea_search_cancel_btn = 2131624586;
			
			public const int ea_tab_linearLayout = 2131624584;
			
			public const int ed_iamge_view = 2131624589;
			
			public const int ed_search_cancel_btn = 2131624624;
			
			public const int edit_query = 2131624119;
			
			public const int edt_password = 2131625629;
			
			public const int edt_password1 = 2131625139;
			
			/// <summary>
			/// The insurance detail ids run payer 2131624944, expiration_date_text 945,
			/// effective_from_date 946, insurance_id 947 and group_id 948.
			/// </summary>
			public const int effective_from_date = 2131624946;
			
			public const int email = 2131624646;
			
			public const int emailHeader = 2131624739;
			
			public const int email_header = 2131625483;
			
			public const int email_id_text = 2131625621;
			
			public const int email_text = 2131625484;
			
			public const int email_text_header = 2131625344;
			
			public const int end = 2131624020;
			
			public const int endTimeHeader = 2131625248;
			
			public const int endTimeSpinner = 2131625251;
			
			public const int end_call_button = 2131625786;
			
			public const int end_date_text = 2131624962;
			
			public const int end_padder = 2131625232;
			
			/// <summary>
			/// start_time_spinner (2131625442) and end_time_spinner (443) are separate from
			/// startTimeSpinner (2131625250) and endTimeSpinner (251). Snake case and camel case
			/// give different constants here.
			/// </summary>
			public const int end_time_spinner = 2131625443;
			
			/// <summary>
			/// The call action ids from 2131624136 to 147 alternate between views and buttons:
			/// endappointmentbutton 136, rescheduleappointmentbutton 137,
			/// recconectwithpatientbutton 138, quitalonedivider 139 and quitalonebutton 140. After
			/// that each *_view is one below its partner: waiting_for_provider_view 141 with 142,
			/// waiting_for_checkout_view 143 with 144, and on_hold_view 145 with on_hold_btn 146.
			/// </summary>
			public const int endappointmentbutton = 2131624136;
			
			public const int enterAlways = 2131624035;
			
			public const int enterAlwaysCollapsed = 2131624036;
			
			public const int enter_manually_text = 2131625367;
			
			public const int enter_otp_text = 2131625763;
			
			public const int entermanual_layout = 2131625368;
			
			public const int episode_cancelbtn = 2131624492;
			
			public const int episode_okbtn = 2131624493;
			
			public const int episode_status_header = 2131625802;
			
			public const int episode_status_text = 2131625803;
			
			/// <summary>
			/// episodespinner (2131624491) is one below episode_cancelbtn (492).
			/// </summary>
			public const int episodespinner = 2131624491;
			
			public const int erx_cancel_btn = 2131624498;
			
			public const int erx_header_view = 2131624499;
			
			public const int erx_web_view = 2131624500;
			
			public const int exdic_apptypecptcodes = 2131624615;
			
			public const int existing_painscaletable = 2131624514;
			
			public const int existing_patient_text = 2131625417;
			
			public const int existingdiagnosisandprogress_recyclerView = 2131624525;
			
			public const int existingproviderlist_recyclerView = 2131624534;
			
			public const int exitUntilCollapsed = 2131624037;
			
			public const int exit_chat_view = 2131624663;
			
			public const int exitchat_group = 2131624662;
			
			public const int expand_activities_button = 2131624085;
			
			public const int expanded_menu = 2131624109;
			
			public const int expiration_date_text = 2131624945;
			
			public const int exsisting_dia_code_main_view = 2131624529;
			
			public const int exsisting_diagnosis_code = 2131624530;
			
			/// <summary>
			/// exteranl_playPauseButton (2131624897) is declared with that spelling, unlike
			/// externalDic_report_btn (895) and external_Upload_button (896) next to it.
			/// </summary>
			public const int exteranl_playPauseButton = 2131624897;
			
			public const int externalDic_report_btn = 2131624895;
			
			public const int external_AttachmentItem_list = 2131624549;
			
			public const int external_Upload_button = 2131624896;
			
			public const int external_attachment_file_name = 2131624890;
			
			public const int external_attachment_list = 2131624587;
			
			public const int external_attachment_upload_btn = 2131624892;
			
			public const int external_attachment_view_btn = 2131624893;
			
			public const int external_attachmentitem_view = 2131624891;
			
			public const int external_dictation_list = 2131624626;
			
			public const int external_file_name = 2131624894;
			
			public const int externalappointment_tab = 2131624598;
			
			public const int externalattachment_description = 2131624577;
			
			public const int externalattachment_documenttypespinner = 2131624571;
			
			public const int externalbtnStartDictationRecording = 2131624591;
			
			public const int externaldictation_apptypespinner = 2131624612;
			
			public const int externaldictation_documenttypespinner = 2131624610;
			
			public const int externaldictation_locationspinner = 2131624602;
			
			public const int externaldictation_practicespinner = 2131624601;
			
			public const int externaldictation_tab = 2131624600;
			
			public const int externaldictation_treatingproviders = 2131624562;
			
			public const int f_u_count_text = 2131624219;
			
			public const int f_u_count_text_view = 2131624220;
			
			public const int fab_compose = 2131624676;
			
			public const int family_history_relative = 2131625406;
			
			public const int family_history_text = 2131625403;
			
			public const int fax_number = 2131624153;
			
			public const int fax_number_text = 2131624154;
			
			/// <summary>
			/// The gender ids pair each option with a _text id: male 2131625163 with male_text 164,
			/// and female 165 with female_text 166. gender_other (167) is followed by Other_text
			/// (168), not by an other_text. female_gendertext (2131625503) and gender_maletext
			/// (504) form another set.
			/// </summary>
			public const int female = 2131625165;
			
			public const int female_gendertext = 2131625503;
			
			public const int female_text = 2131625166;
			
			/// <summary>
			/// fileName (2131625118), file_name (2131624851) and tmfile_name (2131625085) are three
			/// different constants.
			/// </summary>
			public const int fileName = 2131625118;
			
			public const int file_name = 2131624851;
			
			public const int fill = 2131624058;
			
			public const int fill_horizontal = 2131624063;
			
			public const int fill_vertical = 2131624047;
			
			public const int filled = 2131624059;
			
			public const int filteroptions = 2131624629;
			
			public const int financial_status = 2131624210;
			
			public const int financial_status_text = 2131624211;
			
			public const int financial_status_view = 2131624212;
			
			/// <summary>
			/// The fingerprint and PIN ids are consecutive: linear 2131625426, fingerImage 427,
			/// fingerprint_text 428, fingerprint_text1 429, fingerprint_cancel 430, frameLayout1
			/// 431, otpenevolop_icon 432, invalid_pin 433, linear_pin 434, then pincode1 to
			/// pincode4 at 435 to 438.
			/// </summary>
			public const int fingerImage = 2131625427;
			
			public const int fingerprint_cancel = 2131625430;
			
			public const int fingerprint_text = 2131625428;
			
			public const int fingerprint_text1 = 2131625429;
			
			public const int firstName = 2131624603;
			
			public const int firstName_header = 2131624563;
			
			public const int first_appointment_date = 2131625017;
			
			public const int first_cpt_code_text = 2131625030;
			
			public const int first_name_text = 2131625616;
			
			public const int first_observed_text = 2131624927;
			
			public const int first_painscale_selected_text = 2131625028;
			
			public const int first_progress_field_spinner = 2131625026;
			
			/// <summary>
			/// fixed is a reserved keyword, so this field can only be reached as
			/// Resource.Id.@fixed; writing Resource.Id.fixed does not compile. Its value is
			/// 2131624056.
			/// </summary>
			public const int @fixed = 2131624056;
			
			public const int follow_up_spinner = 2131625544;
			
			public const int follow_ups_count_text = 2131625180;
			
			public const int follow_ups_text = 2131625179;
			
			public const int footer = 2131624294;
			
			public const int footer_view = 2131625638;
			
			public const int for_followup_header = 2131625543;
			
			public const int for_physicaltheropy_header = 2131625537;
			
			public const int forever = 2131624079;
			
			public const int frameLayout1 = 2131625431;
			
			public const int friendName = 2131624696;
			
			public const int front_image_capture_btn = 2131625297;
			
			public const int front_image_capture_btn_layout = 2131625296;
			
			public const int front_no_image_found_text = 2131625300;
			
			public const int fup_diagnosis_list_view = 2131624524;
			
			/// <summary>
			/// The future and past appointment groups share a shape. future_appointments_header
			/// 2131625815, future_appointments_layout 816, future_appointments_list 817 and
			/// future_appointments_not_found_text 818 are followed by past_appointments_header 819,
			/// past_appointments_list 820 and past_appointments_not_found_text 821.
			/// past_appointments_layout is 2131625363, outside that run.
			/// </summary>
			public const int future_appointments_header = 2131625815;
			
			public const int future_appointments_layout = 2131625816;
			
			public const int future_appointments_list = 2131625817;
			
			public const int future_appointments_not_found_text = 2131625818;
			
			public const int gallery = 2131625156;
			
			public const int gender = 2131625244;
			
			public const int genderHeader = 2131625242;
			
			public const int gender_blocks = 2131625502;
			
			public const int gender_headertext = 2131625501;
			
			public const int gender_maletext = 2131625504;
			
			public const int gender_other = 2131625167;
			
			/// <summary>
			/// ghost_view (2131623946), parent_matrix (947), save_image_matrix (948),
			/// save_non_transition_alpha (949) and save_scale_type (950) are followed by
			/// transition_current_scene through transition_transform (951 to 955).
			/// </summary>
			public const int ghost_view = 2131623946;
			
			public const int gone = 2131624065;
			
			public const int gridLayout1 = 2131624250;
			
			public const int groupMessageDate = 2131625210;
			
			public const int groupMessageText = 2131625209;
			
			public const int group_divider = 2131624105;
			
			public const int group_id = 2131624948;
			
			public const int group_name = 2131624669;
			
			public const int group_name_header = 2131624699;
			
			public const int group_name_text = 2131624668;
			
			public const int groupmessage = 2131625207;
			
			public const int groupprovdiderName = 2131625208;
			
			public const int grouptheirmessage = 2131625206;
			
			/// <summary>
			/// guideline (2131624521) is one above guideline1 (520), so the unsuffixed name has the
			/// higher value.
			/// </summary>
			public const int guideline = 2131624521;
			
			public const int guideline1 = 2131624520;
			
			public const int header = 2131624685;
			
			public const int header_layout = 2131625663;
			
			public const int header_layout2 = 2131625839;
			
			public const int header_name = 2131625664;
			
			public const int header_text = 2131625365;
			
			public const int heading = 2131624708;
			
			public const int history_relative_layout = 2131624942;
			
			public const int history_text = 2131624943;
			
			/// <summary>
			/// home (2131623941) and homeAsUp (2131624006) are far apart. homeAsUp sits among
			/// disableHome 005, showCustom 007, showHome 008, showTitle 009 and useLogo 010.
			/// </summary>
			public const int home = 2131623941;
			
			public const int homeAsUp = 2131624006;
			
			public const int horizontalScrollView = 2131624425;
			
			public const int horizontalScrollView1 = 2131624579;
			
			public const int horizontalScrollView2 = 2131625842;
			
			public const int icd_text = 2131624964;
			
			public const int icon = 2131624089;
			
			public const int icon_group = 2131625231;
			
			public const int icon_only = 2131623996;
			
			public const int ifRoom = 2131624030;
			
			public const int if_past_today_date = 2131624975;
			
			public const int im_call_circleTextView = 2131624757;
			
			public const int im_call_providerName = 2131624758;
			
			public const int im_date = 2131624906;
			
			public const int im_header_layout = 2131625726;
			
			public const int im_toolbar_name = 2131625685;
			
			public const int image = 2131624086;
			
			public const int imageView = 2131624318;
			
			public const int imageView1 = 2131625080;
			
			public const int imageView2 = 2131625081;
			
			public const int imageView7 = 2131624725;
			
			public const int imageView8 = 2131624437;
			
			public const int images_frame_heder = 2131624478;
			
			public const int imaging_layout = 2131625359;
			
			public const int imcv_PatientNameSearch = 2131624689;
			
			public const int imcv_relativelayout = 2131624688;
			
			public const int imcv_search_cancel_btn = 2131624690;
			
			public const int imgm_delete_groupmember = 2131624900;
			
			public const int imgroupmembers_list = 2131624661;
			
			public const int imnewgroup_checkbox = 2131624902;
			
			public const int imnewgroup_list = 2131624705;
			
			/// <summary>
			/// imng_PatientNameSearch (2131624701) and imcv_PatientNameSearch (2131624689) share a
			/// suffix but are separate ids.
			/// </summary>
			public const int imng_PatientNameSearch = 2131624701;
			
			public const int imng_add_groupName = 2131624660;
			
			public const int imng_cancel_btn = 2131624702;
			
			public const int imng_linearLayout1 = 2131624704;
			
			public const int imng_relativelayout = 2131624700;
			
			public const int imng_relativelayout1 = 2131624698;
			
			public const int imng_relativelayout2 = 2131624659;
			
			public const int in_followup_header = 2131625541;
			
			public const int in_physicaltheropy_header = 2131625535;
			
			public const int inbox = 2131625899;
			
			public const int inboxDetail_from = 2131624671;
			
			public const int inboxDetail_to = 2131624672;
			
			public const int inbox_DetailSubject = 2131624670;
			
			public const int inbox_list = 2131624675;
			
			public const int inbox_serach_cancel_btn = 2131624674;
			
			public const int inbox_serach_filter = 2131624673;
			
			public const int inc_caller_name = 2131625790;
			
			public const int inc_caller_name_text = 2131625789;
			
			public const int info = 2131625227;
			
			public const int info_text = 2131625770;
			
			/// <summary>
			/// initiail_eval_count_text (2131625176) is one above initial_eavl_text (175). The two
			/// names use different spellings and both have to be written as declared.
			/// </summary>
			public const int initiail_eval_count_text = 2131625176;
			
			public const int initial_eavl_text = 2131625175;
			
			public const int inperson_selected = 2131624238;
			
			public const int inperson_selected_linearlayout = 2131624237;
			
			public const int inprogress_btn = 2131625582;
			
			public const int inputSearch = 2131624623;
			
			public const int input_send_text = 2131624693;
			
			public const int instant_message_chat = 2131625889;
			
			public const int instantcontact_list = 2131624691;
			
			public const int instantmessage_calls_list = 2131624682;
			
			public const int instantmessage_list = 2131624720;
			
			public const int insurance = 2131624200;
			
			public const int insurance_back_image = 2131625294;
			
			public const int insurance_back_image_text = 2131625305;
			
			public const int insurance_back_image_view = 2131625304;
			
			public const int insurance_detail_header = 2131625459;
			
			public const int insurance_front_image = 2131625299;
			
			public const int insurance_front_image_text = 2131625303;
			
			public const int insurance_front_image_view = 2131625302;
			
			public const int insurance_id = 2131624947;
			
			public const int insurance_image_view = 2131624643;
			
			public const int insurance_layout = 2131625460;
			
			public const int insurance_list = 2131625461;
			
			public const int insurance_not_found_text = 2131625462;
			
			public const int insurance_save_btn = 2131625712;
			
			public const int insurance_text = 2131624201;
			
			public const int invalid_pin = 2131625433;
			
			/// <summary>
			/// invisible (2131624066) and gone (065) lie near all (064) and parent (067), while
			/// visible is 2131625885, so these look like a set but are not neighbours by value.
			/// </summary>
			public const int invisible = 2131624066;
			
			public const int inviteButtonClick = 2131624911;
			
			public const int inviteCancel = 2131625720;
			
			public const int inviteContactName = 2131624909;
			
			public const int inviteHeaderLayout = 2131624497;
			
			public const int inviteHeaderView = 2131625721;
			
			public const int inviteInPersonButton = 2131624747;
			
			public const int inviteInfoIcon = 2131625722;
			
			public const int inviteOnlineButton = 2131624746;
			
			public const int invitePhoneNumber = 2131624910;
			
			public const int isEmergencyAddon_header = 2131624616;
			
			/// <summary>
			/// is_emergency (2131624544) and is_emergency_text (545) are adjacent, and
			/// is_emergency_add_on_yes_btn (574) is one below is_emergency_add_on_no_btn (575).
			/// </summary>
			public const int is_emergency = 2131624544;
			
			public const int is_emergency_add_on_no_btn = 2131624575;
			
			public const int is_emergency_add_on_yes_btn = 2131624574;
			
			public const int is_emergency_text = 2131624545;
			
			public const int is_stat_file = 2131624449;
			
			public const int isemergency_header_text = 2131624572;
			
			public const int isemergency_layout = 2131624573;
			
			public const int isonline_color = 2131624905;
			
			public const int italic = 2131624080;
			
			public const int item_dig_relativeLayout = 2131624829;
			
			/// <summary>
			/// item_touch_helper_previous_elevation (2131623936) is followed by
			/// action_bar_activity_content (937), action_bar_spinner (938), action_menu_divider
			/// (939) and action_menu_presenter (940).
			/// </summary>
			public const int item_touch_helper_previous_elevation = 2131623936;
			
			public const int joinButton = 2131625609;
			
			public const int join_videocall_btn = 2131624469;
			
			public const int justText = 2131625146;
			
			public const int l1 = 2131624389;
			
			public const int labReports_no_records_found_text = 2131625311;
			
			public const int label = 2131625833;
			
			public const int labeled = 2131624042;
			
			public const int labs_layout = 2131625361;
			
			public const int labs_no_records_found_text = 2131625309;
			
			public const int labs_report = 2131624958;
			
			public const int labs_text = 2131625362;
			
			/// <summary>
			/// smallLabel (2131624358) is one below largeLabel (359).
			/// </summary>
			public const int largeLabel = 2131624359;
			
			public const int lastName = 2131624604;
			
			public const int lastName_header = 2131624565;
			
			public const int last_app_header = 2131624792;
			
			public const int last_app_text = 2131624793;
			
			public const int last_chat_message = 2131624907;
			
			public const int last_f_u_text1 = 2131624222;
			
			public const int last_name_text = 2131625617;
			
			public const int layout = 2131625846;
			
			public const int layout1 = 2131624816;
			
			public const int layout_1 = 2131624313;
			
			public const int layout_1_dt = 2131624834;
			
			public const int left = 2131624048;
			
			public const int left_drawer = 2131625154;
			
			public const int left_dt = 2131624835;
			
			public const int light = 2131624001;
			
			/// <summary>
			/// line1 (2131623964) and line3 (965) are consecutive values.
			/// </summary>
			public const int line1 = 2131623964;
			
			public const int line3 = 2131623965;
			
			public const int linear = 2131625426;
			
			public const int linear1 = 2131624707;
			
			public const int linear2 = 2131624712;
			
			public const int linear3 = 2131624715;
			
			public const int linearLayout = 2131624550;
			
			public const int linearLayout1 = 2131624253;
			
			public const int linearLayout2 = 2131625508;
			
			public const int linearLayout3 = 2131624551;
			
			public const int linearLayout4 = 2131624435;
			
			public const int linearLayout_cancel = 2131625583;
			
			public const int linearLayout_inprogress = 2131625581;
			
			public const int linearLayout_online = 2131625579;
			
			public const int linear_claims = 2131624763;
			
			public const int linear_patient_demographics = 2131624148;
			
			public const int linear_pin = 2131625434;
			
			/// <summary>
			/// linear_schedule (2131624913), linear_schedule1 (914), linear_schedule2 (915) and
			/// linear_schedule3 (916) are consecutive.
			/// </summary>
			public const int linear_schedule = 2131624913;
			
			public const int linear_schedule1 = 2131624914;
			
			public const int linear_schedule2 = 2131624915;
			
			public const int linear_schedule3 = 2131624916;
			
			public const int linearlayout1 = 2131624276;
			
			public const int linearlayout2 = 2131624281;
			
			public const int linearlayout3 = 2131624284;
			
			public const int linearlayout_estimateddate = 2131625874;
			
			public const int linearlayout_tabmenuitem1 = 2131625323;
			
			public const int linearlayout_tabmenuitem2 = 2131625325;
			
			public const int linearlayout_tabmenuitem3 = 2131625327;
			
			/// <summary>
			/// linearlayout_tabmenuitem4 (2131625192) lies outside the 2131625323 to 331 run that
			/// holds items 1, 2, 3 and 5; it is one above menu_list_btn_layout (193).
			/// </summary>
			public const int linearlayout_tabmenuitem4 = 2131625192;
			
			public const int linearlayout_tabmenuitem5 = 2131625330;
			
			public const int linearlayoutcptcode = 2131624875;
			
			public const int listMode = 2131624002;
			
			public const int list_item = 2131624088;
			
			/// <summary>
			/// From 2131623975 the video ids run publisher_view_id 975, subscriber_1 to
			/// subscriber_10 at 976 to 985, local_video_container 986, switch_cam_button 987,
			/// local_video_muted 988, local_video_overlay 989, local_video_view_container 990,
			/// remote_video_view_container 991 and videotimer 992.
			/// </summary>
			public const int local_video_container = 2131623986;
			
			public const int local_video_muted = 2131623988;
			
			public const int local_video_overlay = 2131623989;
			
			public const int local_video_view_container = 2131623990;
			
			public const int location = 2131624150;
			
			public const int locationImageView = 2131624749;
			
			public const int locationListConfirmationView = 2131624730;
			
			/// <summary>
			/// locationName (2131624750) and location_name (2131624732) are different constants.
			/// </summary>
			public const int locationName = 2131624750;
			
			public const int locationSearch = 2131624728;
			
			public const int location_address = 2131624733;
			
			public const int location_header = 2131624559;
			
			public const int location_icon = 2131625061;
			
			public const int location_item_view = 2131624731;
			
			public const int location_linear_layout = 2131625491;
			
			public const int location_list = 2131625128;
			
			public const int location_name = 2131624732;
			
			public const int location_provider_name = 2131625126;
			
			public const int location_text = 2131624970;
			
			public const int locations = 2131625125;
			
			public const int log = 2131625681;
			
			/// <summary>
			/// The login and sign-up ids are consecutive from scrollLogin 2131625129: welcomeHeader
			/// 130, ydrs_logo 131, welcomeHeader1 132, relativelayoutmain 133, loginsignupheader
			/// 134, login_click 135, relativelayoutlogin 136, loginUserId 137, loginPassword 138,
			/// edt_password1 139, relativelayoutSignUp 140, and on to submit_login 147.
			/// </summary>
			public const int loginPassword = 2131625138;
			
			public const int loginUserId = 2131625137;
			
			public const int login_click = 2131625135;
			
			public const int loginsignupheader = 2131625134;
			
			public const int loginwithdiffaccount = 2131625439;
			
			public const int logo_dimiss_icon = 2131625195;
			
			public const int mail_tome = 2131624484;
			
			public const int maildetail2 = 2131624485;
			
			public const int main_attachment_view = 2131624889;
			
			public const int main_constraintLayout = 2131624595;
			
			public const int main_container = 2131625847;
			
			public const int main_layout = 2131624323;
			
			public const int main_rad_linearLayout = 2131625150;
			
			public const int main_relativeLayout1 = 2131625233;
			
			public const int male = 2131625163;
			
			public const int male_text = 2131625164;
			
			public const int manual_dictation_photos_layout = 2131625155;
			
			public const int masked = 2131625886;
			
			public const int media_actions = 2131625220;
			
			public const int medical_history_relative1 = 2131625335;
			
			public const int medical_history_text = 2131625392;
			
			public const int medical_report = 2131624288;
			
			public const int medicalhistory_relative = 2131625394;
			
			public const int medication = 2131624959;
			
			public const int medication_name_text = 2131625374;
			
			public const int medication_no_records_found_text = 2131625313;
			
			public const int member_layout = 2131624901;
			
			public const int member_name = 2131625769;
			
			public const int member_profile_save_btn = 2131625704;
			
			public const int menu_configure_cancel_btn = 2131625651;
			
			public const int menu_configure_save_btn = 2131625652;
			
			public const int menu_header = 2131625171;
			
			public const int menu_item_count = 2131625648;
			
			public const int menu_item_name = 2131625649;
			
			public const int menu_list_btn_layout = 2131625193;
			
			public const int menu_relativeLayout = 2131625647;
			
			public const int message = 2131624132;
			
			public const int messageDurationSenders1 = 2131624718;
			
			public const int messageDurationTypeSenders1 = 2131624719;
			
			public const int messageDurationTypespinner = 2131624711;
			
			public const int messageDurationspinner = 2131624710;
			
			public const int messageFrom = 2131624482;
			
			public const int message_count = 2131624908;
			
			public const int middle = 2131624021;
			
			public const int mini = 2131624053;
			
			public const int mobile_number_text = 2131625619;
			
			public const int mobilenumber = 2131625161;
			
			public const int mtrl_child_content_container = 2131623956;
			
			public const int mtrl_internal_children_alpha_tag = 2131623957;
			
			public const int multiply = 2131624012;
			
			/// <summary>
			/// mute_audio (2131625894), mute_audio_button (2131625850), mute_video (2131625784) and
			/// mute_video_button (2131625849) are four separate ids.
			/// </summary>
			public const int mute_audio = 2131625894;
			
			public const int mute_audio_button = 2131625850;
			
			public const int mute_video = 2131625784;
			
			public const int mute_video_button = 2131625849;
			
			public const int myLayout = 2131625598;
			
			public const int myMessageDate = 2131625201;
			
			public const int myMessageText = 2131625200;
			
			public const int my_previous_dictations_button = 2131624419;
			
			public const int mymessage = 2131625199;
			
			public const int mymessagelayout1 = 2131625198;
			
			public const int na = 2131624818;
			
			public const int na_dt = 2131624841;
			
			public const int nameLabel = 2131625605;
			
			public const int nameText = 2131625606;
			
			public const int name_text = 2131625337;
			
			public const int navigateBack = 2131625640;
			
			public const int navigateNext = 2131625641;
			
			public const int navigation_drawer_list = 2131624647;
			
			public const int navigation_header_container = 2131624363;
			
			public const int nerveblockdictation_button = 2131625644;
			
			public const int never = 2131624031;
			
			public const int nevermindbutton = 2131624147;
			
			public const int new_addcontact_click = 2131624679;
			
			public const int new_group_click = 2131624678;
			
			public const int new_password = 2131625745;
			
			public const int newcptcodes_exis_diag_list = 2131624504;
			
			public const int newgroupselectedCountLabel = 2131624703;
			
			public const int next_app_header = 2131624794;
			
			public const int next_app_text = 2131624795;
			
			public const int next_fup = 2131624223;
			
			public const int next_fup_text = 2131624224;
			
			public const int next_fup_text_view = 2131624225;
			
			public const int next_page_icon = 2131624924;
			
			public const int no_assesment_text = 2131625450;
			
			public const int no_records_text = 2131625454;
			
			public const int no_slots_text = 2131625336;
			
			/// <summary>
			/// none (2131623995) is followed by icon_only 996, standard 997, wide 998, auto 999,
			/// dark 2131624000 and light 001.
			/// </summary>
			public const int none = 2131623995;
			
			public const int normal = 2131624003;
			
			public const int notes_header = 2131625571;
			
			public const int notes_hint_text = 2131625573;
			
			public const int notes_text = 2131625572;
			
			public const int notification_background = 2131625229;
			
			public const int notification_main_column = 2131625223;
			
			public const int notification_main_column_container = 2131625222;
			
			public const int notnowButton = 2131624321;
			
			public const int ok_btn = 2131624628;
			
			public const int ok_btn1 = 2131624316;
			
			public const int ok_btn_appointmenttype = 2131624637;
			
			public const int ok_btn_bodyparts = 2131624642;
			
			public const int ok_btn_existing_cptcode = 2131624507;
			
			public const int ok_btn_existing_painlevel = 2131624517;
			
			public const int ok_btn_providerSpecialist = 2131624657;
			
			public const int on_hold_btn = 2131624146;
			
			public const int on_hold_view = 2131624145;
			
			public const int online_btn = 2131625580;
			
			public const int online_selected = 2131624243;
			
			public const int online_selected_linearlayout = 2131624235;
			
			public const int oprdictation_button = 2131625643;
			
			public const int ortho_header = 2131625550;
			
			public const int ortho_text_remove = 2131625552;
			
			public const int other_header = 2131625559;
			
			public const int others_id = 2131624379;
			
			public const int others_text_remove = 2131625561;
			
			/// <summary>
			/// The OTP ids run submit_pin 2131625760, otptextHeader 761, wrongNumber 762,
			/// enter_otp_text 763, submit_btn 764, otp_timer 765, successfull_attempt_text 766 and
			/// resend_text 767.
			/// </summary>
			public const int otp_timer = 2131625765;
			
			public const int otpenevolop_icon = 2131625432;
			
			public const int otptextHeader = 2131625761;
			
			public const int outline = 2131624060;
			
			public const int overview_patient_name = 2131625718;
			
			public const int p_t_count_text = 2131624217;
			
			public const int packed = 2131624071;
			
			public const int pager = 2131624325;
			
			public const int painScaleHeader = 2131624509;
			
			public const int pain_type = 2131624512;
			
			public const int painlevel_spinner = 2131625236;
			
			public const int painmanagment_header = 2131625553;
			
			public const int painscale_add_btn = 2131624510;
			
			public const int painscale_dailog = 2131624873;
			
			public const int painscale_selected_text = 2131624874;
			
			public const int paintype_spinner = 2131625235;
			
			public const int parallax = 2131624051;
			
			public const int parent = 2131624067;
			
			/// <summary>
			/// The dialog panel ids run buttonPanel 2131624090, spacer 091, parentPanel 092,
			/// contentPanel 093, scrollIndicatorUp 094, scrollView 095, textSpacerNoTitle 096,
			/// textSpacerNoButtons 097, scrollIndicatorDown 098, customPanel 099, custom 100,
			/// topPanel 101, title_template 102, alertTitle 103.
			/// </summary>
			public const int parentPanel = 2131624092;
			
			public const int parent_matrix = 2131623947;
			
			public const int password_digit_text = 2131625751;
			
			public const int password_header_mainlayout = 2131625748;
			
			public const int password_header_text = 2131625749;
			
			public const int password_help_btn = 2131625747;
			
			public const int password_max_text = 2131625750;
			
			public const int password_specialchar_text = 2131625753;
			
			public const int past_appointmentName = 2131624923;
			
			/// <summary>
			/// Past and upcoming item ids run in parallel with no fixed offset.
			/// past_appointment_date (2131624976) and upcoming_appointment_date (995) are 19 apart,
			/// past_providername (983) and upcoming_providername (2131625004) are 21 apart, and
			/// past_call_button (984) and upcoming_call_button (002) are 18 apart.
			/// </summary>
			public const int past_appointment_date = 2131624976;
			
			public const int past_appointment_detail_header = 2131624796;
			
			public const int past_appointment_location = 2131624988;
			
			public const int past_appointment_report_not_found_text = 2131625382;
			
			public const int past_appointment_text = 2131625364;
			
			public const int past_appointments_header = 2131625819;
			
			public const int past_appointments_layout = 2131625363;
			
			public const int past_appointments_list = 2131625820;
			
			public const int past_appointments_not_found_text = 2131625821;
			
			public const int past_appointmenttype = 2131624981;
			
			public const int past_call_button = 2131624984;
			
			public const int past_call_linearlayout = 2131624980;
			
			public const int past_call_timer = 2131624985;
			
			public const int past_info_layout = 2131624978;
			
			public const int past_member_profile_image = 2131624979;
			
			public const int past_number_of_visits = 2131624977;
			
			public const int past_particular_appointmenttime = 2131624982;
			
			public const int past_particular_appointmenttime1 = 2131624986;
			
			public const int past_provider = 2131624921;
			
			public const int past_providername = 2131624983;
			
			public const int past_scheduleDate = 2131624922;
			
			public const int past_upcoming_relativeLayout = 2131625269;
			
			public const int pastappointmentStatusFilterLabel = 2131625672;
			
			/// <summary>
			/// The reschedule form continues patientNameLabel 2131625256, patientCaseTypeNumber
			/// 257, patientAccountNumber 258, patientCaseName 259, then label and spinner pairs:
			/// appointmentType 260 and 261, practiceLocation 262 and 263, providers 264 and 265.
			/// </summary>
			public const int patientAccountNumber = 2131625258;
			
			public const int patientCaseName = 2131625259;
			
			public const int patientCaseTypeNumber = 2131625257;
			
			public const int patientDetailsHeader = 2131625239;
			
			public const int patientHurtEditText = 2131625578;
			
			public const int patientName = 2131624736;
			
			public const int patientNameHeader = 2131624735;
			
			public const int patientNameLabel = 2131625256;
			
			public const int patientSearchRecyclerView = 2131625419;
			
			public const int patient_LynxId = 2131625424;
			
			public const int patient_allergies_list = 2131625237;
			
			public const int patient_allergies_list_layout = 2131625410;
			
			public const int patient_allergies_relative = 2131625411;
			
			public const int patient_allergies_text = 2131625409;
			
			public const int patient_appointment_type = 2131625425;
			
			public const int patient_bottom_menu_layout = 2131625152;
			
			public const int patient_care_team_item_layout = 2131625034;
			
			public const int patient_care_team_list = 2131625453;
			
			public const int patient_caseTypeText = 2131624992;
			
			public const int patient_case_count = 2131625015;
			
			public const int patient_case_number = 2131625014;
			
			public const int patient_city_text = 2131625351;
			
			public const int patient_claims_status = 2131624768;
			
			public const int patient_condition_save_btn = 2131625714;
			
			public const int patient_contact_text = 2131625347;
			
			public const int patient_dateofAccident = 2131624444;
			
			public const int patient_demographics_header = 2131625710;
			
			public const int patient_demographics_layout = 2131625709;
			
			public const int patient_demographics_text = 2131625711;
			
			public const int patient_detail_header = 2131624178;
			
			public const int patient_dictation_status = 2131625077;
			
			public const int patient_dob = 2131624543;
			
			public const int patient_dob_text = 2131624463;
			
			public const int patient_document_list = 2131625475;
			
			public const int patient_document_list_linearlayout = 2131625051;
			
			public const int patient_document_list_recyler_view = 2131625052;
			
			public const int patient_documents_list = 2131625289;
			
			public const int patient_email = 2131625345;
			
			public const int patient_family_history_list = 2131625405;
			
			public const int patient_family_history_list_layout = 2131625404;
			
			public const int patient_firstName = 2131625338;
			
			public const int patient_from_timeslot_spinner = 2131625567;
			
			public const int patient_gender_text = 2131624446;
			
			public const int patient_headertext = 2131625495;
			
			public const int patient_height_header = 2131624298;
			
			public const int patient_height_text = 2131624299;
			
			public const int patient_history_save_btn = 2131625713;
			
			public const int patient_info_layout = 2131625011;
			
			public const int patient_insurance_list = 2131625307;
			
			public const int patient_item_layout = 2131625010;
			
			public const int patient_lab_list = 2131625308;
			
			public const int patient_labdocuments_list = 2131625310;
			
			public const int patient_lastName = 2131625498;
			
			public const int patient_list = 2131625478;
			
			public const int patient_location_search_text = 2131625489;
			
			public const int patient_medical_history_list = 2131625393;
			
			public const int patient_medications_list = 2131625312;
			
			public const int patient_name = 2131624445;
			
			public const int patient_name_text = 2131624181;
			
			public const int patient_nametext = 2131624990;
			
			public const int patient_past_list = 2131625379;
			
			public const int patient_problems_list = 2131625314;
			
			public const int patient_procedure_list = 2131625316;
			
			public const int patient_profile_image = 2131625013;
			
			public const int patient_profile_pic = 2131625708;
			
			public const int patient_profile_relative = 2131625707;
			
			public const int patient_request_list = 2131625416;
			
			public const int patient_spinner_alcohol = 2131625389;
			
			public const int patient_spinner_height = 2131624300;
			
			public const int patient_ssn = 2131625341;
			
			public const int patient_state_text = 2131625354;
			
			public const int patient_street_text = 2131625349;
			
			public const int patient_surgical_history_layout = 2131625398;
			
			public const int patient_surgical_history_list = 2131625399;
			
			public const int patient_to_timeslot_spinner = 2131625568;
			
			public const int patient_toolbar_search_text = 2131625725;
			
			public const int patient_upcoming_list = 2131625421;
			
			public const int patient_visit_encounter_list = 2131625318;
			
			public const int patient_weight = 2131624302;
			
			public const int patient_weight_header = 2131624301;
			
			public const int patient_weight_textlb = 2131624303;
			
			public const int patient_zip_text = 2131625357;
			
			public const int patientage_dob_gender = 2131625480;
			
			public const int patientappointmentbodyparts = 2131625286;
			
			public const int patientappointmentlocation = 2131625280;
			
			public const int patientappointmenttimeslot = 2131625284;
			
			public const int patientdate_header = 2131625499;
			
			public const int patientdetails_linearLayout = 2131625494;
			
			public const int patientfirstname_header = 2131625496;
			
			public const int patientlastname_header = 2131625497;
			
			public const int patientname = 2131625479;
			
			public const int patientname_gender_dob_header = 2131625796;
			
			public const int patientname_gender_dob_text = 2131625797;
			
			public const int patientprofilepic = 2131624442;
			
			public const int patientreason_forappointment = 2131625282;
			
			public const int paused = 2131624456;
			
			public const int payer = 2131624944;
			
			public const int pdfTitle = 2131625380;
			
			public const int pdfview = 2131625373;
			
			public const int pdfviewercontrol = 2131625381;
			
			public const int pending_approval = 2131624344;
			
			public const int pending_approval_count = 2131624345;
			
			public const int pending_dic_count = 2131624341;
			
			public const int pending_dictation = 2131624340;
			
			public const int pending_dictation_icon = 2131624339;
			
			public const int pending_header_text = 2131625174;
			
			public const int percent = 2131624068;
			
			public const int persent_disability_field_spinner = 2131624869;
			
			public const int phone = 2131624741;
			
			public const int phoneHeader = 2131624740;
			
			public const int phone_header = 2131625481;
			
			public const int phone_text = 2131625482;
			
			public const int physicaltheorpy = 2131624501;
			
			public const int pin = 2131624052;
			
			/// <summary>
			/// pincode1 to pincode4 (2131625435 to 438) and updatepincode1 to updatepincode4
			/// (2131625756 to 759) are two unrelated sets. update_pin_text (755) comes just before
			/// the second set.
			/// </summary>
			public const int pincode1 = 2131625435;
			
			public const int pincode2 = 2131625436;
			
			public const int pincode3 = 2131625437;
			
			public const int pincode4 = 2131625438;
			
			/// <summary>
			/// player_seekbar (2131624258) and seekBar1 (260) sit either side of textview_duration
			/// (259).
			/// </summary>
			public const int player_seekbar = 2131624258;
			
			public const int playicon = 2131624855;
			
			public const int podiatry_header = 2131625556;
			
			public const int podiatry_text_remove = 2131625558;
			
			public const int pos_pract_loc_header = 2131624801;
			
			public const int pos_pract_loc_text = 2131624802;
			
			public const int practice = 2131624149;
			
			public const int practiceLocationLabel = 2131625262;
			
			public const int practiceLocationSpinner = 2131625263;
			
			public const int practice_header = 2131624557;
			
			public const int practice_text = 2131624971;
			
			public const int practicelocation_header = 2131624799;
			
			public const int practicelocation_spinner = 2131625520;
			
			public const int practicelocation_text = 2131624800;
			
			public const int practicelocation_textheader = 2131625519;
			
			public const int preferedDate = 2131625246;
			
			public const int preferedDateLabel = 2131625245;
			
			public const int previous_cpt_codes = 2131625741;
			
			public const int previous_insurance_list = 2131625306;
			
			public const int previouscptcodes_exis_diag_list = 2131624503;
			
			public const int problems_no_records_found_text = 2131625315;
			
			public const int procedure_name = 2131624966;
			
			public const int procedure_no_records_found_text = 2131625317;
			
			public const int profile_audio_headr_view = 2131624450;
			
			public const int profile_headr_view = 2131624440;
			
			public const int profile_headr_view1 = 2131624457;
			
			public const int profile_menu = 2131625007;
			
			public const int progressBar_cyclic = 2131625562;
			
			/// <summary>
			/// progress_circular (2131623942) and progress_horizontal (943) are followed by
			/// split_action_bar (944) and up (945). progress_header and progress_text are
			/// 2131624790 and 791.
			/// </summary>
			public const int progress_circular = 2131623942;
			
			public const int progress_field_spinner = 2131624871;
			
			public const int progress_header = 2131624790;
			
			public const int progress_horizontal = 2131623943;
			
			public const int progress_text = 2131624791;
			
			public const int progressbar = 2131625148;
			
			public const int prov_name = 2131625446;
			
			public const int provider = 2131624938;
			
			public const int providerName = 2131624898;
			
			public const int providerName_header = 2131625120;
			
			public const int providerSpecialist_LinearLayout = 2131624655;
			
			public const int providerSpecialist_list = 2131624654;
			
			public const int providerSpecialityText = 2131624653;
			
			public const int provider_btn_appointmenttype = 2131624651;
			
			public const int provider_cancel_btn = 2131625728;
			
			public const int provider_filter_cancel_btn = 2131625444;
			
			public const int provider_filter_ok_btn = 2131625445;
			
			public const int provider_header = 2131624780;
			
			public const int provider_list = 2131625448;
			
			public const int provider_location_header_text = 2131625490;
			
			public const int provider_name = 2131624961;
			
			public const int provider_name_search = 2131625727;
			
			public const int provider_name_text = 2131624172;
			
			public const int provider_past_whole_tab_layout = 2131625383;
			
			public const int provider_profileimagedic = 2131624881;
			
			public const int provider_request_whole_tab_layout = 2131625415;
			
			public const int provider_spinner = 2131625522;
			
			public const int provider_text = 2131624781;
			
			public const int provider_textheader = 2131625521;
			
			public const int provider_upcoming_whole_tab_layout = 2131625422;
			
			public const int providerheader_LinearLayout = 2131624650;
			
			public const int providerheader_text = 2131624648;
			
			public const int providerlist_providertName = 2131624882;
			
			/// <summary>
			/// providerlist_recyclerView (2131625449) and existingproviderlist_recyclerView
			/// (2131624534) differ by a prefix and have unrelated values.
			/// </summary>
			public const int providerlist_recyclerView = 2131625449;
			
			public const int providerlist_specialities = 2131624883;
			
			public const int providerlist_specialityText = 2131625060;
			
			public const int providerlocation_address = 2131625064;
			
			public const int providerlocation_cityzip = 2131625065;
			
			public const int providerlocation_distance = 2131625063;
			
			public const int providerlocation_text = 2131625062;
			
			public const int providerlocations_listView = 2131625492;
			
			public const int providername_linearlayout = 2131624852;
			
			public const int providerok_btn_appointmenttype = 2131624652;
			
			public const int providersLabel = 2131625264;
			
			public const int providersSpinner = 2131625265;
			
			public const int providers_list = 2131624649;
			
			public const int providerspeciaist_CheckboxLinear = 2131625008;
			
			public const int pt_auth_counts = 2131624226;
			
			public const int pt_auth_counts_text = 2131624227;
			
			public const int pt_auth_counts_view = 2131624228;
			
			public const int pt_info_checkbox = 2131625828;
			
			/// <summary>
			/// publisher_view_id (2131623975) and publisherview (2131625780) are separate ids.
			/// </summary>
			public const int publisher_view_id = 2131623975;
			
			public const int publisherview = 2131625780;
			
			public const int qa_date_of_accident_remove = 2131625516;
			
			public const int qa_dob_remove = 2131625500;
			
			public const int quickappointment_text = 2131625493;
			
			public const int quitalonebutton = 2131624140;
			
			public const int quitalonedivider = 2131624139;
			
			public const int radial_menu = 2131625328;
			
			public const int radio = 2131624111;
			
			public const int ratingBar = 2131624884;
			
			public const int reaction_text = 2131624928;
			
			public const int reason = 2131624248;
			
			public const int recconectwithpatientbutton = 2131624138;
			
			public const int recomended_treatment_provider_list = 2131625729;
			
			public const int recommended_followup_header = 2131625539;
			
			public const int recommended_physicaltheropyheader = 2131625534;
			
			public const int recommended_specialistreferral_header = 2131625545;
			
			public const int record_audio = 2131625896;
			
			public const int record_video = 2131625895;
			
			public const int referral_source_header = 2131625806;
			
			public const int referral_source_text = 2131625807;
			
			public const int refferal_header_text = 2131625471;
			
			public const int refferals_count_text = 2131625470;
			
			public const int reject = 2131625594;
			
			public const int relative = 2131624373;
			
			public const int relative1 = 2131624289;
			
			public const int relative2 = 2131624706;
			
			public const int relative3 = 2131624709;
			
			public const int relative4 = 2131624714;
			
			public const int relative5 = 2131624717;
			
			public const int relativeLayout = 2131625358;
			
			public const int relativeLayout1 = 2131624772;
			
			/// <summary>
			/// The number suffixes on relativeLayout names do not track their values:
			/// relativeLayout2 is 2131624251, relativeLayout4 252, relativeLayout3 256 and
			/// relativeLayout5 261, while relativeLayout1 is 2131624772 and the unnumbered
			/// relativeLayout is 2131625358.
			/// </summary>
			public const int relativeLayout2 = 2131624251;
			
			public const int relativeLayout3 = 2131624256;
			
			public const int relativeLayout4 = 2131624252;
			
			public const int relativeLayout5 = 2131624261;
			
			public const int relativeLayoutSelectedItem = 2131624695;
			
			public const int relative_id = 2131625848;
			
			public const int relative_search = 2131624677;
			
			public const int relative_view = 2131624297;
			
			public const int relative_view_btn = 2131624273;
			
			public const int relativeforview = 2131625626;
			
			public const int relativelayout = 2131624317;
			
			public const int relativelayoutSignUp = 2131625140;
			
			public const int relativelayout_click = 2131624904;
			
			public const int relativelayout_header = 2131624508;
			
			public const int relativelayoutlogin = 2131625136;
			
			public const int relativelayoutmain = 2131625133;
			
			public const int remote_video_view_container = 2131623991;
			
			public const int remove_insurance_back_image = 2131625293;
			
			public const int remove_insurance_front_image = 2131625298;
			
			public const int remove_painscale = 2131625234;
			
			public const int remove_pic = 2131625158;
			
			public const int removeaccount = 2131625169;
			
			public const int report = 2131624941;
			
			public const int report_added_by = 2131624957;
			
			public const int report_added_on = 2131624956;
			
			public const int report_avilable = 2131624770;
			
			public const int report_btn = 2131624811;
			
			public const int report_count_text = 2131625188;
			
			public const int report_text = 2131624969;
			
			public const int reports = 2131624953;
			
			public const int reports_layout = 2131625377;
			
			public const int reports_text = 2131625378;
			
			public const int request_appointment_text = 2131625270;
			
			public const int request_patientappointmentStatus = 2131625070;
			
			public const int request_patientrequestedlocation = 2131625068;
			
			public const int request_patienttimezone = 2131625069;
			
			/// <summary>
			/// request_providerName (2131625067), request_patientrequestedlocation (068),
			/// request_patienttimezone (069), request_patientappointmentStatus (070),
			/// spinner_action_request (071) and requested_video_chat_view (072) follow
			/// RequestMainrelativelayout (066).
			/// </summary>
			public const int request_providerName = 2131625067;
			
			public const int request_status = 2131625288;
			
			public const int requested_video_chat_view = 2131625072;
			
			public const int rescheduleLaterBtn = 2131625255;
			
			public const int rescheduleNowBtn = 2131625254;
			
			public const int rescheduleReason = 2131625253;
			
			public const int rescheduleReasonLabel = 2131625252;
			
			public const int rescheduleappointmentbutton = 2131624137;
			
			public const int resend_text = 2131625767;
			
			public const int returntowork_linearlayout = 2131625871;
			
			public const int right = 2131624049;
			
			public const int right_dt = 2131624837;
			
			public const int right_icon = 2131625228;
			
			public const int right_side = 2131625224;
			
			public const int rlayout = 2131625637;
			
			public const int save_appointmentLinearLayout = 2131625527;
			
			public const int save_image_matrix = 2131623948;
			
			public const int save_non_transition_alpha = 2131623949;
			
			public const int save_scale_type = 2131623950;
			
			public const int save_submit_dictation_text = 2131624404;
			
			public const int scheduleDate = 2131625275;
			
			public const int scheduleLayout = 2131625073;
			
			public const int scheduleTime = 2131625274;
			
			public const int schedule_time = 2131625074;
			
			public const int schedulelist_recyclerView = 2131625597;
			
			public const int schedules_video_chat_view = 2131625075;
			
			public const int screen = 2131624013;
			
			public const int scroll = 2131624038;
			
			/// <summary>
			/// scroll1, scroll3, scroll5 and scroll7 are the only numbered scroll names, and their
			/// values are 2131624322, 2131625531, 2131625624 and 2131625211.
			/// </summary>
			public const int scroll1 = 2131624322;
			
			public const int scroll3 = 2131625531;
			
			public const int scroll5 = 2131625624;
			
			public const int scroll7 = 2131625211;
			
			public const int scrollIndicatorDown = 2131624098;
			
			public const int scrollIndicatorUp = 2131624094;
			
			public const int scrollLogin = 2131625129;
			
			/// <summary>
			/// scrollView (2131624095) and scroll_view (2131624416) are separate constants.
			/// </summary>
			public const int scrollView = 2131624095;
			
			public const int scroll_view = 2131624416;
			
			public const int scrollable = 2131624057;
			
			public const int search_badge = 2131624121;
			
			/// <summary>
			/// edit_query (2131624119) is followed by search_bar 120, search_badge 121,
			/// search_button 122, search_edit_frame 123, search_mag_icon 124, search_plate 125,
			/// search_src_text 126, search_close_btn 127, submit_area 128, search_go_btn 129 and
			/// search_voice_btn 130.
			/// </summary>
			public const int search_bar = 2131624120;
			
			public const int search_bt_speciality = 2131624532;
			
			public const int search_button = 2131624122;
			
			public const int search_by_avilability = 2131624533;
			
			public const int search_close_btn = 2131624127;
			
			public const int search_edit_frame = 2131624123;
			
			public const int search_go_btn = 2131624129;
			
			public const int search_listlayout = 2131624989;
			
			public const int search_mag_icon = 2131624124;
			
			public const int search_patient = 2131625505;
			
			public const int search_plate = 2131624125;
			
			public const int search_src_text = 2131624126;
			
			public const int search_voice_btn = 2131624130;
			
			public const int second_appointment_date = 2131625018;
			
			public const int second_cpt_code_text = 2131625031;
			
			public const int second_dx_code_text = 2131625033;
			
			public const int second_painscale_selected_text = 2131625029;
			
			public const int second_progress_field_spinner = 2131625027;
			
			public const int seekBar1 = 2131624260;
			
			public const int select_a_doctor = 2131625585;
			
			public const int select_dialog_listview = 2131624131;
			
			public const int selected = 2131624043;
			
			public const int selectedBodypartItemImageView = 2131624306;
			
			public const int selectedBodypartItemTextView = 2131624305;
			
			public const int selectedLocationLayout = 2131624748;
			
			public const int selected_a_doctor = 2131624244;
			
			public const int selected_body_part_side = 2131624826;
			
			public const int selected_bodypart = 2131624234;
			
			public const int selected_bodyparts_listview = 2131624821;
			
			public const int selected_cpt_codes = 2131625740;
			
			/// <summary>
			/// The booking ids include names with the same words in a different order, and each
			/// order is its own constant: selected_date_time 2131624233 against date_time_selected
			/// 241, selected_bodypart 234 against bodypart_selected 242, and selected_online 236
			/// against online_selected 243. selected_doctor (239) and selected_a_doctor (244)
			/// differ too.
			/// </summary>
			public const int selected_date_time = 2131624233;
			
			public const int selected_doctor = 2131624239;
			
			public const int selected_online = 2131624236;
			
			public const int selectedbodypartsidetext = 2131624831;
			
			public const int selectedcptcodetext = 2131624614;
			
			public const int selectedtext_bodypart = 2131624814;
			
			/// <summary>
			/// send (2131625682), send_btn (2131625675), send_button (2131624692), send_message
			/// (2131625078) and sendInvite (2131624752) are five distinct ids.
			/// </summary>
			public const int send = 2131625682;
			
			public const int sendInvite = 2131624752;
			
			public const int send_btn = 2131625675;
			
			public const int send_button = 2131624692;
			
			public const int send_email_btn = 2131625656;
			
			public const int send_message = 2131625078;
			
			public const int send_text_btn = 2131625655;
			
			public const int senderheading = 2131624716;
			
			public const int sent = 2131625900;
			
			public const int sentDetail_to = 2131625611;
			
			public const int sent_from = 2131625610;
			
			public const int sent_list = 2131625614;
			
			public const int sent_serach_cancel_btn = 2131625613;
			
			public const int sent_serach_filter = 2131625612;
			
			public const int sessionLabel = 2131625607;
			
			public const int sessionText = 2131625608;
			
			public const int settings_logout_btn = 2131625615;
			
			public const int settings_menu_list = 2131625414;
			
			public const int severity_text = 2131624929;
			
			public const int shortcut = 2131624107;
			
			public const int showCustom = 2131624007;
			
			public const int showHome = 2131624008;
			
			public const int showResult = 2131624408;
			
			public const int showResultofappointmentstatus = 2131625662;
			
			public const int showTitle = 2131624009;
			
			public const int signUp_click = 2131625625;
			
			public const int sliding_tabs = 2131625320;
			
			public const int smallLabel = 2131624358;
			
			public const int smoke_header = 2131625385;
			
			public const int smoke_switch_btn = 2131625386;
			
			public const int snackbar_action = 2131623958;
			
			public const int snackbar_text = 2131623959;
			
			public const int snap = 2131624039;
			
			public const int snapMargins = 2131624040;
			
			public const int social_history_header = 2131625384;
			
			public const int spacer = 2131624091;
			
			public const int specality_text = 2131625603;
			
			public const int speciality_linear_layout = 2131625602;
			
			public const int spine_edittext = 2131625548;
			
			public const int spine_header = 2131625547;
			
			public const int spine_text_remove = 2131625549;
			
			/// <summary>
			/// spinner_action_future (2131625116) and spinner_action_request (2131625071) are not
			/// adjacent.
			/// </summary>
			public const int spinner_action_future = 2131625116;
			
			public const int spinner_action_request = 2131625071;
			
			public const int spinner_header_layout = 2131625812;
			
			public const int spinner_layout = 2131625249;
			
			public const int split_action_bar = 2131623944;
			
			public const int spread = 2131624069;
			
			public const int spread_inside = 2131624072;
			
			public const int src_atop = 2131624014;
			
			public const int src_in = 2131624015;
			
			public const int src_over = 2131624016;
			
			public const int ssn_text = 2131625339;
			
			public const int standard = 2131623997;
			
			public const int start = 2131624050;
			
			public const int startTimeHeader = 2131625247;
			
			public const int startTimeSpinner = 2131625250;
			
			public const int start_date_text = 2131624963;
			
			public const int start_time_spinner = 2131625442;
			
			public const int state_header = 2131625455;
			
			public const int state_text = 2131625456;
			
			public const int state_text_header = 2131625353;
			
			public const int status = 2131625277;
			
			public const int status_bar_latest_event_content = 2131625219;
			
			public const int status_text = 2131624952;
			
			public const int stickyHeader = 2131624658;
			
			public const int stickyHeaderschedule = 2131625596;
			
			public const int street_text_header = 2131625348;
			
			public const int stretch = 2131624055;
			
			public const int submenuarrow = 2131624108;
			
			public const int submit1 = 2131624620;
			
			public const int submitBtn = 2131625267;
			
			public const int submit_appointment = 2131624246;
			
			public const int submit_area = 2131624128;
			
			public const int submit_attachment = 2131624582;
			
			public const int submit_audio_btn = 2131624275;
			
			public const int submit_btn = 2131625764;
			
			public const int submit_dictation_text = 2131625635;
			
			public const int submit_document = 2131625845;
			
			public const int submit_login = 2131625147;
			
			public const int submit_pin = 2131625760;
			
			public const int submit_text = 2131625634;
			
			public const int submitwithdictation = 2131624619;
			
			/// <summary>
			/// Ordinal sorting puts subscriber_10 (2131623985) right after subscriber_1 (976) and
			/// before subscriber_2 (977), even though it has the highest value of the ten.
			/// </summary>
			public const int subscriber_1 = 2131623976;
			
			public const int subscriber_10 = 2131623985;
			
			public const int subscriber_2 = 2131623977;
			
			public const int subscriber_3 = 2131623978;
			
			public const int subscriber_4 = 2131623979;
			
			public const int subscriber_5 = 2131623980;
			
			public const int subscriber_6 = 2131623981;
			
			public const int subscriber_7 = 2131623982;
			
			public const int subscriber_8 = 2131623983;
			
			public const int subscriber_9 = 2131623984;
			
			/// <summary>
			/// subscriberview0 to subscriberview3 and toggleAudioSubscriber0 to
			/// toggleAudioSubscriber3 interleave: subscriberview0 2131625772,
			/// toggleAudioSubscriber0 773, subscriberview1 774, toggleAudioSubscriber1 775, and so
			/// on up to toggleAudioSubscriber3 779. publisherview (780) follows.
			/// </summary>
			public const int subscriberview0 = 2131625772;
			
			public const int subscriberview1 = 2131625774;
			
			public const int subscriberview2 = 2131625776;
			
			public const int subscriberview3 = 2131625778;
			
			public const int successfull_attempt_text = 2131625766;
			
			public const int sumbit_photos = 2131624471;
			
			public const int superBillTabs = 2131625639;
			
			public const int super_bill_frame_heder = 2131624474;
			
			public const int super_bill_save_btn = 2131625701;
			
			public const int super_billing = 2131625888;
			
			public const int super_tab_rl = 2131624392;
			
			public const int superbill__footer_text = 2131624393;
			
			public const int superbill_comments_cancel_btn = 2131625632;
			
			public const int superbill_comments_ok_btn = 2131625633;
			
			public const int superbill_comments_text = 2131625631;
			
			public const int superbill_header = 2131624473;
			
			public const int superbill_notes = 2131625212;
			
			public const int superbill_title_spinner = 2131625715;
			
			public const int surgeontext = 2131624968;
			
			public const int surgical_history_relative = 2131625400;
			
			public const int surgycal_history_text = 2131625397;
			
			public const int sv_provider_name_text = 2131624176;
			
			public const int swapCamera = 2131625783;
			
			public const int swipe_container = 2131625477;
			
			public const int swiperefresh = 2131624295;
			
			public const int swipeupcomingrefresh = 2131625423;
			
			public const int switchApplytoAll = 2131624713;
			
			public const int switch_cam_button = 2131623987;
			
			public const int tabMode = 2131624004;
			
			public const int tab_layout = 2131624324;
			
			public const int tab_linearLayout = 2131624622;
			
			public const int tab_menu_header_name = 2131625646;
			
			public const int tableLayout = 2131625546;
			
			public const int tableLayout1 = 2131624157;
			
			public const int tableLayout11 = 2131625540;
			
			public const int tableLayout2 = 2131624179;
			
			public const int tableLayout3 = 2131624191;
			
			public const int tableLayout4 = 2131624215;
			
			/// <summary>
			/// tableRow1 to tableRow5 step by 4 (2131624158, 162, 166, 170, 174). tableRow7 to
			/// tableRow9 are 202, 205 and 209.
			/// </summary>
			public const int tableRow1 = 2131624158;
			
			public const int tableRow2 = 2131624162;
			
			public const int tableRow3 = 2131624166;
			
			public const int tableRow4 = 2131624170;
			
			public const int tableRow5 = 2131624174;
			
			/// <summary>
			/// tableRow6 (2131624542) lies outside the other tableRow values, between
			/// Appointment_doc_type_text (541) and patient_dob (543).
			/// </summary>
			public const int tableRow6 = 2131624542;
			
			public const int tableRow7 = 2131624202;
			
			public const int tableRow8 = 2131624205;
			
			public const int tableRow9 = 2131624209;
			
			/// <summary>
			/// tag_transition_group (2131623966), tag_unhandled_key_event_manager (967) and
			/// tag_unhandled_key_listeners (968) are consecutive and come right before text (969).
			/// </summary>
			public const int tag_transition_group = 2131623966;
			
			public const int tag_unhandled_key_event_manager = 2131623967;
			
			public const int tag_unhandled_key_listeners = 2131623968;
			
			public const int takephoto_btn = 2131624723;
			
			public const int telemedicine_action_cancel_btn = 2131625654;
			
			public const int telemedicine_past_list = 2131625671;
			
			public const int telemedicine_past_search_text = 2131625669;
			
			public const int telemedicine_recorded_list = 2131625665;
			
			public const int telemedicine_search_text = 2131625680;
			
			public const int telemedicine_upcoming_list = 2131625678;
			
			public const int telemedicine_upcoming_search_text = 2131625676;
			
			public const int telephone_no_text = 2131624183;
			
			public const int telephone_number = 2131624152;
			
			public const int telephone_number_text = 2131624151;
			
			public const int test_name = 2131624949;
			
			public const int text = 2131623969;
			
			public const int text2 = 2131623970;
			
			public const int textHeader = 2131624134;
			
			public const int textInputLayout1 = 2131625620;
			
			public const int textSpacerNoButtons = 2131624097;
			
			public const int textSpacerNoTitle = 2131624096;
			
			public const int textStart = 2131624054;
			
			/// <summary>
			/// textView (2131624312), textView1 (2131624388), textview1 (2131624919) and textView2
			/// (2131624438) are all separate. textView1 and textview1 differ only in the case of
			/// one letter.
			/// </summary>
			public const int textView = 2131624312;
			
			public const int textView1 = 2131624388;
			
			public const int textView1_count = 2131625191;
			
			public const int textView2 = 2131624438;
			
			public const int textViewcountries = 2131624912;
			
			public const int text_input_password_toggle = 2131624368;
			
			public const int textheader = 2131624319;
			
			public const int textinput_counter = 2131623960;
			
			public const int textinput_error = 2131623961;
			
			public const int textinput_helper_text = 2131623962;
			
			public const int textview1 = 2131624919;
			
			public const int textview_duration = 2131624259;
			
			public const int textview_position = 2131624257;
			
			public const int textview_subtitle = 2131624255;
			
			/// <summary>
			/// The chat bubble ids pair "my" and "their" entries exactly 4 apart: mymessagelayout1
			/// 2131625198 with theirmessagelayout2 202, mymessage 199 with theirmessage 203,
			/// myMessageText 200 with theirMessageText 204, and myMessageDate 201 with
			/// theirMessageDate 205. The group ids follow from grouptheirmessage 206 to
			/// groupMessageDate 210.
			/// </summary>
			public const int theirMessageDate = 2131625205;
			
			public const int theirMessageText = 2131625204;
			
			public const int theirmessage = 2131625203;
			
			public const int theirmessagelayout2 = 2131625202;
			
			public const int time = 2131625225;
			
			public const int time_header = 2131625334;
			
			public const int time_spinner = 2131625526;
			
			public const int timeslot_linear_layout = 2131625566;
			
			public const int timeslotsreqText = 2131625283;
			
			public const int timetext_header = 2131625525;
			
			public const int title = 2131623971;
			
			public const int titleDividerNoCustom = 2131624104;
			
			public const int title_template = 2131624102;
			
			public const int tm_applay_text = 2131625667;
			
			public const int tm_calender_cancel = 2131625668;
			
			public const int tm_number_of_visits = 2131625666;
			
			public const int tm_past_apt_audio_files_btn = 2131625099;
			
			/// <summary>
			/// The past and upcoming telemedicine row ids have no common offset. tm_past_apt_date
			/// (2131625089) and tm_upcoming_apt_date (100) are 11 apart, but tm_past_apt_time (092)
			/// and tm_upcoming_apt_time (102) are 10 apart because TableLayout (091) sits inside
			/// the past run.
			/// </summary>
			public const int tm_past_apt_case_no = 2131625094;
			
			public const int tm_past_apt_date = 2131625089;
			
			public const int tm_past_apt_dictation_btn = 2131625098;
			
			public const int tm_past_apt_provider_count_name = 2131625095;
			
			public const int tm_past_apt_provider_name = 2131625097;
			
			public const int tm_past_apt_time = 2131625092;
			
			public const int tm_past_apt_type = 2131625093;
			
			public const int tm_past_apt_visits = 2131625090;
			
			public const int tm_past_apt_visitstatus_name = 2131625096;
			
			public const int tm_past_search_cancel_btn = 2131625670;
			
			public const int tm_phone_number_header = 2131625673;
			
			public const int tm_phone_number_text = 2131625674;
			
			public const int tm_search_cancel_btn = 2131624488;
			
			public const int tm_upcoming_apt_actions = 2131625109;
			
			public const int tm_upcoming_apt_case_no = 2131625104;
			
			public const int tm_upcoming_apt_date = 2131625100;
			
			public const int tm_upcoming_apt_provider_count_name = 2131625105;
			
			public const int tm_upcoming_apt_provider_name = 2131625107;
			
			public const int tm_upcoming_apt_time = 2131625102;
			
			public const int tm_upcoming_apt_timer = 2131625108;
			
			public const int tm_upcoming_apt_type = 2131625103;
			
			public const int tm_upcoming_apt_visits = 2131625101;
			
			public const int tm_upcoming_search_cancel_btn = 2131625677;
			
			public const int tm_visitstatus_name = 2131625106;
			
			public const int tmapp_providerName = 2131625087;
			
			/// <summary>
			/// The tm* audio row ids are 235 above their plain partners for the first pair:
			/// tmaudio_uploadedstatus 2131625083 against audio_uploadedstatus 2131624848.
			/// tmfile_name (085) is only 234 above file_name (851), because tmplayicon (850) sits
			/// inside the plain run.
			/// </summary>
			public const int tmappointmentDate = 2131625082;
			
			public const int tmaudio_uploadedstatus = 2131625083;
			
			public const int tmfile_name = 2131625085;
			
			public const int tmplayicon = 2131624850;
			
			public const int tmprovidername_linearlayout = 2131625086;
			
			public const int tmuploaded_file = 2131625084;
			
			public const int tmview_report = 2131625088;
			
			public const int today_app_count = 2131624336;
			
			public const int today_appointment = 2131624337;
			
			public const int toggleAudio = 2131625785;
			
			public const int toggleAudioSubscriber0 = 2131625773;
			
			public const int toggleAudioSubscriber1 = 2131625775;
			
			public const int toggleAudioSubscriber2 = 2131625777;
			
			public const int toggleAudioSubscriber3 = 2131625779;
			
			public const int toggleButton2 = 2131624254;
			
			/// <summary>
			/// toolbar (2131624631), toolbar1 (2131625563) and toolbar_layout (2131624630) are
			/// separate; toolbar_layout is one below toolbar.
			/// </summary>
			public const int toolbar = 2131624631;
			
			public const int toolbar1 = 2131625563;
			
			public const int toolbar_circleTextView = 2131625683;
			
			public const int toolbar_claims_filter = 2131625689;
			
			public const int toolbar_create_im = 2131625702;
			
			public const int toolbar_episodefilter = 2131625694;
			
			public const int toolbar_ext_atch_synch_btn = 2131625650;
			
			public const int toolbar_filter = 2131625688;
			
			public const int toolbar_filter_quickAppointment = 2131625687;
			
			public const int toolbar_has_filter = 2131625690;
			
			public const int toolbar_imonline_title = 2131625686;
			
			public const int toolbar_layout = 2131624630;
			
			public const int toolbar_memo = 2131625693;
			
			public const int toolbar_patientpast_filter = 2131625691;
			
			public const int toolbar_save_patientvitals = 2131625706;
			
			public const int toolbar_save_setting = 2131625700;
			
			public const int toolbar_search_header_latout = 2131625723;
			
			public const int toolbar_serach_back_icon = 2131625724;
			
			public const int toolbar_serach_icon = 2131625717;
			
			public const int toolbar_setting = 2131625699;
			
			public const int toolbar_synch_contacts = 2131625697;
			
			public const int toolbar_synch_files = 2131625705;
			
			/// <summary>
			/// The toolbar ids from 2131625683 to 706 are consecutive but mixed with other ids, for
			/// example compose_send 695, attachment_file 696, video_chat 698 and
			/// member_profile_save_btn 704.
			/// </summary>
			public const int toolbar_title = 2131625684;
			
			public const int toolbar_title1 = 2131625623;
			
			public const int toolbar_transcription = 2131625692;
			
			public const int toolbar_videocallgroupmembers = 2131625703;
			
			public const int top = 2131624034;
			
			public const int topPanel = 2131624101;
			
			public const int touch_outside = 2131624361;
			
			/// <summary>
			/// traetment_summary_layout (2131624828) and tratment_summary_header_text (2131625737)
			/// each have their own declared spelling, and both differ from treatment_summary_list.
			/// </summary>
			public const int traetment_summary_layout = 2131624828;
			
			public const int transcription_diagnostictest_dictate = 2131624381;
			
			public const int transcription_dictate_diagnosis = 2131624384;
			
			public const int transcription_dictate_diagnosisandprogress = 2131624518;
			
			public const int transcription_treatmentplan_dictate = 2131625533;
			
			public const int transcription_treatmentsummary_dictate = 2131625738;
			
			public const int transcription_xray_dictate = 2131625881;
			
			public const int transition_current_scene = 2131623951;
			
			public const int transition_layout_save = 2131623952;
			
			public const int transition_position = 2131623953;
			
			public const int transition_scene_layoutid_cache = 2131623954;
			
			public const int transition_transform = 2131623955;
			
			public const int tratment_summary_header_text = 2131625737;
			
			public const int treatingProvider_header = 2131624561;
			
			public const int treatmentCheckboxLinear = 2131624861;
			
			public const int treatment_date = 2131624933;
			
			public const int treatment_details = 2131624213;
			
			public const int treatment_search_text = 2131625734;
			
			public const int treatment_summary_documents_not_found_text = 2131625732;
			
			public const int treatment_summary_linearLayout = 2131625736;
			
			/// <summary>
			/// The treatment summary run from 2131625730 to 737 mirrors the x-ray run from 877 to
			/// 884 in content, but not in order. treatment_summary_list is 731, one above its
			/// selected count text (730), while xray_list is 877, one below
			/// x_ray_selected_count_text (878).
			/// </summary>
			public const int treatment_summary_list = 2131625731;
			
			public const int treatment_summary_search_bar_layout = 2131625733;
			
			public const int treatment_summary_search_cancel_btn = 2131625735;
			
			public const int treatment_summary_selected_count_text = 2131625730;
			
			/// <summary>
			/// treatsumtextYourText1 (2131625739) is lower than treatsumtextYourText (743);
			/// selected_cpt_codes 740, previous_cpt_codes 741 and all_cpt_codes 742 lie between
			/// them.
			/// </summary>
			public const int treatsumtextYourText = 2131625743;
			
			public const int treatsumtextYourText1 = 2131625739;
			
			public const int tx_level_header = 2131624788;
			
			public const int tx_level_text = 2131624789;
			
			public const int txtPatientNameFIlter = 2131624627;
			
			public const int txtPatientNameFIlter1 = 2131624291;
			
			public const int txtTimer = 2131624455;
			
			public const int uniform = 2131624017;
			
			public const int unlabeled = 2131624044;
			
			/// <summary>
			/// unregisterd_text (2131624495) and unregistered_ok_btn (496) are adjacent but spelled
			/// differently, so the two names cannot be derived from a shared stem.
			/// </summary>
			public const int unregisterd_text = 2131624495;
			
			public const int unregistered_ok_btn = 2131624496;
			
			public const int up = 2131623945;
			
			public const int upcoming_appointmentName = 2131625114;
			
			public const int upcoming_appointment_date = 2131624995;
			
			public const int upcoming_appointment_location = 2131625006;
			
			public const int upcoming_appointmenttype = 2131625000;
			
			public const int upcoming_call_button = 2131625002;
			
			public const int upcoming_call_linearlayout = 2131624999;
			
			public const int upcoming_call_timer = 2131625003;
			
			public const int upcoming_if_today_date = 2131624994;
			
			public const int upcoming_info_layout = 2131624997;
			
			public const int upcoming_member_profile_image = 2131624998;
			
			public const int upcoming_number_of_visits = 2131624996;
			
			public const int upcoming_particular_appointmenttime = 2131625001;
			
			public const int upcoming_particular_appointmenttime1 = 2131625005;
			
			public const int upcoming_provider = 2131625113;
			
			public const int upcoming_providername = 2131625004;
			
			public const int upcoming_scheduleDate = 2131625112;
			
			public const int upcoming_status = 2131625115;
			
			public const int upcoming_video_chat_view = 2131625117;
			
			public const int upcomingappointmentStatusFilterLabel = 2131625679;
			
			public const int update_password = 2131625170;
			
			public const int update_password_header = 2131625744;
			
			public const int update_pin_text = 2131625755;
			
			/// <summary>
			/// updatepincode1 (2131625756) starts a run that ends with submit_pin (760); the PIN
			/// ids without "update", pincode1 to pincode4, are at 435 to 438.
			/// </summary>
			public const int updatepincode1 = 2131625756;
			
			public const int updatepincode2 = 2131625757;
			
			public const int updatepincode3 = 2131625758;
			
			public const int updatepincode4 = 2131625759;
			
			public const int uploadText = 2131624721;
			
			public const int uploaded_file = 2131624849;
			
			public const int uploadfile_text = 2131625771;
			
			public const int uploadfileslayout = 2131625838;
			
			public const int uploadicon = 2131624410;
			
			public const int useLogo = 2131624010;
			
			public const int use_touch_face_id = 2131625440;
			
			public const int userCountryCode = 2131625143;
			
			public const int userDateOfBirth = 2131625162;
			
			public const int userEmailId = 2131625145;
			
			public const int userLastName = 2131625142;
			
			public const int userPhoneNumber = 2131625144;
			
			public const int userfirstName = 2131625141;
			
			public const int userlastname_name = 2131625160;
			
			public const int username = 2131624645;
			
			public const int usernotexistsText = 2131624694;
			
			public const int vc_cameraclick = 2131625840;
			
			public const int verification_status_text = 2131624805;
			
			public const int video_call = 2131624761;
			
			public const int video_chat = 2131625698;
			
			public const int video_chat_timer = 2131625782;
			
			public const int video_file_name = 2131625852;
			
			public const int video_header = 2131625851;
			
			public const int video_view = 2131625853;
			
			public const int videocall_viewdocument_list = 2131625837;
			
			public const int videocalldocument_description = 2131625844;
			
			public const int videocalldocuments_linear_layout = 2131625843;
			
			public const int videocalling = 2131625149;
			
			public const int videocallphotos_linear_layout = 2131625841;
			
			public const int videotimer = 2131623992;
			
			public const int view = 2131624135;
			
			/// <summary>
			/// Ordinal sorting puts view1, view10 to view15 and then view2 in that order. By value
			/// view1 is 2131624156, view10 2131624230 and view15 2131625340, so the suffix number
			/// follows neither list order nor value.
			/// </summary>
			public const int view1 = 2131624156;
			
			public const int view10 = 2131624230;
			
			public const int view11 = 2131624232;
			
			public const int view12 = 2131625352;
			
			public const int view13 = 2131625355;
			
			public const int view14 = 2131625342;
			
			public const int view15 = 2131625340;
			
			public const int view2 = 2131624161;
			
			public const int view3 = 2131624165;
			
			public const int view4 = 2131624169;
			
			public const int view5 = 2131624173;
			
			public const int view6 = 2131624177;
			
			public const int view7 = 2131624190;
			
			public const int view8 = 2131624208;
			
			public const int view9 = 2131624214;
			
			/// <summary>
			/// view_bilateral (2131624844) closes the run in which each view_* id is one above its
			/// *_dt partner (bilateral_dt 843).
			/// </summary>
			public const int view_bilateral = 2131624844;
			
			public const int view_both = 2131624840;
			
			public const int view_left = 2131624836;
			
			public const int view_na = 2131624842;
			
			public const int view_offset_helper = 2131623963;
			
			public const int view_report = 2131624854;
			
			public const int view_right = 2131624838;
			
			public const int viewdocumentofVideocall = 2131625795;
			
			public const int viewlogin = 2131625627;
			
			public const int viewpager = 2131625321;
			
			public const int viewsignUp = 2131625628;
			
			public const int viewuploadedfileslayout = 2131625836;
			
			public const int virtualvisit_item_view = 2131624753;
			
			public const int virtualvisitstatusname = 2131624754;
			
			/// <summary>
			/// visible (2131625885) is far above invisible (2131624066) and gone (065), so the
			/// three are not a contiguous set.
			/// </summary>
			public const int visible = 2131625885;
			
			public const int visitLocationListView = 2131624729;
			
			public const int visit_no_records_found_text = 2131625319;
			
			/// <summary>
			/// waiting_for_checkout (2131624144) is one above waiting_for_checkout_view (143),
			/// which in turn is one above waiting_for_provider (142).
			/// </summary>
			public const int waiting_for_checkout = 2131624144;
			
			public const int waiting_for_checkout_view = 2131624143;
			
			public const int waiting_for_provider = 2131624142;
			
			public const int waiting_for_provider_view = 2131624141;
			
			public const int webview = 2131624133;
			
			/// <summary>
			/// welcomeHeader (2131625130) and welcomeHeader1 (132) are separate from
			/// welcome_header1 (2131625576) and welcome_header2 (577).
			/// </summary>
			public const int welcomeHeader = 2131625130;
			
			public const int welcomeHeader1 = 2131625132;
			
			public const int welcome_header1 = 2131625576;
			
			public const int welcome_header2 = 2131625577;
			
			public const int welcomeview = 2131625854;
			
			public const int whathurts_linear_layout = 2131625600;
			
			public const int when_are_you_free = 2131625586;
			
			public const int wide = 2131623998;
			
			public const int withText = 2131624032;
			
			public const int workstatus_audio = 2131625855;
			
			/// <summary>
			/// Each yes id is one below its no id: workstatus_currentlyworking_yes 2131625858 with
			/// _no 859, workstatus_currentlydisabled_yes 863 with _no 864, and
			/// workstatus_canpatientreturntowork_yes 872 with _no 873. The disabled options total
			/// 866, partial 867 and other 868 follow the otherfields layout (865).
			/// </summary>
			public const int workstatus_canpatientreturntowork_no = 2131625873;
			
			public const int workstatus_canpatientreturntowork_yes = 2131625872;
			
			public const int workstatus_canpatientreturntoworkheader = 2131625869;
			
			public const int workstatus_canpatientreturntoworkheader2 = 2131625870;
			
			public const int workstatus_currentlydisabled_no = 2131625864;
			
			public const int workstatus_currentlydisabled_other = 2131625868;
			
			public const int workstatus_currentlydisabled_partial = 2131625867;
			
			public const int workstatus_currentlydisabled_total = 2131625866;
			
			public const int workstatus_currentlydisabled_yes = 2131625863;
			
			public const int workstatus_currentlydisabledheader = 2131625860;
			
			public const int workstatus_currentlydisabledheader2 = 2131625861;
			
			public const int workstatus_currentlyworking_no = 2131625859;
			
			public const int workstatus_currentlyworking_yes = 2131625858;
			
			public const int workstatus_currentlyworkingheader = 2131625856;
			
			public const int workstatus_currentlyworkingheader2 = 2131625857;
			
			public const int workstatus_estimatedreturndateheader = 2131625875;
			
			public const int workstatus_returnworkdate = 2131625876;
			
			public const int wrap = 2131624070;
			
			public const int wrap_content = 2131624018;
			
			public const int wrongNumber = 2131625762;
			
			/// <summary>
			/// x_ray_checkboxLinear (2131625123) and checkbox_xray (124) use "x_ray" and "xray"
			/// within one pair. The x-ray list ids from 877 to 884 mix both spellings as well.
			/// </summary>
			public const int x_ray_checkboxLinear = 2131625123;
			
			public const int x_ray_header_text = 2131625884;
			
			public const int x_ray_linearLayout = 2131625880;
			
			public const int x_ray_search_bar_layout = 2131625879;
			
			public const int x_ray_selected_count_text = 2131625878;
			
			public const int xray_list = 2131625877;
			
			public const int xray_search_cancel_btn = 2131625883;
			
			public const int xray_search_text = 2131625882;
			
			public const int ydrs_logo = 2131625131;
			
			/// <summary>
			/// zip_text_header (2131625356) is one below patient_zip_text (357), closing the
			/// contact block. As the last name in ordinal order it ends the list, though its value
			/// is not the highest.
			/// </summary>
			public const int zip_text_header = 2131625356;
		}
	}
}
#pragma warning restore 1591
