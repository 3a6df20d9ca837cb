/*
 * Lists the supported UI languages as two-letter codes paired with display names, and pulls the
 * code back out of such a pair.
 */
using System.Collections.Generic;
using System.Globalization;

namespace EvvaZa.Core
{
    public static class LanguageHandler
    {
        public enum Languages
        {
            ar = 0,
            bg = 1,
            cs = 2,
            da = 3,
            de = 4,
            es = 5,
            el = 6,
            en = 7,
            et = 8,
            fi = 9,
            fr = 10,
            he = 11,
            hu = 12,
            id = 13,
            it = 14,
            ja = 15,
            ko = 16,
            lt = 17,
            lv = 18,
            nb = 19,
            nl = 20,
            pl = 21,
            pt = 22,
            ro = 23,
            ru = 24,
            sk = 25,
            sl = 26,
            sv = 27,
            tr = 28,
            uk = 29,
            vi = 30,
            zh = 31
        }

        public static IEnumerable<string> GetLanguageCodesWithNames()
        {
            // Enum.GetValues returns the members in ascending numeric order, so the list follows
            // the numbers assigned above.
            foreach (Languages languageCode in System.Enum.GetValues(typeof(Languages)))
            {
                var code = System.Enum.GetName(typeof(Languages), languageCode);
                if (code != null)
                {
                    // Each member name is used as a culture name; DisplayName follows the current
                    // UI culture, giving for example "de: German" under English.
                    yield return code + ": " + new CultureInfo(code).DisplayName;
                }
            }
        }

        public static string GetLanguageCode(string languageCodeWithName)
        {
            // Takes the first two characters, which matches every member of Languages; input
            // shorter than two characters throws ArgumentOutOfRangeException.
            return languageCodeWithName.Substring(0, 2);
        }
    }
}
