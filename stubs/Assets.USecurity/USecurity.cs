// Stand-in for the USecurity plug-in: MD5 hex and Base64 of UTF-8 text.
using System;
using System.Text;

namespace Assets.USecurity
{
    public static class Md5
    {
        public static string ComputeHash(string text) { return Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text))); }
    }

    public static class Base64
    {
        public static string Encode(string text) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)); }
    }
}
