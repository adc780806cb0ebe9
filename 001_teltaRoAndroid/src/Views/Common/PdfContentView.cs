using System.ComponentModel;
using Android.App;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Views;
using Android.Widget;
using teltaRo.Core.ViewModels.Common;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Common
{
    [Activity(Label = "")]
    public class PdfContentView : BaseActivity<PdfContentViewModel>
    {
        Toolbar _toolbar;
        TextView _toolbarTitle;
        Button _btnDownload;
        LinearLayout _llPages;
        bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PdfContentView);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            GetReferences();
            CreateUi();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;
            }
        }

        void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = ViewModel.Title;
            _btnDownload.Visibility = ViewModel.AllowDownload ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.PdfStream))
                ShowPages();
        }

        void ShowPages()
        {
            var renderer = new PdfRenderer(ParcelFileDescriptor.Open(new Java.IO.File(ViewModel.PdfStream.Name), ParcelFileMode.ReadOnly));
            for (int i = 0; i < renderer.PageCount; i++)
            {
                var page = renderer.OpenPage(i);
                var bitmap = Bitmap.CreateBitmap(page.Width, page.Height, Bitmap.Config.Argb8888);
                page.Render(bitmap, null, null, PdfRenderMode.ForDisplay);
                page.Close();

                var imageView = new ImageView(this);
                imageView.SetImageBitmap(bitmap);
                _llPages.AddView(imageView);
            }
            renderer.Close();
        }

        void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _btnDownload = FindViewById<Button>(Resource.Id.btnDownload);
            _llPages = FindViewById<LinearLayout>(Resource.Id.llPages);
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
