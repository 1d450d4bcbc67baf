// Stand-in for MvvmCross's navigation (MvvmCross.Navigation, MvvmCross.Presenters): builds the
// view model through the IoC, prepares and initializes it, and hands it to the host's presenter.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    /// <summary>What the host gives the navigation service to show and close view models.</summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(IMvxViewModel viewModel);
        Task<bool> Close(IMvxViewModel viewModel);
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task Navigate(Type viewModelType);
        Task Navigate(IMvxViewModel viewModel);
        Task Navigate<TParameter>(Type viewModelType, TParameter param);
        Task Navigate<TViewModel>(object presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken)) where TViewModel : IMvxViewModel;
        Task Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;
        Task<bool> Close(IMvxViewModel viewModel);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        readonly IMvxIoCProvider _ioc;
        readonly IMvxViewPresenter _presenter;

        public MvxNavigationService(IMvxIoCProvider ioc, IMvxViewPresenter presenter)
        {
            _ioc = ioc;
            _presenter = presenter;
        }

        public Task Navigate(Type viewModelType) => Navigate(Load(viewModelType));

        public Task Navigate<TViewModel>(object presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken)) where TViewModel : IMvxViewModel => Navigate(typeof(TViewModel));

        public Task Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
            => Navigate(typeof(TViewModel), param);

        public Task Navigate<TParameter>(Type viewModelType, TParameter param)
        {
            var viewModel = (IMvxViewModel<TParameter>)Load(viewModelType);
            viewModel.Prepare(param);
            return Navigate(viewModel);
        }

        /// <summary>
        /// Shows the prepared view model, then calls its Start and starts its Initialize; the
        /// running task is kept in InitializeTask for whoever waits for the data.
        /// </summary>
        public async Task Navigate(IMvxViewModel viewModel)
        {
            await _presenter.Show(viewModel).ConfigureAwait(false);
            viewModel.Start();
            viewModel.InitializeTask = viewModel.Initialize();
        }

        public Task<bool> Close(IMvxViewModel viewModel) => _presenter.Close(viewModel);

        IMvxViewModel Load(Type viewModelType)
        {
            var viewModel = (IMvxViewModel)_ioc.IoCConstruct(viewModelType);
            viewModel.Prepare();
            return viewModel;
        }
    }
}
