/*
 * Builds a bitmap for a multi-binding from a template name and an optional image path. A
 * recognized template name wins over the path. Template names map to packaged asset URIs;
 * otherwise the path itself must be an absolute URI. OnImagePrepared fires before loading, and
 * OnImageLoaded fires with "local" at once or with "remote" on the dispatcher after the download.
 * Failures return null.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ValneRa.Converters
{
    public class TemplateToImageMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// The type string is "remote" only for http or https paths; pack URIs and file paths
        /// report "local".
        /// </summary>
        public Action<string, BitmapSource> OnImageLoaded { get; set; }
        /// <summary>
        /// Fires for every non-empty resolved path, before the URI is parsed.
        /// </summary>
        public Action OnImagePrepared { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // first value: Template, second: optional image path
            var template = values[0];
            // The array must hold at least two entries, since both indexes are read before the try
            // block.
            var path = values[1]?.ToString();

            // Matching uses ToString, so a WeatherTemplate value or its name both map; any other
            // value yields null and defers to the path.
            string? templatePath= template?.ToString() switch
            {
                "Black" =>   "pack://application:,,,/Assets/black_template.png",
                "Grey" =>   "pack://application:,,,/Assets/grey_template.png",
                "White" =>   "pack://application:,,,/Assets/white_template.png",
                "Transparent" =>   "pack://application:,,,/Assets/transparent_template.png",
                _ => null
            };

            // Example: template "Grey" with a web path loads the grey asset, while an unmatched
            // template with a null path returns null.
            var resolvedPath = templatePath ?? path;

            if (string.IsNullOrEmpty(resolvedPath))
                return null;

            var type = "remote";
            if (!(resolvedPath.StartsWith("http://") || resolvedPath.StartsWith("https://"))) type = "local";

            OnImagePrepared?.Invoke();

            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // No host rewriting happens here, unlike ImagePathConverter; a relative path
                // throws and the catch returns null.
                bitmap.UriSource = new Uri(resolvedPath, UriKind.Absolute);
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.CreateOptions = BitmapCreateOptions.IgnoreImageCache; // bypass LocalCache/BitmapCache
                bitmap.EndInit();

                if (type == "local")
                {
                    // Pack resources and files are treated as ready right after EndInit, so the
                    // callback runs synchronously.
                    OnImageLoaded?.Invoke(type, bitmap); // fire custom event after ready
                }
                else
                {
                    // The download is asynchronous; Invoke runs the callback on the UI dispatcher
                    // and blocks until it completes.
                    bitmap.DownloadCompleted += (s, e) =>
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            OnImageLoaded?.Invoke(type, bitmap); // fire custom event after ready
                        });
                    };
                    bitmap.DownloadFailed += (s, e) =>
                    {
                        // Reached only when no template matched, so path equals the resolved URI
                        // here.
                        Debug.WriteLine("=== download failed:  " + path);
                    };
                }

                return bitmap;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returning null means nothing is written back to the sources.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // one-way binding only
            return null;
        }
    }
}
