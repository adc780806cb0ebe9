// Stand-in for FFImageLoading (the platform-independent part: ImageService and the fluent TaskParameter that describes a load).
// The Android host applies a TaskParameter to a view (the `Into(ImageView)` extension, namespace FFImageLoading) and owns the views.
// Loads finish at once and nothing is cached here (the device shows an image by its source), so there is no work to cancel and
// no cache entry to drop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using FFImageLoading.Work;

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All
    }
}

namespace FFImageLoading.Work
{
    public enum ImageSource
    {
        Filepath,
        Url,
        ApplicationBundle,
        CompiledResource,
        EmbeddedResource,
        Stream
    }

    public interface ITransformation
    {
        string Key { get; }
    }

    public class TaskParameter
    {
        public ImageSource Source { get; set; }

        public string Path { get; set; }

        public Func<CancellationToken, Task<Stream>> Stream { get; set; }

        public string LoadingPlaceholderPath { get; private set; }

        public ImageSource LoadingPlaceholderSource { get; private set; }

        public string ErrorPlaceholderPath { get; private set; }

        public ImageSource ErrorPlaceholderSource { get; private set; }

        public int RetryCount { get; private set; }

        public int RetryDelayInMs { get; private set; }

        public Tuple<int, int> DownSampleSize { get; private set; }

        public bool DownSampleUseDipUnits { get; private set; }

        public List<ITransformation> Transformations { get; } = new List<ITransformation>();

        public TaskParameter LoadingPlaceholder(string path, ImageSource source = ImageSource.Filepath)
        {
            LoadingPlaceholderPath = path;
            LoadingPlaceholderSource = source;
            return this;
        }

        public TaskParameter ErrorPlaceholder(string path, ImageSource source = ImageSource.Filepath)
        {
            ErrorPlaceholderPath = path;
            ErrorPlaceholderSource = source;
            return this;
        }

        public TaskParameter Retry(int retryCount, int millisecondDelay)
        {
            RetryCount = retryCount;
            RetryDelayInMs = millisecondDelay;
            return this;
        }

        public TaskParameter DownSample(int width = 0, int height = 0) => DownSampleAs(width, height, false);

        public TaskParameter DownSampleInDip(int width = 0, int height = 0) => DownSampleAs(width, height, true);

        public TaskParameter Transform(ITransformation transformation)
        {
            Transformations.Add(transformation);
            return this;
        }

        private TaskParameter DownSampleAs(int width, int height, bool dip)
        {
            DownSampleSize = Tuple.Create(width, height);
            DownSampleUseDipUnits = dip;
            return this;
        }
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        public string Key => "CircleTransformation";
    }
}

namespace FFImageLoading
{
    public interface IImageService
    {
        TaskParameter LoadUrl(string url);
        TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream);
        void CancelWorkForView(object view);
        Task InvalidateCacheEntryAsync(string key, CacheType cacheType, bool removeSimilar = false);
    }

    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        public TaskParameter LoadUrl(string url) => new TaskParameter { Source = ImageSource.Url, Path = url };

        public TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream) => new TaskParameter { Source = ImageSource.Stream, Stream = stream };

        public void CancelWorkForView(object view)
        {
        }

        public Task InvalidateCacheEntryAsync(string key, CacheType cacheType, bool removeSimilar = false) => Task.CompletedTask;
    }
}
