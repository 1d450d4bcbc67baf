/*
 * Edits message-expiry settings, either the global default or those for one chat contact, and
 * keeps the local DataStore copy in step. Prepare stores the parameter whose Setting fills the
 * pickers in Initialize. Whether Setting.ChatMemberid has a value picks the help text and decides
 * whether the sender section is shown. SaveIMSettings turns the picked count and unit strings into
 * an IMSetting that carries both a raw Duration and a ValidMinutes total for receiver and sender,
 * sends it, and then reloads all settings into DataStore.IMSettings through GetIMSettings.
 * Exceptions while loading or saving are reported to the main service and not rethrown.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using static System.Convert;

#endregion

namespace Dratador.Mobile.Core.ViewModels
{
    public class InstantMessageSettingsViewModel :
        BaseViewModelT<InstantMessageSettingsViewModelParam>, IInstantMessageSettingsViewModel
    {
        /// <summary>
        /// This is the same field that ViewModelParams exposes. Initialize and IsGlobalSetting read
        /// Setting through it, so Prepare must supply a parameter with a Setting.
        /// </summary>
        public InstantMessageSettingsViewModelParam _viewModelParameters;
        private IInstantMessageSettingsService _instantMessageSettingsService;
        private IMainService _mainService;

        public InstantMessageSettingsViewModel(
            IMvxMessenger messenger,
            IInstantMessageSettingsService instantMessageSettingsService,
            IMainService mainService
        ) : base(messenger)
        {
            _instantMessageSettingsService = instantMessageSettingsService;
            _mainService = mainService;
        }

        /// <summary>
        /// Runs before Initialize, which reads the stored parameter.
        /// </summary>
        public override void Prepare(InstantMessageSettingsViewModelParam param)
        {
            base.Prepare();
            _viewModelParameters = param;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            BuildPicker();

            Title = "IM Settings";
            // A null ChatMemberid marks the global setting; a value marks a per-contact setting.
            if (!_viewModelParameters.Setting.ChatMemberid.HasValue) //Global
                ConfigMessage =
                    "If not select then it applies to only users for whom specific configuration is not made.";
            else
                ConfigMessage =
                    "If selected, all user's configuration will be overridden with these values.";
            if (ViewModelParams != null)
            {
                // The stored Duration is turned back into a string so it matches a picker item
                // such as "5". A null Duration leaves the picker unselected.
                MessageDurationSelected = ViewModelParams.Setting.Duration != null
                    ? ViewModelParams.Setting.Duration.ToString()
                    : null;
                MessageDurationTypeSelected = ViewModelParams.Setting.DurationType;
                MessageDurationSenderSelected = ViewModelParams.Setting.DurationSender != null
                    ? ViewModelParams.Setting.DurationSender.ToString()
                    : null;
                MessageDurationTypeSenderSelected = ViewModelParams.Setting.DurationTypeSender;
                ApplyToAll = ViewModelParams.Setting.ApplyToAllChatContacts;
                // The sender section is shown only for a per-contact setting.
                ShowSenderConfigSection = ViewModelParams.Setting.ChatMemberid.HasValue;
            }
        }

        /// <summary>
        /// The count picker holds "Never" at index 0 followed by "1" to "30", 31 items in all. The
        /// unit picker starts with "Ever". Picking "Never" or "Ever" means no expiry when saving.
        /// </summary>
        private void BuildPicker()
        {
            var list = new List<string>();
            for (var i = 1; i <= 30; i++) list.Add(i.ToString());
            list.Insert(0, "Never");
            MessageDuration = list;
            MessageDurationType = new List<string>
            {
                "Ever",
                "Minutes",
                "Hours",
                "Days",
                "Months"
            };
        }

        /// <summary>
        /// DataStore.IMSettings is replaced only on a successful load. On an exception the error is
        /// reported and null is returned.
        /// </summary>
        public async Task<IMSettings> GetIMSettings()
        {
            try
            {
                var iMSettings =
                    await _instantMessageSettingsService.GetIMSettings(
                        ToInt64(UserAccount.MemberId));
                DataStore.IMSettings = iMSettings;
                return iMSettings;
            }
            catch (Exception e)
            {
                await _mainService.PostExceptionInfo(e);
            }

            return null;
        }

        public async Task SaveIMSettings()
        {
            try
            {
                // Each DurationType is null under the same conditions that make
                // GetDurationSelected and GetValidMinutes return null. This keeps the three fields
                // for each side either all set or all null.
                var request = new IMSetting
                {
                    Memberid = ToInt64(UserAccount.MemberId),
                    ChatMemberid = ViewModelParams.Setting.ChatMemberid,
                    ApplyToAllChatContacts = ApplyToAll,
                    ValidMinutes = GetValidMinutes(true),
                    Duration = GetDurationSelected(true),
                    DurationType = MessageDurationSelected == null ||
                                   MessageDurationSelected.ToLower().Equals("never") ||
                                   MessageDurationTypeSelected == null ||
                                   MessageDurationTypeSelected.ToLower().Equals("ever")
                        ? null
                        : MessageDurationTypeSelected,
                    ValidMinutesSender = GetValidMinutes(false),
                    DurationSender = GetDurationSelected(false),
                    DurationTypeSender = MessageDurationSenderSelected == null ||
                                         MessageDurationSenderSelected.ToLower().Equals("never") ||
                                         MessageDurationTypeSenderSelected == null ||
                                         MessageDurationTypeSenderSelected.ToLower().Equals("ever")
                        ? null
                        : MessageDurationTypeSenderSelected
                };
                await _instantMessageSettingsService.SaveIMSettings(request);
                // Reloading after the save makes DataStore hold what the service now returns.
                await GetIMSettings();
            }
            catch (Exception e)
            {
                await _mainService.PostExceptionInfo(e);
            }
        }

        /// <summary>
        /// Returns the picked count unchanged, for example "5" with "Days" gives 5. Returns null
        /// when the count or unit is missing, "Never" or "Ever". A count string that is not a
        /// number makes Convert.ToInt32 throw, and SaveIMSettings catches that.
        /// </summary>
        private int? GetDurationSelected(bool IsForReceiver)
        {
            var DurationRecvr_SndrSelected =
                IsForReceiver ? MessageDurationSelected : MessageDurationSenderSelected;
            var DurationTypeRecvr_SndrSelected =
                IsForReceiver ? MessageDurationTypeSelected : MessageDurationTypeSenderSelected;
            if (DurationRecvr_SndrSelected == null ||
                DurationRecvr_SndrSelected.ToLower().Equals("never")
                || DurationTypeRecvr_SndrSelected == null ||
                DurationTypeRecvr_SndrSelected.ToLower().Equals("ever"))
                return null;
            return Convert.ToInt32(DurationRecvr_SndrSelected);
        }

        /// <summary>
        /// Converts the picked count into minutes, counting a month as 30 days. For example, "3"
        /// Hours gives 180, "2" Days gives 2880 and "1" Months gives 43200. The same
        /// "Never"/"Ever"/null checks as GetDurationSelected apply.
        /// </summary>
        private int? GetValidMinutes(bool IsForReceiver)
        {
            var DurationRecvr_SndrSelected =
                IsForReceiver ? MessageDurationSelected : MessageDurationSenderSelected;
            var DurationTypeRecvr_SndrSelected =
                IsForReceiver ? MessageDurationTypeSelected : MessageDurationTypeSenderSelected;
            if (DurationRecvr_SndrSelected == null ||
                DurationRecvr_SndrSelected.ToLower().Equals("never")
                || DurationTypeRecvr_SndrSelected == null ||
                DurationTypeRecvr_SndrSelected.ToLower().Equals("ever"))
                return null;
            int? val = null;
            switch (DurationTypeRecvr_SndrSelected.ToLower())
            {
                case "minutes":
                    val = Convert.ToInt32(DurationRecvr_SndrSelected);
                    break;

                case "hours":
                    val = Convert.ToInt32(DurationRecvr_SndrSelected) * 60;
                    break;

                case "days":
                    val = Convert.ToInt32(DurationRecvr_SndrSelected) * 60 * 24;
                    break;

                case "months":
                    val = Convert.ToInt32(DurationRecvr_SndrSelected) * 60 * 24 * 30;
                    break;

                // A unit outside the four handled names gives null.
                default:
                    break;
            }

            return val;
        }


        /// <summary>
        /// Looks for an entry with the same Memberid and ChatMemberid. A match is updated in place
        /// with only ValidMinutes, Duration and DurationType from Setting. Without a match, Setting
        /// itself is appended to the list.
        /// </summary>
        public void UpdateIMSettingDataStore(IMSetting Setting)
        {
            IMSetting datastoreClone = null;
            var isFound = false;
            if (DataStore.IMSettings != null && DataStore.IMSettings.Settings != null)
            {
                datastoreClone = DataStore.IMSettings.Settings.Where(s =>
                    s.Memberid.Equals(Setting.Memberid)
                    && s.ChatMemberid == Setting.ChatMemberid).FirstOrDefault();
                if (datastoreClone != null) isFound = true;
            }


            if (isFound && datastoreClone != null)
            {
                datastoreClone.ValidMinutes = Setting.ValidMinutes;
                datastoreClone.Duration = Setting.Duration;
                datastoreClone.DurationType = Setting.DurationType;
            }
            else
            {
                // A missing settings object or Settings list is created before Add is called.
                DataStore.IMSettings = DataStore.IMSettings ?? new IMSettings();
                DataStore.IMSettings.Settings = DataStore.IMSettings.Settings ?? new List<IMSetting>();
                DataStore.IMSettings.Settings.Add(Setting);
            }
        }

        #region Properties

        /// <summary>
        /// True for the global setting, that is when Setting.ChatMemberid is null.
        /// </summary>
        public bool IsGlobalSetting => !_viewModelParameters.Setting.ChatMemberid.HasValue;
        private List<string> _messageDuration;

        public List<string> MessageDuration
        {
            get => _messageDuration;
            set => SetProperty(ref _messageDuration, value);
        }

        private List<string> _messageDurationType;

        public List<string> MessageDurationType
        {
            get => _messageDurationType;
            set => SetProperty(ref _messageDurationType, value);
        }

        /// <summary>
        /// This property and the selection and toggle properties below use plain setters with no
        /// change notification. SaveIMSettings reads their current values at save time.
        /// </summary>
        public string _messageDurationSelected;

        public string MessageDurationSelected
        {
            get => _messageDurationSelected;
            set => _messageDurationSelected = value;
        }

        public string _messageDurationTypeSelected;

        public string MessageDurationTypeSelected
        {
            get => _messageDurationTypeSelected;

            set => _messageDurationTypeSelected = value;
        }

        public string _messageDurationSenderSelected;

        public string MessageDurationSenderSelected
        {
            get => _messageDurationSenderSelected;
            set => _messageDurationSenderSelected = value;
        }

        public string _messageDurationTypeSenderSelected;

        public string MessageDurationTypeSenderSelected
        {
            get => _messageDurationTypeSenderSelected;

            set => _messageDurationTypeSenderSelected = value;
        }

        /// <summary>
        /// Sent as ApplyToAllChatContacts; the help text chosen in Initialize describes what it
        /// does for the global and per-contact cases.
        /// </summary>
        public bool _applyToAll;

        public bool ApplyToAll
        {
            get => _applyToAll;
            set => _applyToAll = value;
        }

        public bool _showSenderConfigSection;

        public bool ShowSenderConfigSection
        {
            get => _showSenderConfigSection;
            set => _showSenderConfigSection = value;
        }

        private string _configMessage;

        public string ConfigMessage
        {
            get => _configMessage;

            set => SetProperty(ref _configMessage, value);
        }

        private string _pageTitle;

        public string Title
        {
            get => _pageTitle;

            set => SetProperty(ref _pageTitle, value);
        }

        /// <summary>
        /// Shares its backing field with _viewModelParameters, so setting either one changes what
        /// Initialize and SaveIMSettings read.
        /// </summary>
        public InstantMessageSettingsViewModelParam ViewModelParams
        {
            get => _viewModelParameters;
            set => _viewModelParameters = value;
        }

        #endregion
    }
}
