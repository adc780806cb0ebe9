/*
 * Android activity with an icon whose startup only runs the base Activity setup.
 */
using Android.App;

namespace teltaRo.Android
{
    [Activity(Icon = "@drawable/icon")]
    public class MainActivity : Activity
    {
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
