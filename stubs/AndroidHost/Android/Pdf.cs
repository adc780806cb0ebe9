// Stand-in for Android.Graphics.Pdf.PdfRenderer (Mono.Android) and what opens its file (Android.OS.ParcelFileDescriptor,
// Java.IO.File): the renderer reads the PDF file and finds its pages and their sizes; a page renders into a bitmap, where
// nothing is drawn.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.OS;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}

namespace Android.OS
{
    public enum ParcelFileMode
    {
        ReadOnly = 268435456
    }

    public sealed class ParcelFileDescriptor : Java.Lang.Object
    {
        private ParcelFileDescriptor(string path)
        {
            Path = path;
        }

        internal string Path { get; }

        public static ParcelFileDescriptor Open(Java.IO.File file, ParcelFileMode mode) =>
            System.IO.File.Exists(file.Path) ? new ParcelFileDescriptor(file.Path) : throw new FileNotFoundException(file.Path);

        /// <summary>
        /// Nothing is released here, as this descriptor holds no open file; on Android, Close
        /// closes the descriptor.
        /// </summary>
        public void Close()
        {
        }
    }
}

namespace Android.Graphics
{
    public class Rect : Java.Lang.Object
    {
    }

    public class Matrix : Java.Lang.Object
    {
    }
}

namespace Android.Graphics.Pdf
{
    public enum PdfRenderMode
    {
        ForDisplay = 1,
        ForPrint = 2
    }

    public sealed class PdfRenderer : Java.Lang.Object
    {
        private readonly Page[] _pages;

        // Each page object's own MediaBox gives its size in points; US Letter when it has none.
        public PdfRenderer(ParcelFileDescriptor input)
        {
            string text;
            using (var file = new FileStream(input.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(file, Encoding.Latin1))
                text = reader.ReadToEnd();
            if (!text.StartsWith("%PDF-"))
                throw new IOException("file not in PDF format or corrupted");
            _pages = Regex.Matches(text, @"/Type\s*/Page\b(?:(?!endobj).)*", RegexOptions.Singleline).Select(page =>
            {
                var box = Regex.Match(page.Value, @"/MediaBox\s*\[\s*(\S+)\s+(\S+)\s+(\S+)\s+(\S+)\s*\]");
                double Number(int group) => double.Parse(box.Groups[group].Value, CultureInfo.InvariantCulture);
                return box.Success ? new Page((int)(Number(3) - Number(1)), (int)(Number(4) - Number(2))) : new Page(612, 792);
            }).ToArray();
        }

        public int PageCount => _pages.Length;

        /// <summary>
        /// Each call returns the same stored page, and a page left open does not stop another from
        /// opening, unlike Android, which throws IllegalStateException while a page is open.
        /// </summary>
        public Page OpenPage(int index) => index >= 0 && index < _pages.Length ? _pages[index] : throw new ArgumentException("Invalid page index");

        public void Close()
        {
        }

        public sealed class Page : Java.Lang.Object
        {
            internal Page(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; }

            public int Height { get; }

            public void Render(Bitmap destination, Rect destClip, Matrix transform, PdfRenderMode renderMode)
            {
            }

            public void Close()
            {
            }
        }
    }
}
