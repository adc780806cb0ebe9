/*
 * Lists help-center headings in an MvxListView, each row showing a name and an arrow. OnCreate
 * applies right-to-left layout and status-bar styling, looks up the views, then sets the toolbar
 * title and the list adapter. Last it weakly subscribes to view-model changes. The first OnResume
 * runs LoadCommand, and a PatientInformations change makes the adapter refresh. The adapter builds
 * each row by hand from a HeadingDto instead of through binding templates.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;
using MvvmCross.Platforms.Android.Views;
using teltaRo.Android.Views.Achievements;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.HelpCenter;
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Android.Graphics;
using AndroidX.Core.Content;
using MvvmCross.Platforms.Android.Binding.Views;
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Runtime;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using AndroidHUD;
using MvvmCross.Binding;
using MvvmCross.Commands;
using Acr.UserDialogs;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Controls;
using teltaRo.Core.ViewModels;
using teltaRo.Core.ViewModels.Home;
using FFImageLoading;
using FFImageLoading.Views;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.HelpCenter
{
    [Activity(Label = "")]
    public class HelpCenterListView : BaseActivity<HelpCenterListViewModel>
    {
        private Toolbar _toolbar;
        private TextView _toolbarTitle;
        private MvxListView _lstHelpCenter;
        private MvvmCross.WeakSubscription.MvxNotifyPropertyChangedEventSubscription _token;
        /// <summary>
        /// Keeps LoadCommand to the first OnResume only.
        /// </summary>
        private bool _isFirstLoad = true;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.cl_activity_heplcenter_list);

            // Arabic mirrors the window before any views are looked up or filled.
            if (BaseViewModel.IsArabic)
            {
                this.Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                this.Window.SetStatusBarColor(global::Android.Graphics.Color.Transparent);
                StatusBarVisibility visibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                this.Window.DecorView.SystemUiVisibility = visibility;
            }

            // Create your application here
            GetReferences();
            CreateUi();
            // The field keeps the weak subscription alive for the activity's lifetime.
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgHelpCenter");
            _lstHelpCenter.Adapter = new HelpCenterListAdapter(this, BindingContext);
        }

        private void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _lstHelpCenter = FindViewById<MvxListView>(Resource.Id.listview_help_center);
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute();
                _isFirstLoad = false;
            }
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof keeps the string matched to the property if it is renamed; other property
            // changes are ignored.
            if (e.PropertyName == nameof(ViewModel.PatientInformations))
            {
                (_lstHelpCenter.Adapter as HelpCenterListAdapter).NotifyDataSetChanged();
            }
        }

        public override bool OnSupportNavigateUp()
        {
            // The toolbar up arrow goes through OnBackPressed, so it runs BackCommand too.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            // Base is not called; BackCommand alone decides how to leave.
            ViewModel.BackCommand.Execute();
        }
    }

    /// <summary>
    /// List adapter whose GetBindableView ignores templateId and fills each row itself.
    /// </summary>
    public class HelpCenterListAdapter : MvxAdapter
    {
        private Activity _context;
        public HelpCenterListAdapter(Activity context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
            _context = context;
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // dataContext must be a HeadingDto: any other value leaves heading null, and the Name
            // read below throws NullReferenceException.
            var heading = dataContext as HeadingDto;

            if (convertView == null)
            {
                // Inflates only when there is no recycled view to reuse. With a null root, the
                // layout_ attributes on the row layout's root are not applied.
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.cl_adp_helpcenter_list, null);
            }
            TextView txtTitle = convertView.FindViewById<TextView>(Resource.Id.helpcenter_list_adp_txt_title);
            txtTitle.Text = heading.Name;

            ImageView ivArrow = convertView.FindViewById<ImageView>(Resource.Id.helpcenter_list_adp_iv_arrow);
            // In Arabic the arrow is turned 180 degrees so it points the other way under
            // right-to-left layout.
            if (BaseViewModel.IsArabic)
            {
                ivArrow.Rotation = 180;
            }

            return convertView;
        }
    }
}
