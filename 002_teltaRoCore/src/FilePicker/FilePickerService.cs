/*
 * Picks a photo, takes a photo or picks any file through Xamarin.Essentials. The chosen file is
 * then read fully into memory as bytes, together with its name and extension. When the picker
 * returns no file, the result is null.
 */
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace teltaRo.Core.FilePicker
{
    public class FilePickerService : IFilePickerService
    {
        public async Task<FilePickerResult> PickImage()
        {
            return await Read(await MediaPicker.PickPhotoAsync());
        }

        public async Task<FilePickerResult> TakeImage(bool saveToAlbum, int maxWidthHeight)
        {
            return await Read(await MediaPicker.CapturePhotoAsync());
        }

        public async Task<FilePickerResult> PickFile()
        {
            return await Read(await Xamarin.Essentials.FilePicker.PickAsync());
        }

        private static async Task<FilePickerResult> Read(FileResult file)
        {
            // A picker that returns no file yields null here rather than an exception.
            if (file == null)
                return null;

            using (var stream = await file.OpenReadAsync())
            using (var memoryStream = new MemoryStream())
            {
                // The whole file is copied into memory, so a large file is held entirely as one
                // byte array.
                await stream.CopyToAsync(memoryStream);
                return new FilePickerResult
                {
                    Bytes = memoryStream.ToArray(),
                    Extension = Path.GetExtension(file.FileName),
                    FileName = file.FileName
                };
            }
        }
    }
}
