/*
 * Shows the ward-arrival help screen as a vertical list of headings, each of which expands on tap
 * to show its details. OnCreate loads the layout and looks up the views. It then sets up the
 * recycler with an adapter that holds the view model, styles the toolbar, and subscribes weakly to
 * view-model changes. The first OnResume runs LoadCommand, and a non-empty ArrivalWardHeadings
 * change redraws the list. The adapter flips IsExpanded on the heading DTO in the view model's
 * list, and the view holder redraws title, details and icon from that DTO.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.HelpCenter;
using System;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.ComponentModel;
using AndroidX.Core.Content;
using AndroidX.AppCompat.Widget;
using Android.Graphics;
using FFImageLoading;
using FFImageLoading.Work;
using static Acr.UserDialogs.UserDialogs;
using System.Runtime.CompilerServices;
using MvvmCross.Platforms.Android.Binding.Views;
using teltaRo.Android.Views.Achievements;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.HelpCenter
{
    [Activity(Label = "")]
    public class ArrivalOnTheWardView : BaseActivity<ArrivalOnTheWardViewModel>
    {
        private LinearLayout _mainLayout;
        private Toolbar _toolbar;
        private TextView _toolbarTitle;
        /// <summary>
        /// Makes LoadCommand run only on the first OnResume, so returning from another screen does
        /// not reload the headings.
        /// </summary>
        private bool _isFirstLoad = true;

        /// <summary>
        /// Held in a field so the weak subscription stays alive as long as the activity does.
        /// </summary>
        private MvvmCross.WeakSubscription.MvxNotifyPropertyChangedEventSubscription token;
        private MvxRecyclerView _rvHeadings;
        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.cl_activity_ArrivalOnTheWardView);
            // Views must be looked up before SetupRecyclerView and CreateUi, because both use the
            // fields filled here.
            GetReferences();

            SetupRecyclerView();
            CreateUi();
            // Subscribing after the adapter is attached means ViewModelPropertyChanged always
            // finds an adapter to notify.
            token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgHelpCenter");

            // Makes the status bar transparent with dark icons; assigning SystemUiVisibility
            // replaces any flags set earlier on the decor view.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                this.Window.SetStatusBarColor(global::Android.Graphics.Color.Transparent);
                StatusBarVisibility visibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                this.Window.DecorView.SystemUiVisibility = visibility;
            }

            // Arabic mirrors the whole window to right-to-left layout.
            if (BaseViewModel.IsArabic)
            {
                this.Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }
        }

        private void GetReferences()
        {
            _mainLayout = FindViewById<LinearLayout>(Resource.Id.main_layout);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _rvHeadings = FindViewById<MvxRecyclerView>(Resource.Id.arrival_ward_heading_recyclerview);

        }

        private void SetupRecyclerView()
        {
            // When the layout has no such recycler view, all setup here is skipped.
            if (_rvHeadings != null)
            {
                // Declares that item changes never resize the recycler itself, so it can skip
                // re-measuring.
                _rvHeadings.HasFixedSize = true;
                var linearLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
                _rvHeadings.SetLayoutManager(linearLayoutManager);

                // Divider.
                Drawable dividerDrawable = ContextCompat.GetDrawable(_rvHeadings.Context, Resource.Drawable.recycler_divider);
                // Draws the recycler_divider drawable between rows, using the same vertical
                // orientation as the layout manager.
                var dividerItemDecoration = new DividerItemDecoration(_rvHeadings.Context, linearLayoutManager.Orientation);
                dividerItemDecoration.Drawable = dividerDrawable;
                _rvHeadings.AddItemDecoration(dividerItemDecoration);

                // Animator.
                _rvHeadings.SetItemAnimator(new DefaultItemAnimator());

                // Object.
                _rvHeadings.Adapter = new ArrivalWardAdapter(BindingContext, ViewModel, this);

            }
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a non-null, non-empty list triggers a redraw; a change to null or an empty list
            // leaves the rows already shown.
            if (e.PropertyName == "ArrivalWardHeadings" && ViewModel.ArrivalWardHeadings != null && ViewModel.ArrivalWardHeadings.Count > 0)
            {
                _rvHeadings.Adapter.NotifyDataSetChanged();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_isFirstLoad)
            {
                // Loading runs here rather than in OnCreate, so the property-change subscription
                // is already in place when results arrive.
                ViewModel.LoadCommand.Execute();
                _isFirstLoad = false;
            }
        }

        public override bool OnSupportNavigateUp()
        {
            // Routes the toolbar up arrow through OnBackPressed, so both up and hardware back run
            // the view model's BackCommand.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            // Base is not called, so leaving the screen is left entirely to BackCommand.
            ViewModel.BackCommand.Execute();
        }
    }
    /// <summary>
    /// Recycler adapter for the headings; it keeps the view model so click handlers can reach the
    /// shared ArrivalWardHeadings list.
    /// </summary>
    public class ArrivalWardAdapter : MvxRecyclerAdapter
    {
        private ArrivalOnTheWardViewModel _vm;
        private Activity _activity;
        public ArrivalWardAdapter(IMvxAndroidBindingContext bindingcontext, ArrivalOnTheWardViewModel vm, Activity activity) : base(bindingcontext)
        {
            _vm = vm;
            _activity = activity;
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets its own binding context that shares the parent's layout inflater
            // holder.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);

            var view = InflateViewForHolder(parent, viewType, bindingContext);
            var viewholder = new ArrivalOnTheWardViewHolder(view, bindingContext, _vm, _activity);

            // Attached once per holder and reading AdapterPosition at click time, so a recycled
            // holder toggles the heading it now shows; for example, a holder first made for row 0
            // and later rebound to row 5 toggles heading 5. The state lives on the DTO, so it
            // survives recycling.
            viewholder._llHeader.Click += (sender, e) =>
            {
                var heading = _vm.ArrivalWardHeadings[viewholder.AdapterPosition];
                heading.IsExpanded = !heading.IsExpanded;
                viewholder._llDetails.Visibility = (heading.IsExpanded) ? ViewStates.Visible : ViewStates.Gone;
                viewholder.IvTransDropdown.SetBackgroundResource(heading.IsExpanded ? Resource.Drawable.minusgreen : Resource.Drawable.plusgrey);
            };

            return viewholder;
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // Base binding runs first; then the DataContext is set to this row's DTO and the views
            // are drawn by hand.
            base.OnBindViewHolder(holder, position);
            var viewHolder = holder as ArrivalOnTheWardViewHolder;
            var heading = (ArrivalWardHeadingDto)GetItem(position);
            viewHolder.DataContext = heading;
            viewHolder.ConfigureViewHolder(heading);
        }


    }

    public class ArrivalOnTheWardViewHolder : MvxRecyclerViewHolder
    {
        private ArrivalOnTheWardViewModel _vm;
        private Activity _activity;

        private TextView _txtHeaderTitle;
        private TextView _txtDetails;
        /// <summary>
        /// Public so the adapter's click handler can swap the plus/minus icon.
        /// </summary>
        public ImageView IvTransDropdown;
        public LinearLayout _llHeader;
        public LinearLayout _llDetails;
        public ArrivalOnTheWardViewHolder(View itemview, IMvxAndroidBindingContext context, ArrivalOnTheWardViewModel vm, Activity activity) : base(itemview, context)
        {
            _vm = vm;
            _activity = activity;
            _txtHeaderTitle = itemview.FindViewById<TextView>(Resource.Id.arrivalWardHeading_adp_txt_title);
            _llHeader = itemview.FindViewById<LinearLayout>(Resource.Id.arrivalWardHeading_adp_llHeader);
            _llDetails = itemview.FindViewById<LinearLayout>(Resource.Id.arrivalWardHeading_adp_details_llDetails);
            _txtDetails = itemview.FindViewById<TextView>(Resource.Id.arrivalWardHeading_adp_details_txt_details);
            IvTransDropdown = itemview.FindViewById<ImageView>(Resource.Id.arrivalWardHeading_adp_iv_trans_drop);
        }

        /// <summary>
        /// A null heading, or one with a null or empty Items list, leaves the affected views as the
        /// recycled holder last drew them.
        /// </summary>
        public void ConfigureViewHolder(ArrivalWardHeadingDto heading)
        {
            if (heading == null)
                return;

            _txtHeaderTitle.Text = heading.Title;
            var arrivalWardList = heading.Items;
            if (arrivalWardList != null && arrivalWardList.Count > 0)
            {
                // Only the first item's Details is shown, even when Items has more.
                _txtDetails.Text = arrivalWardList[0].Details;
                _llDetails.Visibility = heading.IsExpanded ? ViewStates.Visible : ViewStates.Gone;
                // Green minus when expanded, grey plus when collapsed; the click handler uses the
                // same mapping.
                IvTransDropdown.SetBackgroundResource(heading.IsExpanded ? Resource.Drawable.minusgreen : Resource.Drawable.plusgrey);
            }
        }
    }
}
