using System;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Droid;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.ViewModels;
using Xunit;

namespace Dratador.Tests
{
    public class DroidStartTests : AppTestBase
    {
        public DroidStartTests(StandInFixture fixture) : base(fixture) { }

        [Fact]
        public async Task K1_AndroidSetupStartsTheAppAndEveryScreensViewModelIsBuilt()
        {
            // The screens open for a signed-in member: sign in first, then start as Android does.
            await StartApp();
            await SignIn();
            await Session.Run("SkipPinCreation");
            var setup = new Setup();
            setup.Initialize();
            Assert.IsType<Dratador.Mobile.Droid.Services.Dialog.DialogService>(Mvx.IoCProvider.Resolve<IDialogService>());
            Assert.NotNull(Mvx.IoCProvider.Resolve<IMvxValueConverterRegistry>());
            await setup.StartAsync();

            // Each screen is tied to its view model by its base type (MvxFragment<TViewModel> and the like).
            var screens = typeof(Setup).Assembly.GetTypes()
                .Select(t => (Screen: t, ViewModel: ViewModelOf(t)))
                .Where(s => s.ViewModel != null && !s.Screen.IsAbstract)
                .ToList();
            Assert.Contains(screens, s => s.Screen.Name == "MainActivity" && s.ViewModel.Name == "MainViewModel");
            Assert.Contains(screens, s => s.ViewModel.Name == "LoginViewModel");
            foreach (var (screen, viewModel) in screens)
                Assert.IsAssignableFrom<IMvxViewModel>(Mvx.IoCProvider.IoCConstruct(viewModel));
        }

        static Type ViewModelOf(Type type)
        {
            for (var t = type.BaseType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericArguments().Length == 1 && typeof(IMvxViewModel).IsAssignableFrom(t.GetGenericArguments()[0]) && !t.GetGenericArguments()[0].IsGenericParameter)
                    return t.GetGenericArguments()[0];
            return null;
        }
    }
}
