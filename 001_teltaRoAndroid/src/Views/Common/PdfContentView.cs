/*
 * Displays a PDF from the view model by rendering each page with Android's PdfRenderer into a
 * bitmap and stacking one ImageView per page in a LinearLayout. The download button is shown or
 * hidden once, from AllowDownload, during OnCreate. The load command runs on the first OnResume,
 * and the pages are drawn when the view model raises a change of PdfStream. Any failure while
 * opening or rendering goes to the shared exception handler with the msgReportNotFound text key.
 */
using System.ComponentModel;
using Android.App;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Views;
using Android.Widget;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Android.Views.Common
{
    [Activity(Label = "")]
    public class PdfContentView : ToolbarActivity<PdfContentViewModel>
    {
        Button _btnDownload;
        LinearLayout _llPages;
        bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PdfContentView, ViewModel.Title);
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
            _btnDownload.Visibility = ViewModel.AllowDownload ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Pages are appended to _llPages without removing earlier ones, so each raise of
            // PdfStream adds the whole document again.
            if (e.PropertyName == nameof(ViewModel.PdfStream))
                ShowPages();
        }

        void ShowPages()
        {
            ParcelFileDescriptor descriptor = null;
            PdfRenderer renderer = null;
            try
            {
                // Only the stream's Name is used: it is taken as a file path, and the renderer
                // reads that file through a read-only descriptor rather than through the stream.
                descriptor = ParcelFileDescriptor.Open(new Java.IO.File(ViewModel.PdfStream.Name), ParcelFileMode.ReadOnly);
                renderer = new PdfRenderer(descriptor);
                for (int i = 0; i < renderer.PageCount; i++)
                {
                    var page = renderer.OpenPage(i);
                    // One pixel per PDF point, four bytes per pixel with ARGB_8888. For example, a
                    // 612 by 792 page needs 612*792*4 = 1,938,816 bytes, about 1.9 MB per page
                    // held by its ImageView.
                    var bitmap = Bitmap.CreateBitmap(page.Width, page.Height, Bitmap.Config.Argb8888);
                    try
                    {
                        // The null clip and transform draw the whole page scaled to the bitmap;
                        // ForDisplay is the mode meant for on-screen use.
                        page.Render(bitmap, null, null, PdfRenderMode.ForDisplay);
                    }
                    finally
                    {
                        // Closed before the next page is opened, because PdfRenderer allows only
                        // one open page at a time and throws otherwise; the finally also covers a
                        // failed render.
                        page.Close();
                    }

                    var imageView = new ImageView(this);
                    imageView.SetImageBitmap(bitmap);
                    _llPages.AddView(imageView);
                }
            }
            catch (System.Exception exception)
            {
                ExceptionHandler.HandleException(exception, "msgReportNotFound");
            }
            finally
            {
                // The renderer is closed before the descriptor it reads from; either may still be
                // null if opening failed.
                renderer?.Close();
                descriptor?.Close();
            }
        }

        void GetReferences()
        {
            _btnDownload = FindViewById<Button>(Resource.Id.btnDownload);
            _llPages = FindViewById<LinearLayout>(Resource.Id.llPages);
        }
    }
}
