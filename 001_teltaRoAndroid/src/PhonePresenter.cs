/*
 * Takes over MvvmCross Android navigation for the login, main and update-app view models, deciding
 * when their activities start with a cleared back stack. Any other view model goes to the default
 * presenter. Each handled branch builds the intent with CreateIntentForRequest and starts it from
 * Helper.CurrentActivity, so that activity must be set whenever navigation runs.
 */
using Android.App;
using teltaRo.Core.ViewModels.Login;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using teltaRo.Android.Utilities;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace teltaRo.Android
{
    public class PhonePresenter : MvxAndroidViewPresenter
    {
        public PhonePresenter(IEnumerable<Assembly> androidViewAssemblies)
            : base(androidViewAssemblies)
        {
        }

        public override async Task<bool> Show(MvxViewModelRequest request)
        {
            Activity currentActivity = Helper.CurrentActivity;
            if (request.ViewModelType == typeof(LoginViewModel))
            {
                global::Android.Content.Intent intent = this.CreateIntentForRequest(request);
                // Opening login from any screen except MainView wipes the task, so Back cannot
                // return to earlier screens; coming from MainView the existing stack is kept.
                if (currentActivity.GetType() != typeof(Views.Home.MainView))
                {
                    intent.AddFlags(global::Android.Content.ActivityFlags.ClearTop | global::Android.Content.ActivityFlags.ClearTask | global::Android.Content.ActivityFlags.NewTask);
                }
                currentActivity.StartActivity(intent);
                return true;
            }
            else if (request.ViewModelType == typeof(Core.ViewModels.Home.MainViewModel))
            {
                global::Android.Content.Intent intent = this.CreateIntentForRequest(request);
                // Coming from the splash screen, no flags are added; from any other activity, such
                // as after login, the stack is cleared so main becomes the root.
                if (currentActivity.GetType() != typeof(Views.SplashScreen))
                {
                    intent.AddFlags(global::Android.Content.ActivityFlags.ClearTop | global::Android.Content.ActivityFlags.ClearTask | global::Android.Content.ActivityFlags.NewTask);
                }
                currentActivity.StartActivity(intent);
                return true;
            }
            else if (request.ViewModelType == typeof(Core.ViewModels.UpdateAppViewModel))
            {
                global::Android.Content.Intent intent = this.CreateIntentForRequest(request);
                // The stack is cleared only when the caller passes "clearStack" equal to exactly
                // "true"; "True" or a missing entry leave the stack intact.
                if (request.PresentationValues != null
                    && request.PresentationValues.TryGetValue("clearStack", out string clearStackStr)
                    && clearStackStr.Equals("true"))
                {
                    intent.AddFlags(global::Android.Content.ActivityFlags.ClearTop | global::Android.Content.ActivityFlags.ClearTask | global::Android.Content.ActivityFlags.NewTask);
                }
                currentActivity.StartActivity(intent);
                return true;
            }
            else
            {
                // Reports success whatever the base presenter returns.
                await base.Show(request);
                return true;
            }
        }
    }
}
