/*
 * Runs the home screen. It shows a greeting with the user's full name or a localized guest text, a
 * banner carousel, a horizontal strip of home options, a three-column grid of departments, and an
 * options menu. OnViewCreated finds the views, builds the UI, then weakly subscribes to the view
 * model. Later property changes resize the carousel, reveal the notifications label or refresh the
 * options list. OnResume runs the load command on the first resume only, and the call menu item
 * asks for phone permission before opening the dialer.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using teltaRo.Core.ViewModels;
using teltaRo.Core.ViewModels.Common;
using System;
using CarouselView;
using System.Timers;
using FFImageLoading;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager.Widget;
using teltaRo.Core.Common;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Views.Home.Adapters;
using AndroidX.RecyclerView.Widget;
using teltaRo.Android.Views.Common;
using Xamarin.Essentials;
using System.Threading.Tasks;
using teltaRo.Core.Core.ExceptionHandling;
using System.ComponentModel;
using MvvmCross.WeakSubscription;

namespace teltaRo.Android.Views.Home.Fragments
{
    public class HomeFragment : BaseFragment<HomeViewModel>
    {
        private global::Android.Widget.LinearLayout _llBanners;
        private global::Android.Widget.TextView _lblAboutUs;
        private global::Android.Widget.TextView _lblPCR;
        private global::Android.Widget.TextView _lblSpecialities;
        private global::Android.Widget.TextView _lblSuites;
        private global::Android.Widget.TextView _lblClinics;
        private global::Android.Widget.TextView _lblSocialMedia;
        private global::Android.Widget.TextView _lblNotifications;
        private global::Android.Widget.TextView _txtUserName;

        private CarouselView.CarouselView _customCarouselView;

        /// <summary>
        /// Holds the weak view-model subscription; it is disposed and replaced each time the view
        /// is created, so a recreated view never leaves an earlier handler attached.
        /// </summary>
        private MvxNotifyPropertyChangedEventSubscription _token;

        private MvxRecyclerView _rvHomeOptions;
        private MvxRecyclerView _rvDepartments;


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without this flag Android never calls OnCreateOptionsMenu for this fragment.
            HasOptionsMenu = true;
        }

        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The base call comes first, and the layout's bindings resolve against ViewModel;
            // false leaves attaching to the container to the fragment machinery.
            return this.BindingInflate(Resource.Layout.HomeView, container, false);
        }

        public override void OnResume()
        {
            base.OnResume();

            // The flag turns false after the first run, so returning to this screen from another
            // one does not reload the data.
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;

                // Notifications is read straight after Execute; the NotificationString handler
                // also shows the label, for when notifications arrive after this check.
                if (ViewModel.Notifications.Count > 0)
                {
                    _lblNotifications.Visibility = ViewStates.Visible;                    
                }
            }
        }





        public override void OnViewCreated(global::Android.Views.View view, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Order matters: CreateUi uses the fields GetReferences fills, and the subscription
            // comes last so the handler never touches views that were not found yet.
            GetReferences();

            CreateUi();

            _token?.Dispose();
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(ViewModel.BannerContents))
            {
                // The count set here bounds the position that
                // HomeCarouselViewListener.SetViewForPosition uses to index BannerContents, so the
                // two must stay in step.
                _customCarouselView.SetPageCount(ViewModel.BannerContents.Count);
            }
            
           
            if (e.PropertyName == nameof(ViewModel.NotificationString))
            {
                

                // The label is only ever made visible here and in OnResume; CreateUi is what hides
                // it again, on each new view.
                if (ViewModel.Notifications.Count > 0)
                {
                    _lblNotifications.Visibility = ViewStates.Visible;
                    
                }
            }


            if(e.PropertyName == nameof(ViewModel.HomeOptions))
            {

                // An empty or null list skips the refresh, so the rows already shown stay until
                // options exist again.
                if (ViewModel.HomeOptions != null && ViewModel.HomeOptions.Count > 0)
                {
                    var homeoptionadapter = _rvHomeOptions.Adapter as teltaRo.Android.Views.Home.Adapters.HomeoptionAdapter;
                    
                    homeoptionadapter.NotifyDataSetChanged();
                }
            }
        }

        private void GetReferences()
        {
            // View is only available after OnCreateView has returned, which is why this runs from
            // OnViewCreated.
            _customCarouselView = View.FindViewById<CarouselView.CarouselView>(Resource.Id.customCarouselView);
            _lblNotifications = View.FindViewById<TextView>(Resource.Id.lblNotifications);
            _txtUserName = View.FindViewById<TextView>(Resource.Id.txtUserName);

            _rvHomeOptions = View.FindViewById<MvxRecyclerView>(Resource.Id.rvHomeOptions);
            _rvDepartments = View.FindViewById<MvxRecyclerView>(Resource.Id.rvDepartments);
        }

        private void CreateUi()
        {
            // Hidden until a notification count above zero is seen.
            _lblNotifications.Visibility = ViewStates.Gone;
            _lblNotifications.Selected = true;

            // With no signed-in user the greeting falls back to the "msgGuest" text from the view
            // model's text source.
            if (ViewModel.CurrentUser != null)
            {
                _txtUserName.Text = ViewModel.CurrentUser.FullName;
            }
            else
            {
                _txtUserName.Text = ViewModel.TextSource.GetText("msgGuest");
            }

            // The listener builds each carousel page on demand from the view model's banner list.
            _customCarouselView.SetViewListener(new HomeCarouselViewListener(_customCarouselView, ViewModel));

            // HasFixedSize tells the RecyclerView that its own size does not change with the
            // adapter's contents, so item changes skip a full relayout.
            _rvHomeOptions.HasFixedSize = true;
            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false);
            _rvHomeOptions.SetLayoutManager(layoutManager);
            _rvHomeOptions.Adapter = new HomeoptionAdapter((IMvxAndroidBindingContext)BindingContext, ViewModel);


            _rvDepartments.HasFixedSize = true;
            // Three columns per row: for example, seven departments lay out as rows of 3, 3 and 1.
            GridLayoutManager gridLayoutManager = new GridLayoutManager(Context, 3);
           
            _rvDepartments.SetLayoutManager(gridLayoutManager);
            _rvDepartments.Adapter = new HomeDepartmentAdapter((IMvxAndroidBindingContext)BindingContext,ViewModel, Context);

        }


        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Both language branches below hide the same three items, so the Facebook, English and
            // Arabic items stay hidden whichever language is active.
            inflater.Inflate(Resource.Menu.OptionsMenu_Notification, menu);

            var itemfb = menu.FindItem(Resource.Id.action_fb);

            var itemEnglish = menu.FindItem(Resource.Id.action_english);

            var itemArabic = menu.FindItem(Resource.Id.action_arabic);

            if (BaseViewModel.IsArabic)
            {
                itemEnglish.SetVisible(false);

                itemArabic.SetVisible(false);

                itemfb.SetVisible(false);
            }

            else
            {
                itemEnglish.SetVisible(false);

                itemArabic.SetVisible(false);

                itemfb.SetVisible(false);
            }

            // The base call comes after the menu is inflated and adjusted.
            base.OnCreateOptionsMenu(menu, inflater);
        }


        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {



            switch (item.ItemId)
            {

                case Resource.Id.action_call:

                    // Call is started without awaiting; its own try/catch deals with any failure,
                    // and the switch carries on at once.
                    Call();
                    break;

                case Resource.Id.action_fb:

                    ViewModel.ContactUsCommand.Execute(null);

                    break;

                case Resource.Id.action_english:

                    // The language is set before the command runs, so the command sees the new
                    // choice.
                    ViewModel.SelectedLanguage = "English";

                    ViewModel.ChangeLanguageCommand.Execute(null);

                    break;

                case Resource.Id.action_arabic:

                    ViewModel.SelectedLanguage = "Arabic";

                    ViewModel.ChangeLanguageCommand.Execute(null);

                    break;


            }

            // Every item, handled here or not, also goes through the base implementation, and its
            // result is returned.
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Asks for the phone permission first. On refusal it shows a message in the current
        /// language and stops; otherwise it opens the dialer with ViewModel.PhoneNumber on the main
        /// thread. Any exception from either step ends in ExceptionHandler, with a message that
        /// includes the number to dial by hand.
        /// </summary>
        private async Task Call()
        {
            try
            {
                var permitted = await PermissionHelper.RequestPermission<Permissions.Phone>();

                if (!permitted)
                {
                    ViewModel.Prompt.Alert(!BaseViewModel.IsArabic ? "Permission Denied. Please grant phone permission and try again" : "طلب الاذن مرفوض. يرجى منح permission الهاتف وحاول مرة أخرى.");

                    return;
                }

                // The lambda's task is awaited, so an exception thrown by PhoneDialer.Open inside
                // it reaches the catch below.
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    PhoneDialer.Open(ViewModel.PhoneNumber);

                    return;
                });
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e, "An error occured when trying to start the call. Please call " + ViewModel.PhoneNumber + " manually.", false);
            }
        }

    }


    /// <summary>
    /// Derives from Java.Lang.Object because it implements a Java interface that the carousel calls
    /// back into from Android.
    /// </summary>
    public class HomeCarouselViewListener : Java.Lang.Object, IViewListener
    {
        CarouselView.CarouselView _carouselView;
        HomeViewModel _vm;

        public HomeCarouselViewListener(CarouselView.CarouselView carouselView,HomeViewModel vm)
        {
            _carouselView = carouselView;
            _vm = vm;
        }

        public global::Android.Views.View SetViewForPosition(int position)
        {
            // A new ImageView is made for every page request; FitXy stretches the image to fill
            // the page without keeping its aspect ratio.
            ImageView imageView = new ImageView(_carouselView.Context);
            imageView.SetAdjustViewBounds(true);
            imageView.SetScaleType(ImageView.ScaleType.FitXy);
            imageView.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            // The English content field is used as the image URL in every language; position must
            // be below BannerContents.Count, which SetPageCount in HomeFragment keeps true.
            var url = _vm.BannerContents[position].ContentEn;
            // Loading runs in the background, and the view is returned at once. A bundled
            // placeholder shows while loading, and the error image shows if it still fails after
            // up to 3 retries spaced 300 ms apart.
            ImageService.Instance.LoadUrl(url)
            .LoadingPlaceholder("ic_placeholder.jpg", FFImageLoading.Work.ImageSource.CompiledResource)
            .ErrorPlaceholder("ic_error.png", FFImageLoading.Work.ImageSource.CompiledResource)
            .Retry(3, 300)
            .Into(imageView);

            return imageView;
        }
    }
}
