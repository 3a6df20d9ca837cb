/*
 * Turns a relative pan, tilt and zoom request into at most two RelativeMove calls on the
 * controller: one that carries pan and tilt together, and one for zoom. Pan and tilt are given in
 * degrees, divided by 180 and clamped to -1..1. Zoom steps are divided by 10 and sent as a speed,
 * while their sign picks ZoomIn or ZoomOut. Describe shows the same scaling as whole percentages.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public class PtzActionRelativeMove : APtzAction
{
  public PtzActionRelativeMove(float panDegrees, float tiltDegrees, int? zoomSteps, float speed)
  {
    PanDegrees = panDegrees;
    TiltDegrees = tiltDegrees;
    ZoomSteps = zoomSteps;
    Speed = speed;
  }

  /// <summary>
  /// Keeps the given identifier; Duplicate calls it with a fresh Guid so the copy does not share
  /// identity with the source.
  /// </summary>
  private PtzActionRelativeMove(Guid identifier, float panDegrees, float tiltDegrees, int? zoomSteps, float speed) : base(identifier)
  {
    PanDegrees = panDegrees;
    TiltDegrees = tiltDegrees;
    ZoomSteps = zoomSteps;
    Speed = speed;
  }

  public override string DisplayName => "RelativeMove";

  public float PanDegrees { get; set; }

  public float TiltDegrees { get; set; }

  public int? ZoomSteps { get; set; }

  public float Speed { get; set; }

  protected override async Task ExecuteCoreAsync(IPtzController controller, CancellationToken cancellationToken)
  {
    // Both angles within float.Epsilon of zero count as no translation, so a zoom-only action
    // sends only the zoom call.
    if (Math.Abs(PanDegrees) > float.Epsilon || Math.Abs(TiltDegrees) > float.Epsilon)
    {
      var direction = ResolveDirection(PanDegrees, TiltDegrees);
      // Example: 90 degrees gives 0.5; 270 degrees gives 1.5, which is clamped to 1.
      var translationPan = ClampRelative(PanDegrees / 180f);
      var translationTilt = ClampRelative(TiltDegrees / 180f);
      // Speed is clamped to -1..1 but not rescaled.
      var speed = ClampRelative(Speed);
      Logging.Debug($"[PTZ Sequence] RelativeMove translation - direction: {direction}, pan: {translationPan.ToStringInvariant()}, tilt: {translationTilt.ToStringInvariant()}, speed: {speed.ToStringInvariant()}");
      await controller.RelativeMove(direction, translationPan, translationTilt, speed).ConfigureAwait(false);
    }

    // A null or zero ZoomSteps sends no zoom call.
    if (ZoomSteps is { } zoomValue && zoomValue != 0)
    {
      var zoomDirection = zoomValue > 0 ? PtzDirection.ZoomIn : PtzDirection.ZoomOut;
      // Example: 3 steps gives speed 0.3; 15 or -15 steps gives 1. Pan and tilt are sent as 0
      // because the zoom direction alone carries the sign.
      var zoomSpeed = ClampRelative(Math.Abs(zoomValue) / 10f);
      Logging.Debug($"[PTZ Sequence] RelativeMove zoom - direction: {zoomDirection}, relative speed: {zoomSpeed.ToStringInvariant()}");
      await controller.RelativeMove(zoomDirection, 0f, 0f, zoomSpeed).ConfigureAwait(false);
    }
  }

  public override IPtzAction Duplicate()
  {
    return new PtzActionRelativeMove(Guid.NewGuid(), PanDegrees, TiltDegrees, ZoomSteps, Speed);
  }

  public override string Describe(CultureInfo culture)
  {
    var zoomPercent = ZoomSteps is { } value && value != 0 ? $", zoom {ConvertZoomStepsToPercent(value)}%" : string.Empty;
    return string.Format(
      CultureInfo.InvariantCulture,
      "Horizontal angle (left/right): {0}%, Vertical angle (up/down): {1}%{2}",
      ConvertDegreesToPercent(PanDegrees),
      ConvertDegreesToPercent(TiltDegrees),
      zoomPercent);
  }

  private static int ConvertDegreesToPercent(float value)
  {
    // Example: 45 degrees gives 0.25, which becomes 25; 200 degrees is clamped to 1 and becomes
    // 100.
    return (int)Math.Round(Math.Clamp(value / 180f, -1f, 1f) * 100f, MidpointRounding.AwayFromZero);
  }

  private static int ConvertZoomStepsToPercent(int value)
  {
    return (int)Math.Round(Math.Clamp(value / 10f, -1f, 1f) * 100f, MidpointRounding.AwayFromZero);
  }

  private static float ClampRelative(float value)
  {
    return Math.Clamp(value, -1f, 1f);
  }

  private static PtzDirection ResolveDirection(float pan, float tilt)
  {
    string horizontal;
    if (pan > 0f)
    {
      horizontal = "Right";
    }
    else if (pan < 0f)
    {
      horizontal = "Left";
    }
    else
    {
      horizontal = string.Empty;
    }

    string vertical;
    if (tilt > 0f)
    {
      vertical = "Up";
    }
    else if (tilt < 0f)
    {
      vertical = "Down";
    }
    else
    {
      vertical = string.Empty;
    }

    // The vertical part comes first. For example, pan 10 and tilt -5 give "DownRight", which is
    // parsed case-insensitively; any text that matches no PtzDirection member falls back to Up.
    var composite = vertical + horizontal;
    if (string.IsNullOrWhiteSpace(composite))
    {
      return PtzDirection.Up;
    }

    return Enum.TryParse(composite, true, out PtzDirection direction) ? direction : PtzDirection.Up;
  }

}
