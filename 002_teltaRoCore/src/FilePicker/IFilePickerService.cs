/*
 * Contract for picking or taking an image and for picking a file. Each call yields the file's
 * bytes, extension and name.
 */
using System.Threading.Tasks;

namespace teltaRo.Core.FilePicker
{
    public interface IFilePickerService
    {
        Task<FilePickerResult> PickImage();

        Task<FilePickerResult> TakeImage(bool saveToAlbum, int maxWidthHeight);

        Task<FilePickerResult> PickFile();
    }

    public class FilePickerResult
    {
        public byte[] Bytes { get; set; }
        public string Extension { get; set; }
        public string FileName { get; set; }
    }
}
