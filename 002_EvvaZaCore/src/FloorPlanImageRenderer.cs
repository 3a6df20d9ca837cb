/*
 * Draws a floor plan image with camera overlays and returns it encoded as bytes. RenderFloorPlan
 * reads and decodes the image file and draws it onto a white surface of the same pixel size. When
 * asked, it draws each camera in list order: first the view sector, then the name label, then the
 * rounded marker. Camera X and Y are fractions of the image size. A later camera's sector can
 * therefore cover an earlier camera's marker. Marker glyphs come from Material icon SVG path data,
 * parsed once per kind into a static cache shared by all calls. Any failure returns null instead
 * of throwing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Material.Icons;
using SkiaSharp;

namespace EvvaZa.Core;

internal static class FloorPlanImageRenderer
{
    /// <summary>
    /// Icon path data is drawn in a 24×24 coordinate space; DrawMaterialIcon scales from this size
    /// to the target rectangle.
    /// </summary>
    private const float MaterialIconViewBoxSize = 24f;
    /// <summary>
    /// The fill and stroke alphas are applied to the camera's own colour, so the view sector stays
    /// translucent over the plan.
    /// </summary>
    private const byte CameraViewFillAlpha = 64;
    private const byte CameraViewStrokeAlpha = 180;
    private const float CameraViewStrokeThickness = 2f;
    private const float MarkerBorderThickness = 3f;
    private const float MarkerCornerRadius = 48f;
    private const float MarkerMainIconScale = 0.6f;
    private const float MarkerLockIconScale = 0.25f;
    private const float MarkerLockMargin = 5f;
    private const float LabelVerticalMargin = 4f;
    private const float LabelWidthScale = 1.8f;
    private const float LabelMinWidth = 80f;
    private const float LabelMaxWidth = 260f;
    private const float LabelFontScale = 0.18f;
    private const float LabelMinFontSize = 10f;
    private const float LabelMaxFontSize = 18f;
    private const float LabelCornerRadius = 4f;
    private const float LabelBorderThickness = 1f;
    private const float LabelPaddingX = 6f;
    private const float LabelPaddingY = 2f;

    private static readonly SKColor MarkerBorderColor = ParseColorOrDefault("#2B2B2B", SKColors.Black);
    private static readonly SKColor MarkerLockColor = SKColors.Yellow;
    private static readonly SKColor LabelBackgroundColor = new SKColor(255, 255, 255, 220);
    private static readonly SKColor LabelBorderColor = new SKColor(43, 43, 43, 180);
    private static readonly SKColor LabelTextColor = ParseColorOrDefault("#2B2B2B", SKColors.Black);
    /// <summary>
    /// Holds one parsed path per icon kind for the process lifetime. Kinds that failed to parse are
    /// stored as null and are not parsed again.
    /// </summary>
    private static readonly ConcurrentDictionary<MaterialIconKind, SKPath?> IconCache = new();
    private static readonly SKTypeface LabelTypeface = SKTypeface.FromFamilyName("Quicksand") ?? SKTypeface.Default;

    /// <summary>
    /// Returns null for a blank path, a missing file, undecodable data, a surface that cannot be
    /// created or a failed encode. Any exception is also caught and logged, including a null
    /// cameraPositions when includeCameras is true. labelProvider is called once per camera, and
    /// only when cameras are drawn.
    /// </summary>
    public static byte[]? RenderFloorPlan(
        string floorPlanPath,
        IReadOnlyList<CameraPosition> cameraPositions,
        Func<CameraPosition, string> labelProvider,
        bool includeCameras,
        SKEncodedImageFormat imageFormat,
        int quality)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(floorPlanPath) || !File.Exists(floorPlanPath))
            {
                return null;
            }

            var imageBytes = File.ReadAllBytes(floorPlanPath);
            using var inputImage = SKImage.FromEncodedData(imageBytes);
            if (inputImage == null)
            {
                return null;
            }

            using var surface = SKSurface.Create(new SKImageInfo(
                inputImage.Width,
                inputImage.Height,
                SKColorType.Bgra8888,
                SKAlphaType.Premul));
            if (surface == null)
            {
                return null;
            }

            var canvas = surface.Canvas;
            // The white clear shows through any transparent areas of the plan image, so the output
            // has an opaque background.
            canvas.Clear(SKColors.White);
            canvas.DrawImage(inputImage, 0, 0);

            if (includeCameras)
            {
                foreach (var camera in cameraPositions)
                {
                    // Positions are normalised: X = 0.5 on a 2000-pixel-wide image gives x = 1000.
                    var x = (float)(camera.X * inputImage.Width);
                    var y = (float)(camera.Y * inputImage.Height);
                    DrawCameraView(canvas, camera, x, y);
                    DrawCameraLabel(canvas, camera, x, y, labelProvider);
                    DrawCameraMarker(canvas, camera, x, y);
                }
            }

            using var output = surface.Snapshot();
            using var encoded = output.Encode(imageFormat, quality);
            return encoded?.ToArray();
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Debug($"{nameof(FloorPlanImageRenderer)}.{nameof(RenderFloorPlan)} failed: {ex.GetType().Name} - {ex}");
            return null;
        }
    }

    private static void DrawCameraView(SKCanvas canvas, CameraPosition camera, float x, float y)
    {
        // Nothing is drawn if the view is hidden, the range is 0.1 or less, or the camera colour
        // cannot be parsed. This differs from the marker, which falls back to light gray.
        if (!camera.IsCameraViewVisible)
        {
            return;
        }

        var viewRange = (float)Math.Max(0.0, camera.CameraViewRange);
        if (viewRange <= 0.1f)
        {
            return;
        }

        if (!TryParseHexColor(camera.BackgroundColor, out var baseColor))
        {
            return;
        }

        var fillColor = new SKColor(baseColor.Red, baseColor.Green, baseColor.Blue, CameraViewFillAlpha);
        var strokeColor = new SKColor(baseColor.Red, baseColor.Green, baseColor.Blue, CameraViewStrokeAlpha);

        using var fillPaint = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.Fill,
            Color = fillColor
        };
        using var strokePaint = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.Stroke,
            Color = strokeColor,
            StrokeWidth = CameraViewStrokeThickness
        };

        // An angle of at least 359.9 degrees counts as a full circle, and 0.1 or less draws
        // nothing.
        if (camera.CameraViewAngleDegrees >= 359.9)
        {
            canvas.DrawCircle(x, y, viewRange, fillPaint);
            canvas.DrawCircle(x, y, viewRange, strokePaint);
            return;
        }

        if (camera.CameraViewAngleDegrees <= 0.1)
        {
            return;
        }

        var sweepAngle = (float)Math.Clamp(camera.CameraViewAngleDegrees, 0.0, 360.0);
        var halfAngle = sweepAngle / 2f;
        // Rotation is compass-style: 0 points up and angles grow clockwise. The sector starts half
        // the sweep before the facing direction. The sin/cos pair turns that start angle into the
        // first edge point.
        var rotation = (float)(camera.Rotation - halfAngle);
        var radians = DegreesToRadians(rotation);
        var endPoint = new SKPoint(
            x + (viewRange * MathF.Sin(radians)),
            y - (viewRange * MathF.Cos(radians)));
        var rect = new SKRect(x - viewRange, y - viewRange, x + viewRange, y + viewRange);
        // Skia measures arc angles clockwise from the positive x-axis, so 90 is subtracted to
        // convert from the up-based rotation. Example: Rotation 90 with a 60-degree view gives
        // rotation 60, startAngle -30 and sweep 60. The arc spans -30 to 30 around the rightward
        // axis.
        var startAngle = rotation - 90f;

        using var arcPath = new SKPath();
        // Path goes centre, then the first edge, then along the arc, and Close returns it to the
        // centre, forming a pie slice.
        arcPath.MoveTo(x, y);
        arcPath.LineTo(endPoint);
        arcPath.ArcTo(rect, startAngle, sweepAngle, false);
        arcPath.Close();

        canvas.DrawPath(arcPath, fillPaint);
        canvas.DrawPath(arcPath, strokePaint);
    }

    private static void DrawCameraMarker(SKCanvas canvas, CameraPosition camera, float x, float y)
    {
        var markerSize = (float)Math.Max(0.0, camera.IconSize);
        if (markerSize <= 0.1f)
        {
            return;
        }

        if (!TryParseHexColor(camera.BackgroundColor, out var markerColor))
        {
            markerColor = SKColors.LightGray;
        }

        canvas.Save();
        // Translating and rotating the canvas lets the marker be drawn centred on the origin. The
        // main icon and lock badge rotate with the camera. Restore at the end undoes this before
        // the next camera.
        canvas.Translate(x, y);
        canvas.RotateDegrees((float)camera.Rotation);

        var markerRect = new SKRect(-markerSize / 2f, -markerSize / 2f, markerSize / 2f, markerSize / 2f);

        using (var backgroundPaint = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.Fill,
            Color = markerColor
        })
        {
            canvas.DrawRoundRect(markerRect, MarkerCornerRadius, MarkerCornerRadius, backgroundPaint);
        }

        var borderInset = MarkerBorderThickness / 2f;
        var borderRect = markerRect;
        // The stroke is centred on its path, so insetting by half the thickness keeps the border
        // inside the filled rectangle. A thickness of 3 gives an inset of 1.5.
        borderRect.Inflate(-borderInset, -borderInset);
        var borderRadius = Math.Max(0f, MarkerCornerRadius - borderInset);
        using (var borderPaint = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.Stroke,
            Color = MarkerBorderColor,
            StrokeWidth = MarkerBorderThickness
        })
        {
            canvas.DrawRoundRect(borderRect, borderRadius, borderRadius, borderPaint);
        }

        var cameraIconKind = GetCameraIconKind(camera.IconType);
        var iconSize = markerSize * MarkerMainIconScale;
        var iconRect = new SKRect(-iconSize / 2f, -iconSize / 2f, iconSize / 2f, iconSize / 2f);
        DrawMaterialIcon(canvas, cameraIconKind, iconRect, MarkerBorderColor);

        if (camera.IsLocked)
        {
            // Places the lock badge at the marker's lower-right corner in rotated coordinates.
            // Example: marker 40 gives lock size 10 and offset 20 - 5 - 5 = 10, so the badge spans
            // 5 to 15 on both axes.
            var lockIconSize = markerSize * MarkerLockIconScale;
            var offsetX = (markerSize / 2f) - MarkerLockMargin - (lockIconSize / 2f);
            var offsetY = (markerSize / 2f) - MarkerLockMargin - (lockIconSize / 2f);
            var lockRect = new SKRect(
                offsetX - lockIconSize / 2f,
                offsetY - lockIconSize / 2f,
                offsetX + lockIconSize / 2f,
                offsetY + lockIconSize / 2f);
            DrawMaterialIcon(canvas, MaterialIconKind.Lock, lockRect, MarkerLockColor);
        }

        canvas.Restore();
    }

    private static void DrawCameraLabel(SKCanvas canvas, CameraPosition camera, float x, float y, Func<CameraPosition, string> labelProvider)
    {
        var label = labelProvider(camera);
        if (string.IsNullOrWhiteSpace(label))
        {
            return;
        }

        var iconSize = (float)Math.Max(0.0, camera.IconSize);
        // Label width and font size grow with marker size but are clamped. Icon size 40 gives
        // width 72, raised to 80, and font 7.2, raised to 10. Icon size 200 gives 360, lowered to
        // 260, and 36, lowered to 18.
        var labelWidth = Math.Clamp(iconSize * LabelWidthScale, LabelMinWidth, LabelMaxWidth);
        var fontSize = Math.Clamp(iconSize * LabelFontScale, LabelMinFontSize, LabelMaxFontSize);
        using var font = new SKFont(LabelTypeface, fontSize);
        var maxTextWidth = Math.Max(0f, labelWidth - (LabelPaddingX * 2f));
        var displayLabel = TrimTextToFit(label, maxTextWidth, font);
        if (string.IsNullOrWhiteSpace(displayLabel))
        {
            return;
        }

        var metrics = font.Metrics;
        var labelHeight = (metrics.Descent - metrics.Ascent) + (LabelPaddingY * 2f);
        // The label sits below the marker's unrotated square, offset by half the icon size plus a
        // margin. It is drawn outside the marker's rotation, so it always stays horizontal.
        var labelBounds = new SKRect(
            x - (labelWidth / 2f),
            y + (iconSize / 2f) + LabelVerticalMargin,
            x + (labelWidth / 2f),
            y + (iconSize / 2f) + LabelVerticalMargin + labelHeight);

        using (var backgroundPaint = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.Fill,
            Color = LabelBackgroundColor
        })
        {
            canvas.DrawRoundRect(labelBounds, LabelCornerRadius, LabelCornerRadius, backgroundPaint);
        }

        var borderInset = LabelBorderThickness / 2f;
        var borderRect = labelBounds;
        borderRect.Inflate(-borderInset, -borderInset);
        var borderRadius = Math.Max(0f, LabelCornerRadius - borderInset);
        using (var borderPaint = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.Stroke,
            Color = LabelBorderColor,
            StrokeWidth = LabelBorderThickness
        })
        {
            canvas.DrawRoundRect(borderRect, borderRadius, borderRadius, borderPaint);
        }

        using (var textPaint = new SKPaint
        {
            IsAntialias = true,
            Color = LabelTextColor
        })
        {
            canvas.DrawText(
                displayLabel,
                x,
                labelBounds.Top + LabelPaddingY - metrics.Ascent,
                SKTextAlign.Center,
                font,
                textPaint);
        }
    }

    private static void DrawMaterialIcon(SKCanvas canvas, MaterialIconKind kind, SKRect targetRect, SKColor color)
    {
        var path = GetIconPath(kind);
        if (path == null)
        {
            return;
        }

        // Uses the smaller side and anchors at the top-left corner, so a non-square rectangle gets
        // a square icon at its top-left. Example: a 24-pixel square gives scale 1.
        var size = Math.Min(targetRect.Width, targetRect.Height);
        if (size <= 0.1f)
        {
            return;
        }

        using var paint = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.Fill,
            Color = color
        };

        canvas.Save();
        canvas.Translate(targetRect.Left, targetRect.Top);
        var scale = size / MaterialIconViewBoxSize;
        canvas.Scale(scale, scale);
        canvas.DrawPath(path, paint);
        canvas.Restore();
    }

    private static SKPath? GetIconPath(MaterialIconKind kind)
    {
        // GetOrAdd stores whatever the factory returns, including null. Under concurrent first use
        // the factory may run more than once, and only one result is kept.
        return IconCache.GetOrAdd(kind, k =>
        {
            try
            {
                var data = MaterialIconDataProvider.GetData(k);
                if (string.IsNullOrWhiteSpace(data))
                {
                    return null;
                }
                return SKPath.ParseSvgPathData(data);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{nameof(FloorPlanImageRenderer)}.{nameof(GetIconPath)} failed for {k}: {ex.GetType().Name} - {ex}");
                return null;
            }
        });
    }

    /// <summary>
    /// Any icon type not listed falls back to the camera glyph.
    /// </summary>
    private static MaterialIconKind GetCameraIconKind(CameraIconType type)
    {
        return type switch
        {
            CameraIconType.Camera => MaterialIconKind.Camera,
            CameraIconType.Cctv => MaterialIconKind.Cctv,
            CameraIconType.Webcam => MaterialIconKind.Webcam,
            _ => MaterialIconKind.Camera
        };
    }

    private static string TrimTextToFit(string text, float maxWidth, SKFont font)
    {
        if (maxWidth <= 0.1f)
        {
            return string.Empty;
        }

        if (font.MeasureText(text) <= maxWidth)
        {
            return text;
        }

        // If even the ellipsis alone is wider than the space, nothing is shown.
        var ellipsisWidth = font.MeasureText("…");
        if (ellipsisWidth > maxWidth)
        {
            return string.Empty;
        }

        // Tries prefixes from longest to shortest and returns the first that fits with an ellipsis
        // appended. This can measure the text up to Length + 1 times.
        for (var i = text.Length; i >= 0; i--)
        {
            var candidate = text[..i];
            var width = font.MeasureText(candidate) + ellipsisWidth;
            if (width <= maxWidth)
            {
                return candidate + "…";
            }
        }

        return "…";
    }

    private static float DegreesToRadians(float degrees)
    {
        return degrees * (MathF.PI / 180f);
    }

    private static bool TryParseHexColor(string? hexColor, out SKColor color)
    {
        color = SKColors.Transparent;
        if (string.IsNullOrWhiteSpace(hexColor))
        {
            return false;
        }

        // Accepts an optional leading '#' and surrounding whitespace. Six hex digits are read as
        // RRGGBB and made opaque. Eight are read as AARRGGBB, so "#80FF0000" gives alpha 0x80 and
        // red 0xFF. Any other length, or non-hex digits, returns false and leaves color
        // transparent.
        var candidate = hexColor.Trim();
        if (candidate.StartsWith("#", StringComparison.Ordinal))
        {
            candidate = candidate[1..];
        }

        if (candidate.Length == 6)
        {
            if (!uint.TryParse(candidate, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                return false;
            }

            var red = (byte)((value >> 16) & 0xFF);
            var green = (byte)((value >> 8) & 0xFF);
            var blue = (byte)(value & 0xFF);
            color = new SKColor(red, green, blue, 0xFF);
            return true;
        }

        if (candidate.Length == 8)
        {
            if (!uint.TryParse(candidate, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                return false;
            }

            var red = (byte)((value >> 16) & 0xFF);
            var green = (byte)((value >> 8) & 0xFF);
            var blue = (byte)(value & 0xFF);
            var alpha = (byte)((value >> 24) & 0xFF);
            color = new SKColor(red, green, blue, alpha);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Used by the static colour fields, so a string that cannot be parsed yields the fallback
    /// instead of failing type initialisation.
    /// </summary>
    private static SKColor ParseColorOrDefault(string? hexColor, SKColor fallback)
    {
        return TryParseHexColor(hexColor, out var color) ? color : fallback;
    }
}
