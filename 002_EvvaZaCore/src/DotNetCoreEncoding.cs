/*
 * Registers the code-pages encoding provider with Encoding so that code-page encodings can be
 * looked up; the InitializeProvidersDone flag, checked inside LockHelper.Enter on LockObject,
 * means later calls skip the registration.
 */
using System.Text;

namespace EvvaZa.Core
{
    public static class DotNetCoreEncoding
    {
        private static bool InitializeProvidersDone = false;
        private static object LockObject = new object();

        public static void InitializeProviders()
        {
            using (LockHelper.Enter(LockObject, true))
            {
                if (!InitializeProvidersDone)
                {
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    // The flag is set only after RegisterProvider returns, so if registration
                    // throws, a later call tries again.
                    InitializeProvidersDone = true;
                }
            }
        }
    }
}
