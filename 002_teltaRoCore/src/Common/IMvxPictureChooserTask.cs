/*
 * Contract for getting a picture from the library or the camera, within given pixel-size and
 * quality limits. The picture arrives as a stream through pictureAvailable.
 */
using System;
using System.IO;

namespace teltaRo.Core.Common
{
    public interface IMvxPictureChooserTask
    {
        void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled);

        void TakePicture(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled);
    }
}
