using System.Drawing;
using System.Drawing.Imaging;

namespace GreenShot.Configuration
{
    /// <summary>
    /// This static class contains runtime configuration that shouldn't be serialized
    /// </summary>
    abstract public class RuntimeConfig
    {
        // Make sure the supported languages are in the list below (csv)
        public static string[] SupportedLanguages = new string[] { "en-US", "de-DE" };
        /// <summary>
        /// Holds ImageFormat.ToString names such as "Jpeg" rather than file extensions like "jpg",
        /// so lookups must use those names.
        /// </summary>
        public static string[] SupportedImageFormats = new string[] { ImageFormat.Jpeg.ToString(), ImageFormat.Gif.ToString(), ImageFormat.Png.ToString(), ImageFormat.Bmp.ToString() };

        // This value holds the last used region
        public static Rectangle LastCapturedRegion;
    }
}
