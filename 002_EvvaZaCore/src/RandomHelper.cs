/*
 * Shares one Random instance across callers; GetRandomInt returns its next non-negative int.
 */
namespace EvvaZa.Core
{
    public static class RandomHelper
    {
        public static Random StaticRandomInstance = new Random();

        public static int GetRandomInt()
        {
            return StaticRandomInstance.Next();
        }
    }
}
