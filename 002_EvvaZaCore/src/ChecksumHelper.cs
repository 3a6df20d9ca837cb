using System.Security.Cryptography;
using System.Text;

namespace EvvaZa.Core;

/// <summary>
/// MD5 checksums as upper-case hex strings; callers pick the case they compare in.
/// </summary>
public static class ChecksumHelper
{
    public static string GetCalculatedMD5(string text)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }

    public static string GetCalculatedMD5HashFromFile(string filePath)
    {
        using var stream = File.OpenRead(filePath);
        return Convert.ToHexString(MD5.HashData(stream));
    }
}
