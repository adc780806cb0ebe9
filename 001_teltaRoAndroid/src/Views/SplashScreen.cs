/*
 * Launcher activity that shows the ActivitySplash layout while MvvmCross starts up; NoHistory
 * keeps it off the back stack.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;

namespace teltaRo.Android.Views
{
    
    [MvxActivityPresentation]
    [Activity(  MainLauncher = true,NoHistory = true, Theme = "@style/Theme.Splash")]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen() : base(Resource.Layout.ActivitySplash)
        {
        }
    }
}
