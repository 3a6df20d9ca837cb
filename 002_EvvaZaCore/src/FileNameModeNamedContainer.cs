/*
 * Gives each FileNameMode value its localized display text from resource strings, and throws
 * ArgumentOutOfRangeException for any value other than the two listed cases.
 */
using System;
using EvvaZa.Core.Properties;

namespace EvvaZa.Core
{
    public class FileNameModeNamedContainer : NamedContainerBase<FileNameMode>
    {
        public FileNameModeNamedContainer(FileNameMode e) : base(e)
        {
        }

        protected override string GetNameFromResources()
        {
            switch (EmbeddedEnum)
            {
                case FileNameMode.PrefixDateSuffix:
                    return Resources.Prefix_date_suffix;
                case FileNameMode.FixedName:
                    return Resources.Fixed_name;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
