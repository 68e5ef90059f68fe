// Stand-in for the Android device side of the native bridge (Java class com.ixvevia.ane.NAPI): the static methods
// NativeExtension calls through AndroidJavaClass.CallStatic, answered from this machine where it can. Each call is logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace com.ixvevia.ane
{
    public static class NAPI
    {
        public static readonly List<string> calls = new List<string>(); // "method(arg, ...)" per call, host-readable
        public static readonly Dictionary<string, string> metaData = new Dictionary<string, string>(); // manifest meta-data, host-set
        public static bool notch; // host-set: whether the screen has a cutout
        public static bool moviePlaying;
        static AndroidJavaProxy movieListener;
        static string movieFile;

        static NAPI()
        {
            EngineHost.onReset += () =>
            {
                calls.Clear();
                metaData.Clear();
                notch = moviePlaying = false;
                movieListener = null;
            };
        }

        static void Log(string method, params object[] args)
        {
            calls.Add(method + "(" + string.Join(", ", args) + ")");
        }

        // The movie cannot be shown here: it ends on the first frame after it starts, and the listener hears so.
        public static void playMovie(string fileName, bool canSkip, AndroidJavaProxy listener)
        {
            Log("playMovie", fileName, canSkip);
            moviePlaying = true;
            movieListener = listener;
            movieFile = fileName;
            GameObject go = new GameObject("~MoviePlayer");
            go.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(go);
            go.AddComponent<MoviePlayer>();
        }

        sealed class MoviePlayer : MonoBehaviour
        {
            float start;

            void Awake()
            {
                start = Time.unscaledTime;
            }

            void Update()
            {
                if (Time.unscaledTime <= start)
                    return;
                Destroy(gameObject);
                if (!moviePlaying)
                    return;
                moviePlaying = false;
                AndroidJavaProxy l = movieListener;
                movieListener = null;
                if (l != null)
                    l.Invoke("callback", new object[] { movieFile });
            }
        }

        public static bool isMoviePlaying() { return moviePlaying; }

        public static void copyTextToClipboard(string text)
        {
            Log("copyTextToClipboard", text);
            GUIUtility.systemCopyBuffer = text;
        }

        public static string getTextFromClipboard() { return GUIUtility.systemCopyBuffer; }

        public static void jumpToApp(string androidUri, string webUrl) { Log("jumpToApp", androidUri, webUrl); }
        public static void restartApplication() { Log("restartApplication"); }
        public static void checkPermission(string permission, string failText) { Log("checkPermission", permission, failText); }
        public static void reportGEvent(string key, string info) { Log("reportGEvent", key, info); }
        public static void shareImageWithSystem(string path, string title) { Log("shareImageWithSystem", path, title); }

        // No QQ app on this machine to take the request.
        public static bool joinQQGroup(string key)
        {
            Log("joinQQGroup", key);
            return false;
        }

        public static bool installApp(string path)
        {
            Log("installApp", path);
            return File.Exists(path);
        }

        public static string getSimOperatorName() { return ""; } // no SIM card here
        public static bool hasNotch() { return notch; }
        public static string getCachePath() { return Path.GetTempPath(); }

        public static string getMetaDataValue(string key)
        {
            string v;
            return metaData.TryGetValue(key, out v) ? v : null;
        }

        public static bool isExistObb()
        {
            string dir = Application.persistentDataPath;
            return Directory.Exists(dir) && Directory.GetFiles(dir, "*.obb").Length > 0;
        }

        public static int getDiskFreeSizeMB()
        {
            string dir = Application.persistentDataPath;
            // Gives the free space on the drive holding the persistent data folder, or the working
            // folder when that folder is missing, in whole megabytes rounded down; for example,
            // 1,610,612,736 bytes free gives 1536.
            return (int)(new DriveInfo(Directory.Exists(dir) ? dir : Environment.CurrentDirectory).AvailableFreeSpace / (1024 * 1024));
        }

        // Java's Locale gives "" for the root (invariant) locale.
        public static string getLanguage()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return c.Equals(CultureInfo.InvariantCulture) ? "" : c.TwoLetterISOLanguageName;
        }

        public static string getCountry()
        {
            try { return new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName; }
            catch (ArgumentException) { return ""; } // invariant or neutral culture: no country
        }

        public static string getOSVersion() { return Environment.OSVersion.Version.ToString(); }

        public static string getMacAddress()
        {
            // Takes the first interface that is not loopback and has a six-byte address, written
            // as lower-case hex pairs joined by colons; gives "" when there is none.
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6);
            return nic == null ? "" : string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("x2")));
        }

        // Device ids are hashes of this machine's id, one per kind.
        static byte[] Id(string kind)
        {
            string machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            return SHA256.HashData(Encoding.UTF8.GetBytes(machine + "/" + kind));
        }

        /// <summary>
        /// The same machine gives the same ids on each run. The Android id is 16 lower-case hex
        /// digits from 8 hash bytes, and the serial is 12 upper-case ones. The device id is 32
        /// lower-case ones for each channel, and the OAID is a GUID from 16 bytes. The IMEI is 15
        /// digits, each a byte modulo 10.
        /// </summary>
        public static string getAndroidId() { return Convert.ToHexString(Id("android_id"), 0, 8).ToLowerInvariant(); }
        public static string getSerial() { return Convert.ToHexString(Id("serial"), 0, 6); }
        public static string getOAID() { return new Guid(Id("oaid").Take(16).ToArray()).ToString(); }
        public static string getDeviceId(string channel) { return Convert.ToHexString(Id("device/" + channel), 0, 16).ToLowerInvariant(); }
        public static string getImei() { return string.Concat(Id("imei").Take(15).Select(b => (char)('0' + b % 10))); }
    }
}
