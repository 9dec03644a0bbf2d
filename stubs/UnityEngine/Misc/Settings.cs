// Part of the Unity engine stand-in: global settings (UnityEngine.RenderSettings, SystemInfo).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class SystemInfo
    {
        private static string s_Id;

        // Stable for this machine: a hash of the machine and user names.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id != null) return s_Id;
                var hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                var sb = new StringBuilder();
                foreach (var b in hash) sb.Append(b.ToString("x2"));
                return s_Id = sb.ToString();
            }
        }

        public static string deviceModel => Environment.OSVersion.Platform + " " + (Environment.Is64BitOperatingSystem ? "x86_64" : "x86");
        public static string operatingSystem => Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " 64bit" : "");
    }
}
