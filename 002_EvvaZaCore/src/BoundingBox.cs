/*
 * Rectangle given by X and Y plus Width and Height, all stored as doubles.
 */
namespace EvvaZa.Core;

public class BoundingBox
{
  public double X { get; set; }

  public double Y { get; set; }

  public double Width { get; set; }

  public double Height { get; set; }
}
