/*
 * The default file deletion for temp cleanup, which passes each path straight to File.Delete.
 */
using System.IO;

namespace EvvaZa.Core
{

    internal sealed class TempDirectoryFileDeletion : ITempDirectoryFileDeletion
    {
        public void Delete(string filePath)
        {
            File.Delete(filePath);
        }
    }

}
