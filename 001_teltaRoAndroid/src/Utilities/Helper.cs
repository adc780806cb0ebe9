/*
 * Static helpers for Android views that mostly read from whichever activity MvvmCross reports as
 * topmost. They cover conversions between dp and pixels, screen width, a tablet check, hiding the
 * keyboard, SIM state and a blocking image download. Most members go through CurrentActivity, so
 * they need a foreground activity when called. IsTabletDevice and ConvertPxToDp read the
 * application context instead.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using teltaRo.Android.Controls.Common;
using System;
using System.Net;
using MvvmCross;
using MvvmCross.Platforms.Android;
using static Android.Views.View;
using teltaRo.Core.Common.Core;

namespace teltaRo.Android.Utilities
{
    public static class Helper
    {
        public static Activity CurrentActivity
        {
            get
            {
                // Resolved afresh on every access, so each caller gets the activity that is on top
                // at that moment rather than a cached one.
                var topActivity = Core.Common.Core.Resolver.CurrentResolver.Resolve<IMvxAndroidCurrentTopActivity>();
                return topActivity.Activity;
            }
        }

        public static Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                // DownloadData blocks the calling thread until the whole body arrives and throws
                // WebException on a network or HTTP failure; an empty body leaves the result null.
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }

            return imageBitmap;
        }

        public static CalnetroProgress Progress { get; set; }
        
        public static int GetDipValue(float pixels)
        {
            // The argument is treated as a dp value and multiplied by the screen density; e.g. 16
            // at density 2.0 returns 32, with any fraction truncated.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, pixels, CurrentActivity.Resources.DisplayMetrics);
        }

        public static int GetDimension(int resid)
        {
            return (int)CurrentActivity.Resources.GetDimension(resid);
        }

        public static bool IsTabletDevice()
        {
            // Masking keeps only the size bucket, so large and xlarge screens count as tablets
            // while small and normal ones do not.
            return (Application.Context.Resources.Configuration.ScreenLayout &
               ScreenLayout.SizeMask) >= ScreenLayout.SizeLarge;
        }

        public static bool IsTelephonyEnabled
        {
            get
            {
                TelephonyManager tm = (TelephonyManager)CurrentActivity.GetSystemService(Context.TelephonyService);
                // True only when a SIM reports Ready; a missing telephony manager counts as false.
                return tm != null ? tm.SimState == SimState.Ready : false;
            }
        }

        public static int dpToPx(int dp)
        {
            // e.g. 10 dp at density 2.0 gives 20 px; the int cast drops any fractional part.
            return (int)((dp) * CurrentActivity.Resources.DisplayMetrics.Density);
        }

        public static int ConvertPxToDp(int px)
        {
            DisplayMetrics dm = Application.Context.Resources.DisplayMetrics;
            // Scales by horizontal physical dpi over the 160 dpi baseline, not by logical density;
            // e.g. Xdpi 320 gives a factor of 2, so 101 px becomes 50.5, which Math.Round rounds
            // to even, giving 50.
            return (int)Math.Round(px / (dm.Xdpi / (double)DisplayMetricsDensity.Default));

        }

        public static int pxToDp(int px)
        {
            // Truncates rather than rounds: 25 px at density 2.0 gives 12.
            return (int)((px) / CurrentActivity.Resources.DisplayMetrics.Density);
        }


        public static void HideKeyboard(View text)
        {
            InputMethodManager inputMethodManager = (InputMethodManager)CurrentActivity.GetSystemService(Context.InputMethodService);
            // Uses the given view's window token, so the view passed in should be attached to the
            // window that owns the keyboard.
            inputMethodManager.HideSoftInputFromWindow(text.WindowToken, 0);
        }

        public static int GetScreenWidth()
        {
            var displayMetrics = CurrentActivity.Resources.DisplayMetrics;
            return displayMetrics.WidthPixels;
        }

        public static string SyncfusionKey = "YOUR_SYNCFUSION_LICENSE_KEY";
    }
}
