// Stand-in for FFImageLoading (image loading for Android): compile shapes only, no behaviour.
using FFImageLoading.Work;

namespace FFImageLoading
{
    public interface IImageService
    {
        TaskParameter LoadUrl(string url);
    }
    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();
        public TaskParameter LoadUrl(string url) => new TaskParameter();
    }
}

namespace FFImageLoading.Work
{
    public enum ImageSource { Filepath, Url }
    public class TaskParameter
    {
        public TaskParameter LoadingPlaceholder(string path, ImageSource source) => this;
        public TaskParameter ErrorPlaceholder(string path, ImageSource source) => this;
        public TaskParameter Retry(int retryCount, int millisecondDelay) => this;
        public TaskParameter DownSample(int width = 0, int height = 0) => this;
        public IScheduledWork Into(Android.Widget.ImageView imageView) => null;
    }
    public interface IScheduledWork { void Cancel(); }
}

namespace FFImageLoading.Views { internal static class Placeholder { } }
namespace FFImageLoading.Config { internal static class Placeholder { } }
namespace FFImageLoading.Extensions { internal static class Placeholder { } }
