/*
 * Shows the account removal screen and passes the user's choice to the view model's
 * UpdateAccountCommand. The parameter is "DeleteAccount" or "DeactivateAccount", depending on
 * which control was tapped. OnCreate styles the status bar, then looks up views before CreateUi
 * wires the toolbar and the two click handlers. Back and up both go through BackCommand.
 */
using System;

using Android.OS;
using Android.App;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;

using teltaRo.Core.ViewModels.Home;
using teltaRo.Android.Views.Common;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using Android.Views;
using teltaRo.Core.ViewModels.Common;
using Android.Content;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;


namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class DeleteAccountView : BaseActivity<DeleteAccountViewModel>
    {
        private Toolbar _toolbar;
        private TextView _toolbarTitle;
        private TextView _btnDeleteAccount;
        private Button _btnDeativateAccount;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DeleteAccountView);
            // On Lollipop and later the status bar is made transparent and the light-status-bar
            // flag is set, so status icons are drawn in a dark style over the layout.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(global::Android.Graphics.Color.Transparent);
                StatusBarVisibility statusBarVisibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = statusBarVisibility;
            }
            GetReferences();
            // GetReferences must run first, because CreateUi attaches handlers to the fields it
            // fills.
            CreateUi();
        }

        private void CreateUi()
        {
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text= ViewModel.TextSource.GetText("msgDeleteAccount");
            _btnDeativateAccount.Click += _btnDeativateAccount_Click;
            _btnDeleteAccount.Click += _btnDeleteAccount_Click;
        }

        private void _btnDeleteAccount_Click(object sender, EventArgs e)
        {
            // The string parameter is the only thing that tells the two actions apart when they
            // reach the shared command.
            ViewModel.UpdateAccountCommand.Execute("DeleteAccount");
        }

        private void _btnDeativateAccount_Click(object sender, EventArgs e)
        {
            ViewModel.UpdateAccountCommand.Execute("DeactivateAccount");
        }

        /// <summary>
        /// Routes the toolbar up arrow through OnBackPressed, so both exits run BackCommand.
        /// </summary>
        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }
        /// <summary>
        /// Does not call base, so leaving the screen is left to BackCommand.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
        }

        private void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            // The deactivate control is the layout's btnApt element, and the delete control is a
            // TextView rather than a Button.
            _btnDeativateAccount = FindViewById<Button>(Resource.Id.btnApt);
            _btnDeleteAccount = FindViewById<TextView>(Resource.Id.btnDeleteAccount);
        }
    }
}
