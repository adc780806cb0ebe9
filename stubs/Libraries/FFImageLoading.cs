// Stand-in for FFImageLoading (the platform-independent part: ImageService and the fluent TaskParameter that describes a load).
// The Android host applies a TaskParameter to a view (the `Into(ImageView)` extension, namespace FFImageLoading) and owns the views.
// Nothing is drawn, so a load keeps only its source: placeholders, retries, down-sampling and transformations are taken and
// dropped. Loads finish at once and nothing is cached here, so there is no work to cancel and no cache entry to drop.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using FFImageLoading.Work;

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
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
    }

    public class TaskParameter
    {
        public ImageSource Source { get; set; }

        public string Path { get; set; }

        public TaskParameter LoadingPlaceholder(string path, ImageSource source = ImageSource.Filepath) => this;

        public TaskParameter ErrorPlaceholder(string path, ImageSource source = ImageSource.Filepath) => this;

        public TaskParameter Retry(int retryCount, int millisecondDelay) => this;

        public TaskParameter DownSample(int width = 0, int height = 0) => this;

        public TaskParameter DownSampleInDip(int width = 0, int height = 0) => this;

        public TaskParameter Transform(ITransformation transformation) => this;
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }
}

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public TaskParameter LoadUrl(string url) => new TaskParameter { Source = ImageSource.Url, Path = url };

        public TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream) => new TaskParameter { Source = ImageSource.Stream };

        public void CancelWorkForView(object view)
        {
        }

        public Task InvalidateCacheEntryAsync(string key, CacheType cacheType, bool removeSimilar = false) => Task.CompletedTask;
    }
}
