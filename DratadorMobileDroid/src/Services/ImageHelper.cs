using System.IO;

namespace Dratador.Mobile.Droid.Services
{
    public static class ImageHelper
    {
        /// <summary>The file's bytes (the callers send them as base64), or null where there is no such file.</summary>
        public static byte[] ImageToBinary(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            return File.ReadAllBytes(path);
        }
    }
}
