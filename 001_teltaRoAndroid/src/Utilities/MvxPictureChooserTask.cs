/*
 * Wraps Xamarin.Essentials' MediaPicker behind the callback interface: both methods start either a
 * library pick or a camera capture and hand the pending task to Deliver. Deliver awaits it and
 * reports either a readable stream or a cancellation through the caller's callbacks.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using teltaRo.Core.Common;
using Xamarin.Essentials;

namespace teltaRo.Android.Utilities
{
    public class MvxPictureChooserTask : IMvxPictureChooserTask
    {
        public void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled)
        {
            Deliver(MediaPicker.PickPhotoAsync(), pictureAvailable, assumeCancelled);
        }

        public void TakePicture(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled)
        {
            Deliver(MediaPicker.CapturePhotoAsync(), pictureAvailable, assumeCancelled);
        }

        /// <summary>
        /// async void, so the caller returns before any result arrives and no exception reaches it.
        /// Every exception is caught, and pictureAvailable runs inside the try, so an exception it
        /// throws also ends in assumeCancelled after the stream was delivered.
        /// </summary>
        private async void Deliver(Task<FileResult> pick, Action<Stream> pictureAvailable, Action assumeCancelled)
        {
            try
            {
                var file = await pick;
                // A null result means the user backed out without choosing, and it is answered the
                // same way as a failure.
                if (file == null)
                    assumeCancelled();
                else
                    pictureAvailable(await file.OpenReadAsync());
            }
            catch (Exception)
            {
                assumeCancelled();
            }
        }
    }
}
