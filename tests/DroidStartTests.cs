using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
        public async Task AndroidSetupStartsTheAppAndEveryScreensViewModelIsBuilt()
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

            // Each view model the app's code navigates to has a screen, apart from the settings screens (the code has
            // none) and VirtualVisitViewModel (its screen is the file left out of the build).
            var unscreened = new[] { "AccountSettingsViewModel", "SecuritySettingsViewModel", "NotificationSettingsViewModel",
                "LocationServicesViewModel", "LegalViewModel", "ContactUsViewModel", "MessageUsViewModel", "CurrentPasswordViewModel", "VirtualVisitViewModel" };
            var navigated = NavigatedViewModels(typeof(Dratador.Mobile.Core.App).Assembly, typeof(Setup).Assembly).Select(t => t.Name).Distinct();
            Assert.Empty(navigated.Except(screens.Select(s => s.ViewModel.Name)).Except(unscreened));

            // A fragment is presented into a container view, so its presentation names a view id, not a layout.
            var viewIds = typeof(Resource.Id).GetFields().Select(f => (int)f.GetRawConstantValue()).ToHashSet();
            var presentations = typeof(Setup).Assembly.GetTypes()
                .Select(t => (Screen: t.Name, Presentation: t.GetCustomAttribute<MvvmCross.Platforms.Android.Presenters.Attributes.MvxFragmentPresentationAttribute>()))
                .Where(p => p.Presentation != null && p.Presentation.FragmentContentId != int.MinValue);
            Assert.Empty(presentations.Where(p => !viewIds.Contains(p.Presentation.FragmentContentId)).Select(p => p.Screen));
        }

        /// <summary>The view models the code navigates to by Navigate&lt;TViewModel&gt; or Navigate&lt;TViewModel, TParameter&gt;.</summary>
        static IEnumerable<Type> NavigatedViewModels(params Assembly[] assemblies)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            foreach (var method in assemblies.SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(all).Cast<MethodBase>().Concat(t.GetConstructors(all))))
            {
                var il = method.GetMethodBody()?.GetILAsByteArray() ?? Array.Empty<byte>();
                for (var i = 0; i + 4 < il.Length; i++)
                {
                    if (il[i] != 0x28 && il[i] != 0x6F) // call, callvirt
                        continue;
                    MethodBase target;
                    try { target = method.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)); } catch (Exception) { continue; }
                    if (target.Name == "Navigate" && target.IsGenericMethod && typeof(IMvxViewModel).IsAssignableFrom(target.GetGenericArguments()[0]))
                        yield return target.GetGenericArguments()[0];
                }
            }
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
