/*
 * Supplies the carousel with one view per page. The carousel calls SetViewForPosition with a page
 * index, which builds a stretched, full-size ImageView and hands the URL at that index to
 * FFImageLoading. The image then loads asynchronously, showing a placeholder while loading, an
 * error image on failure, and retrying three times.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CarouselView;
using FFImageLoading;
using System.Collections.Generic;

namespace teltaRo.Android.Views.PatientsAndVisitors
{
    public class ImagesCarouselViewListener : Java.Lang.Object, CarouselView.IViewListener
    {
        private CarouselView.CarouselView _carouselView;
        private List<string> _images;

        public ImagesCarouselViewListener(CarouselView.CarouselView carouselView, List<string> images)
        {
            _carouselView = carouselView;
            _images = images;
        }

        public View SetViewForPosition(int position)
        {
            var imageView = new ImageView(_carouselView.Context);
            imageView.SetAdjustViewBounds(true);
            imageView.SetScaleType(ImageView.ScaleType.FitXy);
            imageView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            // Position must be a valid index into _images; the caller sets the page count to this
            // same list's Count.
            var itemUrl = _images[position];
            // Retry(3, 300) repeats a failed load up to three times, 300 ms apart, before
            // ErrorPlaceholder is shown.
            ImageService.Instance.LoadUrl(itemUrl).LoadingPlaceholder("ic_placeholder.jpg", FFImageLoading.Work.ImageSource.CompiledResource).ErrorPlaceholder("ic_error.png", FFImageLoading.Work.ImageSource.CompiledResource).Retry(3, 300).Into(imageView);


            return imageView;
        }
    }
}
