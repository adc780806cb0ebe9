/*
 * Runs the help center's other-services screen, with an optional image carousel above two vertical
 * lists. Each list has its own adapter and view holder pair, and each row shows an
 * OtherServiceDto. OnCreate sets the layout, RTL direction for Arabic and a light status bar. It
 * then calls FindViews before CreateUi, because the UI setup reads the fields that FindViews
 * fills. A weak subscription to the view model's property changes reloads whichever list changed.
 * Both the toolbar's up arrow and the hardware back key go through the view model's BackCommand.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using CarouselView;
using Microsoft.AppCenter.Analytics;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.PatientsAndVisitors;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.HelpCenter;
using teltaRo.Core.ViewModels.PatientsAndVisitors;
using Org.Json;
using AlertDialog = Android.App.AlertDialog;
using Color = Android.Graphics.Color;
using StatusBarVisibility = Android.Views.StatusBarVisibility;
using ToolbarEx = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.HelpCenter
{
    [Activity(Label = "")]
    public class OtherServicesView : BaseActivity<OtherServicesViewModel>
    {
        private LinearLayout _contentLayout;
        private LinearLayout _llCarousel;
        private ToolbarEx _toolbar;
        private TextView _toolbarTitle;
        private MvxRecyclerView _rvServices1;
        private MvxRecyclerView _rvServices2;
        private CarouselView.CarouselView _cvdata;
        /// <summary>
        /// Holds the weak subscription returned in OnCreate; the field keeps the token referenced
        /// for the activity's lifetime.
        /// </summary>
        private MvxNotifyPropertyChangedEventSubscription _token;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your application here
            SetContentView(Resource.Layout.OtherServicesView);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(Color.Transparent);
                // LightStatusBar is cast to StatusBarVisibility because that is the type the
                // SystemUiVisibility property takes here. Assigning it switches the status bar to
                // dark icons over the transparent background.
                StatusBarVisibility flags = (StatusBarVisibility)SystemUiFlags.LightStatusBar;

                Window.DecorView.SystemUiVisibility = flags;
            }


            FindViews();
            CreateUi();
            // Subscribed only after the adapters exist, since the handler reaches into both
            // adapters.
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);

        }

        void CreateUi()
        {

            // The toolbar must be installed as the action bar before SupportActionBar is used
            // below.
            SetSupportActionBar(_toolbar);



            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgHelpCenter");

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);


            // The carousel is half as tall as the screen is wide; a 1080 px wide screen gives a
            // 540 px tall carousel.
            int screenWidth = Resources.DisplayMetrics.WidthPixels;
            int imageHeight = (int)(screenWidth * 0.5f);
            _cvdata.LayoutParameters.Height = imageHeight;


            BuildContentUi();
        }
        void BuildContentUi()
        {
            // With no images the carousel container is hidden; otherwise the listener and page
            // count come from the same Images list, one page per image.
            if (ViewModel.Images.Count > 0)
            {
                _llCarousel.Visibility = ViewStates.Visible;

                _cvdata.SetViewListener(new ImagesCarouselViewListener(_cvdata, ViewModel.Images));
                _cvdata.SetPageCount(ViewModel.Images.Count);
                _cvdata.StopCarousel();

            }
            else
            {
                _llCarousel.Visibility = ViewStates.Gone;
            }

            // Each list is set up only if the layout contains it. Both get the same vertical,
            // fixed-size layout and default animator, and differ only in their adapter.
            if (_rvServices1 != null)
            {
                _rvServices1.HasFixedSize = true;
                LinearLayoutManager verticalLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
                _rvServices1.SetLayoutManager(verticalLayoutManager);
                _rvServices1.SetItemAnimator(new DefaultItemAnimator());
                _rvServices1.Adapter = new Service1Adapter(BindingContext, ViewModel, this);
            }


            if (_rvServices2 != null)
            {
                _rvServices2.HasFixedSize = true;
                LinearLayoutManager verticalLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
                _rvServices2.SetLayoutManager(verticalLayoutManager);
                _rvServices2.SetItemAnimator(new DefaultItemAnimator());
                _rvServices2.Adapter = new Service2Adapter(BindingContext, ViewModel, this);
            }
        }
        void FindViews()
        {
            _llCarousel = FindViewById<LinearLayout>(Resource.Id.llCarousel);
            _toolbar = FindViewById<ToolbarEx>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _rvServices1 = FindViewById<MvxRecyclerView>(Resource.Id.rvServices1);
            _rvServices2 = FindViewById<MvxRecyclerView>(Resource.Id.rvServices2);
            _cvdata = FindViewById<CarouselView.CarouselView>(Resource.Id.cvdata);
        }
        /// <summary>
        /// Property names are matched as literal strings. A match redraws the whole list with
        /// NotifyDataSetChanged rather than updating single rows.
        /// </summary>
        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Services1")
            {
                (_rvServices1.Adapter as Service1Adapter).NotifyDataSetChanged();
            }
            if (e.PropertyName == "Services2")
            {
                (_rvServices2.Adapter as Service2Adapter).NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// OnBackPressed is overridden below to run BackCommand instead of the default back
        /// handling. Routing the up arrow through it sends both kinds of back navigation to the
        /// view model.
        /// </summary>
        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();

            return base.OnSupportNavigateUp();
        }
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute(null);
        }
    }
    /// <summary>
    /// Binds rows of the first services list. Each holder gets a binding context built from the
    /// parent's context, and each bind sets the DataContext before filling the texts.
    /// </summary>
    public class Service1Adapter : MvxRecyclerAdapter
    {
        OtherServicesViewModel _vm;
        Activity _activity;
        public Service1Adapter(IMvxAndroidBindingContext bindingcontext, OtherServicesViewModel vm,Activity activity) : base(bindingcontext)
        {
            _vm = vm;
            _activity = activity;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            MvxAndroidBindingContext context = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new Service1ViewHolder(InflateViewForHolder(parent, viewType, context), context, _vm, _activity);
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var viewHolder = holder as Service1ViewHolder;
            // The cast yields null for any item that is not an OtherServiceDto, and
            // ConfigureViewHolder then returns without touching the row.
            var item = GetItem(position) as OtherServiceDto;
            viewHolder.DataContext = item;
            viewHolder.ConfigureViewHolder(item);
        }
    }
    public class Service1ViewHolder : MvxRecyclerViewHolder
    {
        OtherServicesViewModel _vm;
        Activity _activity;
        public TextView _txtTitle,_txtDetails;
        public Service1ViewHolder(View itemview, IMvxAndroidBindingContext context, OtherServicesViewModel vm, Activity activity) : base(itemview, context)
        {
            _vm = vm;
            _activity = activity;

            _txtTitle = itemview.FindViewById<TextView>(Resource.Id.txtTitle);
            _txtDetails = itemview.FindViewById<TextView>(Resource.Id.txtDetails);
        }
        public void ConfigureViewHolder(OtherServiceDto heading)
        {
            if (heading == null)
                return;


            _txtTitle.Text = heading.Header;
            _txtDetails.Text = heading.Details;

            
            // Rows without a header collapse the title view and show only their details text.
            _txtTitle.Visibility = string.IsNullOrEmpty(heading.Header) ? ViewStates.Gone : ViewStates.Visible;
        }
    }
    /// <summary>
    /// Binds rows of the second services list the same way Service1Adapter does, but creates
    /// Service2ViewHolder rows, which also carry an image.
    /// </summary>
    public class Service2Adapter : MvxRecyclerAdapter
    {
        OtherServicesViewModel _vm;
        Activity _activity;
        public Service2Adapter(IMvxAndroidBindingContext bindingcontext, OtherServicesViewModel vm,Activity activity) : base(bindingcontext)
        {
            _vm = vm;
            _activity = activity;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            MvxAndroidBindingContext context = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new Service2ViewHolder(InflateViewForHolder(parent, viewType, context), context, _vm, _activity);
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var viewHolder = holder as Service2ViewHolder;
            var item = GetItem(position) as OtherServiceDto;
            viewHolder.DataContext = item;
            viewHolder.ConfigureViewHolder(item);
        }
    }
    public class Service2ViewHolder : MvxRecyclerViewHolder
    {
        OtherServicesViewModel _vm;
        Activity _activity;
        public TextView _txtTitle, _txtDetails;
        ImageView _ivImage;
        public Service2ViewHolder(View itemview, IMvxAndroidBindingContext context, OtherServicesViewModel vm, Activity activity) : base(itemview, context)
        {
            _vm = vm;
            _activity = activity;

            _txtTitle = itemview.FindViewById<TextView>(Resource.Id.txtTitle);
            _txtDetails = itemview.FindViewById<TextView>(Resource.Id.txtDetails);
            _ivImage = itemview.FindViewById<ImageView>(Resource.Id.ivService);

        }
        public void ConfigureViewHolder(OtherServiceDto heading)
        {
            if (heading == null)
                return;


            _txtTitle.Text = heading.Header;
            _txtDetails.Text = heading.Details;

            // The image is picked by comparing the header with a literal that depends on IsArabic.
            // Only an exact match gets service_1, and every other header, including null, gets
            // service_2.
            if (heading.Header == (BaseViewModel.IsArabic? "واى فاى مجانى" : "Free Wifi"))
            {
                _ivImage.SetImageResource(Resource.Drawable.service_1);
            }
            else
            {
                _ivImage.SetImageResource(Resource.Drawable.service_2);
            }

        }
    }
}
