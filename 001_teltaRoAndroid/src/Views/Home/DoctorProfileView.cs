/*
 * Shows one doctor's profile from ViewModel.DoctorProfile: a circular photo loaded from a URL, a
 * name and title sized for tablet or phone, an appointment button, and content views built from
 * the profile's ContentList. OnCreate sets RTL for Arabic before looking up views, and CreateUi
 * then fills them. When DoctorProfile is null, the name and title receive null text, the button is
 * hidden and no content is added.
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
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using AndroidX.Core.Content;
using FFImageLoading;
using teltaRo.Android.Utilities;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class DoctorProfileView :  BaseActivity<DoctorProfileViewModel>
    {
        private Toolbar _toolbar;
        private TextView _toolbarTitle;
        LinearLayout _mainLayout;
        TextView _txtphysicianName, _txtphysicianTitle;
        ImageView _profileImage;
        Button _btnFeedback;
        Button _btnAppointment;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DoctorProfile);

            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;

            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            _toolbarTitle.Text = (BaseViewModel.IsArabic) ? "أطباؤنا" : "Our Doctors";
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            // The same wrap-content params object is assigned to the image, the name and the
            // title.
            var leftRightParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            var fullWidthParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            _profileImage.LayoutParameters = leftRightParams;
            // FFImageLoading crops the image to a circle and shows a compiled placeholder while
            // loading. It shows an error image on failure, after up to 3 retries spaced 300 ms
            // apart.
            ImageService.Instance.LoadUrl(ViewModel.DoctorProfile?.ImageUrl)
                        .Transform(new FFImageLoading.Transformations.CircleTransformation())
                        .LoadingPlaceholder("ic_placeholder.jpg", FFImageLoading.Work.ImageSource.CompiledResource)
                        .ErrorPlaceholder("ic_error.png", FFImageLoading.Work.ImageSource.CompiledResource)
                        .Retry(3, 300)
                        .Into(_profileImage);
            _txtphysicianName.LayoutParameters = leftRightParams;
            // The null-conditional guards only DoctorProfile. When a profile exists, Trim runs
            // directly on PhysicianName, and PhysicianTitle is handled the same way below.
            _txtphysicianName.Text = ViewModel.DoctorProfile?.PhysicianName.Trim();
            _txtphysicianName.SetTypeface(null, global::Android.Graphics.TypefaceStyle.Bold);
            // Tablets get text 4 sp larger: 22 against 18 for the name, 18 against 14 for the
            // title.
            _txtphysicianName.TextSize = Helper.IsTabletDevice() ? 22 : 18;
            
            _txtphysicianTitle.LayoutParameters = leftRightParams;
            _txtphysicianTitle.Text = ViewModel.DoctorProfile?.PhysicianTitle.Trim();
            _txtphysicianTitle.TextSize = Helper.IsTabletDevice() ? 18 : 14;
            // This button is looked up here rather than in GetReferences. The lookup still depends
            // on SetContentView having run in OnCreate.
            _btnAppointment = FindViewById<Button>(Resource.Id.btnApt);
            _btnAppointment.Text = (BaseViewModel.IsArabic) ? "احجز موعدًا" : "Book an Appointment";
            Drawable dLeft = ContextCompat.GetDrawable(this, Resource.Drawable.ic_appoint);
            Drawable dRight = ContextCompat.GetDrawable(this, Resource.Drawable.arrow2);
            // Puts ic_appoint on the left and arrow2 on the right, each at its intrinsic size.
            // These are absolute sides, so they are not mirrored under RTL.
            _btnAppointment.SetCompoundDrawablesWithIntrinsicBounds(dLeft, null, dRight, null);
            // Horizontal padding is 30 px on tablets and 60 px on phones, applied to both sides,
            // with no vertical padding.
            int paddingRight = Helper.IsTabletDevice() ? 30  : 60;
            _btnAppointment.SetPadding( paddingRight,0 , paddingRight, 0);
            // Hidden when there is no profile or when the profile sets HideReqAppt. Otherwise its
            // tap runs RequestAppointmentCommand.
            _btnAppointment.Visibility = ViewModel.DoctorProfile == null || ViewModel.DoctorProfile.HideReqAppt? ViewStates.Gone: ViewStates.Visible;
            _btnAppointment.Click += delegate (object s, EventArgs e)
            {
                ViewModel.RequestAppointmentCommand.Execute();

            };

            // Content views are added after the header views, so they appear below them in
            // mainLinearLayout.
            BuildContentUi();



        }
        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
        }
        /// <summary>
        /// Returns a coloured TextView for use as a divider. Horizontal mode fills the width and
        /// passes width unchanged as the height in pixels. Vertical mode converts width with
        /// dpToPx, fills the parent's height and takes layout weight 1.
        /// </summary>
        public static TextView CreateSeperator(Context context, bool horizontal = true, int width = 2)
        {
            TextView view = new TextView(context);
            view.LayoutParameters = horizontal ? new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, width) : new LinearLayout.LayoutParams(Helper.dpToPx(width), LinearLayout.LayoutParams.MatchParent, 1);
            view.SetBackgroundColor(global::Android.Graphics.Color.ParseColor("#00aaad"));
            return view;
        }
        private void BuildContentUi()
        {
            // Without a profile there is nothing to list, and the layout keeps only its header
            // views.
            if (ViewModel.DoctorProfile == null)
                return;
            foreach (ContentDto contentDto in ViewModel.DoctorProfile.ContentList)
            {
                // Each ContentDto becomes one view from ViewHelper.CreateContent, appended in list
                // order.
                _mainLayout.AddView(ViewHelper.CreateContent(this, contentDto));
            }
        }

        /// <summary>
        /// Every view CreateUi reads must be found here, except the appointment button, which
        /// CreateUi looks up itself.
        /// </summary>
        private void GetReferences()
        {
            _mainLayout = FindViewById<LinearLayout>(Resource.Id.mainLinearLayout);
            _txtphysicianName = FindViewById<TextView>(Resource.Id.txtphysicianName);
            _txtphysicianTitle = FindViewById<TextView>(Resource.Id.txtphysicianTitle);
            _profileImage = FindViewById<ImageView>(Resource.Id.profileImage);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
        }
    }
}
