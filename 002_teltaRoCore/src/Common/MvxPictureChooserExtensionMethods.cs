/*
 * Wraps the callback-based picture chooser in awaitable methods. Each method creates a
 * TaskCompletionSource and passes its SetResult as the success callback, so awaiting callers get
 * the picture stream.
 */
using System.IO;
using System.Threading.Tasks;

namespace teltaRo.Core.Common
{
    public static class MvxPictureChooserExtensionMethods
    {
        public static Task<Stream> ChoosePictureFromLibraryAsync(this IMvxPictureChooserTask chooser, int maxPixelDimension, int percentQuality)
        {
            var task = new TaskCompletionSource<Stream>();
            // The cancel callback completes the task with null, so callers must check for a null
            // stream.
            chooser.ChoosePictureFromLibrary(maxPixelDimension, percentQuality, task.SetResult, () => task.SetResult(null));

            return task.Task;
        }

        public static Task<Stream> TakePictureAsync(this IMvxPictureChooserTask chooser, int maxPixelDimension, int percentQuality)
        {
            var task = new TaskCompletionSource<Stream>();
            chooser.TakePicture(maxPixelDimension, percentQuality, task.SetResult, () => task.SetResult(null));

            return task.Task;
        }
    }
}
