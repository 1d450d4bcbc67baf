/*
 * Wraps the MvvmCross messenger so callers can broadcast app events with a single call. These
 * events cover filter changes, progress and toast state, connectivity, video and text chat,
 * superbill validation and IM contact search. Each method resolves IMvxMessenger from
 * Mvx.IoCProvider at the moment it is called. It then builds a new message with this instance as
 * sender, copies its arguments into the message's properties and publishes it. The class holds no
 * state of its own, and the messenger must be registered in the IoC container before any method
 * runs.
 */
using System;

using MvvmCross;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model.App;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Utility
{
    public class PublishMessage
    {
        /// <summary>
        /// Both dates are passed through unchanged; nothing here checks that FromDate precedes
        /// ToDate.
        /// </summary>
        public void PublishScheduleDateChangedMessage(DateTime FromDate,DateTime ToDate)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<ScheduleDateChangedMessage>(new ScheduleDateChangedMessage(this)
            {
                FromDate = FromDate,
                ToDate= ToDate
            });
        }

        /// <summary>
        /// The location id stays a string and is neither parsed nor validated before publishing.
        /// </summary>
        public void PublishLocationFilterChangedMessage(string LocationId)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<LocationFilterChangedMessage>(new LocationFilterChangedMessage(this)
            {
                LocationId = LocationId
            });
        }

        public void PublishProviderFilterChangedMessage(string ProviderId)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<ProviderFilterChangedMessage>(new ProviderFilterChangedMessage(this)
            {
                ProviderId = ProviderId
            });
        }

        /// <summary>
        /// Subscribers receive the flag as IsCleared, and a false value is published too, not
        /// skipped.
        /// </summary>
        public void PublishClearFilterChangedMessage(bool ClearFilter)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<ClearFilterMessage>(new ClearFilterMessage(this)
            {
                IsCleared = ClearFilter
            });
        }

        public void PublishPatientNameFilterChangedMessage(string PatientName)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<PatientNameFilterChangeMessage>(new PatientNameFilterChangeMessage(this)
            {
                PatientName = PatientName
            });
        }

        public void PublishDictationStatusFilterChangedMessage(string DictationStatusId)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<DictationStausFilterChangedMessage>(new DictationStausFilterChangedMessage(this)
            {
                DictationStatusId = DictationStatusId
            });
        }

        /// <summary>
        /// AppointmentTypeIds is a single string holding whatever id list the caller built, and it
        /// is forwarded as is.
        /// </summary>
        public void PublishAppointmentTypeFilterChangedMessage(string AppointmentTypeIds)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<AppointmentTypeFilterChangedMessage>(new AppointmentTypeFilterChangedMessage(this)
            {
                AppointmentTypeIds = AppointmentTypeIds
            });
        }


        public void PublishProviderListFilterChangedMessage(string ProviderListIds)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<ProvidersListFilterChangedMessage>(new ProvidersListFilterChangedMessage(this)
            {
                ProviderListIds = ProviderListIds
            });
        }

        /// <summary>
        /// Only IsProcessing is required. The rest default to a progress-type toast with a duration
        /// value of 3000, not continuous, with cancel shown and a linear progress bar, so a bare
        /// call with true publishes all of those defaults. The lower-case progressBar parameter
        /// maps to the message's ProgressBar property.
        /// </summary>
        public void PublishRequestProcessingChangedMessage(bool IsProcessing, string Message = "", ToastMessageType MessageType = ToastMessageType.Progress, int ToastMessageDuration = 3000, bool IsContinious = false, bool ShowCancel = true, ProgressBarType progressBar = ProgressBarType.LinearProgressBar )
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<RequestProcessingChangedMessage>(new RequestProcessingChangedMessage(this)
            {
                IsProcessing = IsProcessing,
                Message = Message,
                MessageType = MessageType,
                ToastMessageDuration = ToastMessageDuration,
                IsContinious = IsContinious,
                ShowCancel = ShowCancel,
                ProgressBar = progressBar
            });
        }

        /// <summary>
        /// ViewType defaults to null, so subscribers must allow a message with no view model
        /// attached.
        /// </summary>
        public void PublishAppActivationChangedMessage(bool IsActivated, IMvxViewModel ViewType = null)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<AppActivationMessage>(new AppActivationMessage(this)
            {
                IsActivated = IsActivated,
                ViewType = ViewType
            });
        }

        public void PublishInternetConnectivityStateChangedMessage(bool IsConnected)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<InternetConnectivityStateChangedMessage>(new InternetConnectivityStateChangedMessage(this)
            {
                IsConnected = IsConnected
            });
        }

        /// <summary>
        /// The chat object is published by reference, so subscribers see the same instance the
        /// caller holds.
        /// </summary>
        public void PublishVideoChatRequestMessage(Model.VideoChat ChatInfo)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<VideoChatRequestMessage>(new VideoChatRequestMessage(this)
            {
                ChatInfo = ChatInfo
            });
        }

        public void PublishVideoChatJoinMessage(string SessionId)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<VideoChatJoinMessage>(new VideoChatJoinMessage(this)
            {
                SessionId = SessionId
            });
        }

        /// <summary>
        /// The chat message goes into a property named ChatInfo, not Message.
        /// </summary>
        public void PublishNewChatMessage(Model.ChatMessage Message)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<NewChatMessage>(new NewChatMessage(this)
            {
                ChatInfo = Message
            });
        }

        /// <summary>
        /// The parameters object is stored in the message's VideoChatParamentes property.
        /// </summary>
        public void PublishVideoChatAcceptedMessage(Model.App.VideoChatViewModelParams ChatInfo)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<VideoChatJoinAcceptedMessage>(new VideoChatJoinAcceptedMessage(this)
            {
                VideoChatParamentes = ChatInfo
            });
        }

        /// <summary>
        /// Carries no data beyond the sender; the message type alone signals the rejection.
        /// </summary>
        public void PublishVideoChatRejectMessage()
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<VideoChatRejectMessage>(new VideoChatRejectMessage(this)
            {
            });
        }

        /// <summary>
        /// IsSuperbillConfigured defaults to true, so a caller must pass false explicitly to report
        /// that no superbill is configured.
        /// </summary>
        public void PublishSuperbillValidationMessage(SuperbillPDF SuperbillInfo, bool IsSuperbillConfigured = true)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<SuperbillValidationMessage>(new SuperbillValidationMessage(this)
            {
                SuperbillInfo = SuperbillInfo,
                IsSuperbillConfigured = IsSuperbillConfigured
            });
        }

        /// <summary>
        /// The search text is published as UsernameSearch, and empty or null strings are forwarded
        /// as well.
        /// </summary>
        public void PublishIMContactSearch(string searchString)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish<IMContactSearch>(new IMContactSearch(this)
            {
                UsernameSearch = searchString
            });
        }
    }


}
