// Part of the Unity engine stand-in: global settings (UnityEngine.RenderSettings, SystemInfo).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
        public static Material skybox { get; set; }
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

        public static string deviceName => Environment.MachineName;
        public static string deviceModel => Environment.OSVersion.Platform + " " + (Environment.Is64BitOperatingSystem ? "x86_64" : "x86");
        public static string operatingSystem => Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " 64bit" : "");
        public static int processorCount => Environment.ProcessorCount;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static string graphicsDeviceName => "Null Device";
        public static int graphicsMemorySize => 0;
        public static bool supportsVibration => false;
    }
}
