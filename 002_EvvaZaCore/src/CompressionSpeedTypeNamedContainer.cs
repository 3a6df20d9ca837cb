/*
 * Gives each CompressionSpeedType value its localized display text by reading the matching
 * resource string. The enum value is wrapped in a NamedContainerBase and is fixed when the
 * container is constructed.
 */
using System;
using EvvaZa.Core.Properties;

namespace EvvaZa.Core
{
    public class CompressionSpeedTypeNamedContainer : NamedContainerBase<CompressionSpeedType>
    {
        public CompressionSpeedTypeNamedContainer(CompressionSpeedType e) : base(e)
        {
        }

        protected override string GetNameFromResources()
        {
            switch (EmbeddedEnum)
            {
                case CompressionSpeedType.VerySlow:
                    return Resources.Very_slow_best_compression;
                case CompressionSpeedType.Slow:
                    return Resources.Slow_good_compression;
                case CompressionSpeedType.Medium:
                    return Resources.Medium_balanced;
                case CompressionSpeedType.Fast:
                    return Resources.Fast_compression;
                case CompressionSpeedType.VeryFast:
                    return Resources.Very_fast_compression;
                case CompressionSpeedType.UltraFast:
                    return Resources.Ultra_fast_compression;
                default:
                    // Any value outside the six listed cases throws, including an integer that is
                    // cast into the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
