using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Work;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class SocialMediaDetailView : BaseActivity<SocialMediaDetailViewModel>
    {
        Toolbar _toolbar;
        TextView _toolbarTitle;
        ImageView _ivImage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SocialMediaDetailView);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            GetReferences();
            CreateUi();
        }

        void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = "Snapchat";

            ImageService.Instance.LoadUrl(ViewModel.ImageUrl)
                                        .LoadingPlaceholder("ic_placeholder.jpg", ImageSource.CompiledResource)
                                        .ErrorPlaceholder("ic_error.png", ImageSource.CompiledResource)
                                        .Retry(3, 200)
                                        .Into(_ivImage);
        }

        void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _ivImage = FindViewById<ImageView>(Resource.Id.ivImage);
        }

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
}
