/*
 * Averages per-class scores across the frames of a flat, frame-major array, where frame f's score
 * for class i sits at index f times numClasses plus i.
 */
namespace EvvaZa.Core;

public static class AudioInferenceScoreHelper
{
    public static float[] MeanAcrossFrames(float[] flatScores, int numClasses)
    {
        if (numClasses <= 0) return Array.Empty<float>();
        if (flatScores.Length == 0) return new float[numClasses];
        
        // An array no longer than one frame is treated as a single frame, padded with zeros up to
        // numClasses.
        if (flatScores.Length <= numClasses)
        {
            var single = new float[numClasses];
            Array.Copy(flatScores, single, Math.Min(flatScores.Length, numClasses));
            return single;
        }

        // Integer division drops a trailing partial frame, so 25 scores with 10 classes give 2
        // frames and the last 5 values are ignored. With 2 classes, the scores 0.2, 0.4, 0.6, 0.8
        // average to 0.4 and 0.6.
        var numFrames = flatScores.Length / numClasses;
        if (numFrames <= 0) return new float[numClasses];

        var result = new float[numClasses];
        for (var frame = 0; frame < numFrames; frame++)
        {
            var offset = frame * numClasses;
            for (var i = 0; i < numClasses; i++)
            {
                result[i] += flatScores[offset + i];
            }
        }

        for (var i = 0; i < numClasses; i++)
        {
            result[i] /= numFrames;
        }
        
        return result;
    }
}
