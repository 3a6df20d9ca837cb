/*
 * Turns a bound path string into a WPF BitmapImage by resolving web URLs, leading-slash paths and
 * OS paths to absolute URIs. OnImagePrepared fires before loading starts. OnImageLoaded fires with
 * "local" right after initialization, or with "remote" on the dispatcher once the download
 * completes. Any failure returns null, and converting back is not supported.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ValneRa.Converters
{
    public class ImagePathConverter : IValueConverter
    {
        /// <summary>
        /// Receives "local" or "remote" plus the bitmap; for remote images it runs through the
        /// application dispatcher after DownloadCompleted.
        /// </summary>
        public Action<string, BitmapSource> OnImageLoaded { get; set; }
        /// <summary>
        /// Raised for every non-blank path before the URI is built, so it fires even when parsing
        /// later fails.
        /// </summary>
        public Action OnImagePrepared { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string type;

            if (value == null)
                return null;

            var path = value.ToString();
            if (string.IsNullOrWhiteSpace(path))
                return null;
            try
            {
                type = "remote";
                OnImagePrepared?.Invoke();

                Uri uri;
                // The loopback prefix on port 8000 is rewritten to the server host, keeping the
                // rest; a path like "/img/a.png" becomes that host plus "/img/a.png".
                if (path.StartsWith("http://") || path.StartsWith("https://"))
                    uri = new Uri(path.Replace("http://127.0.0.1:8000", "http://203.0.113.10:8000"), UriKind.Absolute);
                else if (path.StartsWith("/"))
                    // app-relative resource
                    uri = new Uri("http://203.0.113.10:8000" + path, UriKind.Absolute);
                else
                {
                    // OS path
                    uri = new Uri(path, UriKind.Absolute);
                    // Anything else must already be absolute, such as a file path; a relative
                    // string makes the Uri constructor throw, and the catch returns null.
                    type = "local";
                }

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = uri;
                // OnLoad decodes the whole image into memory, so the bitmap stops reading its
                // source once loading finishes.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.CreateOptions = BitmapCreateOptions.IgnoreImageCache; // bypass LocalCache/BitmapCache
                bitmap.EndInit();

                // fire custom event after ready
                if (type == "local")
                {
                    // Local sources are treated as ready right after EndInit, so the callback runs
                    // synchronously on the calling thread.
                    OnImageLoaded?.Invoke(type, bitmap);
                }
                else
                {
                    // Remote bitmaps download asynchronously; Invoke marshals the callback onto
                    // the UI dispatcher and blocks until it runs.
                    bitmap.DownloadCompleted += (s, e) =>
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            OnImageLoaded?.Invoke(type, bitmap); // fire custom event after ready
                        });
                    };
                    // A failed download is only logged, so OnImageLoaded never fires for it.
                    bitmap.DownloadFailed += (s, e) =>
                    {
                        Debug.WriteLine("=== download failed:  " + path);
                    };
                }
                return bitmap;

            }
            catch
            {
                // Exceptions such as a malformed URI yield null, so the binding shows no image.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
