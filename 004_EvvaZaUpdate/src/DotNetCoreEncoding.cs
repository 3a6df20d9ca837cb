/*
 * Registers the code-pages encoding provider so legacy code page encodings can be obtained through
 * Encoding.GetEncoding; the lock and the flag make repeated or concurrent calls register it only
 * once.
 */
using System.Text;

namespace EvvaZa.Update
{
    public static class DotNetCoreEncoding
    {
        private static bool InitializeProvidersDone = false;
        private static object LockObject = new object();

        public static void InitializeProviders()
        {
            using (LockHelper.Enter(LockObject))
            {
                if (InitializeProvidersDone == false)
                {
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    InitializeProvidersDone = true;
                }
            }
        }
    }
}
