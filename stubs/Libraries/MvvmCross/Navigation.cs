// Stand-in for MvvmCross 7 (MvvmCross.Navigation, MvvmCross.Presenters).
// Navigate loads the ViewModel through IMvxViewModelLoader, hands an MvxViewModelInstanceRequest (carrying the instance and the
// presentation bundle's values) to the IMvxViewPresenter registered in the IoC on the main thread, then awaits its Initialize.
// Close hands the ViewModel to the presenter. With no presenter registered, nothing is shown (and false is returned).
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> Close(IMvxViewModel viewModel);
    }
}

namespace MvvmCross.Navigation.EventArguments
{
    public interface IMvxNavigateEventArgs
    {
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel;

        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>;

        Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private static IMvxViewModelLoader Loader => Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();

        /// <summary>
        /// The cancellation token is ignored here. MvvmCross returns false without showing anything
        /// once the token is already cancelled.
        /// </summary>
        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
        {
            var request = new MvxViewModelInstanceRequest(typeof(TViewModel)) { PresentationValues = presentationBundle?.Data };
            request.ViewModelInstance = Loader.LoadViewModel(request, null);
            return Show(request);
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
        {
            var request = new MvxViewModelInstanceRequest(typeof(TViewModel)) { PresentationValues = presentationBundle?.Data };
            request.ViewModelInstance = Loader.LoadViewModel(request, param, null);
            return Show(request);
        }

        public async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
            => Mvx.IoCProvider.TryResolve(out IMvxViewPresenter presenter) && await MvxMainThread.RunAsync(() => presenter.Close(viewModel));

        private static async Task<bool> Show(MvxViewModelInstanceRequest request)
        {
            var shown = Mvx.IoCProvider.TryResolve(out IMvxViewPresenter presenter) && await MvxMainThread.RunAsync(() => presenter.Show(request));
            await request.ViewModelInstance.InitializeTask;
            return shown;
        }
    }
}
