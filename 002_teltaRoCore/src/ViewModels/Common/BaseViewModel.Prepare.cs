/*
 * Adds parameter-taking base classes on top of BaseViewModel so MvvmCross can pass a navigation
 * parameter and, in the second form, await a result. Prepare(parameter) runs the base
 * parameterless Prepare first and then hands the parameter to the subclass through PrepareImpl.
 * Initialize only defers to the base.
 */
#nullable enable
namespace teltaRo.Core.ViewModels.Common
{
    using System.Threading.Tasks;

    public abstract class BaseViewModel<TParameter> : BaseViewModel, MvvmCross.ViewModels.IMvxViewModel<TParameter>
    {
        /// <summary>
        /// Initializes the ViewModel
        /// </summary>
        /// <param name="parameters">The new parameter.</param>
        protected abstract void PrepareImpl(TParameter parameters);

        public void Prepare(TParameter parameters)
        {
            base.Prepare();
            PrepareImpl(parameters);
        }

        /// <summary>
        /// Called when the view is ready.
        /// </summary>
        public override Task Initialize()
        {
            return base.Initialize();
        }
    }


    public abstract class BaseViewModel<TParameter, TResult> : BaseViewModel, MvvmCross.ViewModels.IMvxViewModel<TParameter, TResult>
    {
        protected abstract void PrepareImpl(TParameter parameters);

        /// <summary>
        /// Required by the result-returning interface; this class only holds it and never completes
        /// it itself.
        /// </summary>
        public TaskCompletionSource<object?>? CloseCompletionSource { get; set; }


        /// <summary>
        /// Called when the view is ready.
        /// </summary>
        public override Task Initialize()
        {
            return base.Initialize();
        }
        public void Prepare(TParameter parameter)
        {
            base.Prepare();
            // PrepareImpl runs only after base.Prepare has returned, so the subclass handles the
            // parameter after the base preparation step.
            PrepareImpl(parameter);
        }
    }
}
#nullable disable
