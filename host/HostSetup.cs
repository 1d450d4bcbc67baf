// The start on this machine: does what the phone's platform does for the core and no more. It sets
// the platform's values, draws dialogs and toasts as text, and shows the view models it is handed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Utility;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace Dratador.Host
{
    /// <summary>The phone's alert dialogs and toasts: printed, and kept for whoever reads them.</summary>
    public class ConsoleDialogService : IDialogService, IAlertToasterService
    {
        public List<string> Shown { get; } = new List<string>();

        public Task ShowAlertAsync(string message, string title, string buttonText) => Show("ALERT", title, message);

        public Task ShowToast(string message, string title) => Show("TOAST", title, message);

        /// <summary>The open question: answered by the typed line "yes" or "no", or by a test.</summary>
        public TaskCompletionSource<bool> Question { get; private set; }

        public Task<bool> ShowConfirmAsync(string message, string title, string yesText, string noText)
        {
            Question = new TaskCompletionSource<bool>();
            Show("QUESTION", title, $"{message} (yes: {yesText} | no: {noText})");
            return Question.Task;
        }

        Task Show(string kind, string title, string message)
        {
            lock (Shown)
                Shown.Add(message);
            Console.WriteLine($"[{kind}] {(string.IsNullOrEmpty(title) ? "" : title + ": ")}{message}");
            return Task.CompletedTask;
        }
    }

    /// <summary>The screens: a back stack of the view models shown, the top one visible.</summary>
    public class ConsolePresenter : IMvxViewPresenter
    {
        readonly List<IMvxViewModel> _stack = new List<IMvxViewModel>();

        public IMvxViewModel Current
        {
            get { lock (_stack) return _stack.LastOrDefault(); }
        }

        public IReadOnlyList<IMvxViewModel> Stack
        {
            get { lock (_stack) return _stack.ToList(); }
        }

        public Task<bool> Show(IMvxViewModel viewModel)
        {
            var previous = Current;
            previous?.ViewDisappearing();
            lock (_stack)
                _stack.Add(viewModel);
            viewModel.ViewCreated();
            viewModel.ViewAppearing();
            viewModel.ViewAppeared();
            previous?.ViewDisappeared();
            Console.WriteLine($"[SHOW] {viewModel.GetType().Name}");
            return Task.FromResult(true);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            bool removed;
            lock (_stack)
                removed = _stack.Remove(viewModel);
            if (removed)
            {
                viewModel.ViewDisappearing();
                viewModel.ViewDisappeared();
                viewModel.ViewDestroy();
                Current?.ViewAppearing();
                Current?.ViewAppeared();
            }
            return Task.FromResult(removed);
        }
    }

    public class HostSetup : MvxSetup<App>
    {
        public ConsolePresenter Presenter { get; } = new ConsolePresenter();
        public ConsoleDialogService Dialogs { get; } = new ConsoleDialogService();

        /// <summary>
        /// What the platform sets before the app starts: the database and files under one folder
        /// (the secure storage file among them), the platform id, the version and the API host.
        /// </summary>
        public static void Configure(string apiHost, string dataFolder)
        {
            dataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(dataFolder);
            string Folder(string name) => Directory.CreateDirectory(Path.Combine(dataFolder, name)).FullName;
            Xamarin.Essentials.SecureStorage.StorageFile = Path.Combine(dataFolder, "securestorage.json");
            Constants.DBFilePath = Path.Combine(dataFolder, "dratador.db3");
            Constants.DictationAudioFilePath = Folder("Dictation");
            Constants.TrascriptionFilePath = Folder("Transcription");
            Constants.ProfileImageFilePath = Folder("ProfilePic");
            Constants.ExternalDictationImageFilePath = Folder("ManualDictation");
            Constants.VirtualVisitsDocumentsFilePath = Folder("VideoCallDocuments");
            Constants.PatientProfileImageFilePath = Folder("PatientProfilePhoto");
            Constants.InsuranceImageFilePath = Folder("InsuranceCard");
            Constants.ExternalAttachmentFilePath = Folder("ExternalAttachment");
            Constants.PlatformTypeId = "1";
            Constants.AppVersion = 1;
            Constants.DeviceName = Environment.MachineName;
            Constants.DeviceOSVersion = Environment.OSVersion.VersionString;
            Constants.ApiHost = apiHost;
        }

        protected override IMvxViewPresenter CreateViewPresenter() => Presenter;

        protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
            iocProvider.RegisterSingleton<IDialogService>(Dialogs);
            iocProvider.RegisterSingleton<IAlertToasterService>(Dialogs);
        }
    }
}
