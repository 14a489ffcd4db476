// Stands in for the Android device and its support library: a plain stand-in with only what src/ calls.
using System;
using System.Collections.Generic;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.OS
{
    public static class Build
    {
        public static class VERSION
        {
            public static int SdkInt { get; set; }
        }
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        /// <summary>
        /// The root is fixed here, while on Android the external storage path depends on the
        /// device.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File("/storage/emulated/0/" + type);
    }
}

namespace Java.IO
{
    public record File(string AbsolutePath);
}

namespace Android.Net
{
    public record Uri(string Text)
    {
        public static Uri Parse(string text) => new(text);

        public static Uri FromFile(Java.IO.File file) => new("file://" + file.AbsolutePath);

        public override string ToString() => Text;
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        NewTask = 0x10000000
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionInstallPackage = "android.intent.action.INSTALL_PACKAGE";

        public Intent(string action) => Action = action;

        public string Action { get; }
        public Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public void SetData(Net.Uri data) => Data = data;

        public void SetDataAndType(Net.Uri data, string type) => (Data, Type) = (data, type);

        public void AddFlags(ActivityFlags flags) => Flags |= flags;
    }

    // The device: the permissions granted, the user's answer when asked for one, the activities started.
    public class Context
    {
        public HashSet<string> Granted { get; } = new();
        public bool UserAllows { get; set; }
        public List<Intent> Started { get; } = new();

        public PM.Permission CheckSelfPermission(string permission) => Granted.Contains(permission) ? PM.Permission.Granted : PM.Permission.Denied;

        /// <summary>
        /// Grants at once when UserAllows is set, with no dialog, while on Android the answer comes
        /// later through a callback.
        /// </summary>
        public void RequestPermissions(string[] permissions)
        {
            if (UserAllows)
            {
                Granted.UnionWith(permissions);
            }
        }

        public void StartActivity(Intent intent)
        {
            if (!intent.Flags.HasFlag(ActivityFlags.NewTask))
            {
                throw new InvalidOperationException("NewTask is required outside an Activity");
            }
            Started.Add(intent);
        }
    }
}

namespace Android.App
{
    public static class Application
    {
        public static Content.Context Context { get; set; } = new();
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Android.Content.PM.Permission CheckSelfPermission(Android.Content.Context context, string permission) => context.CheckSelfPermission(permission);
    }

    public static class FileProvider
    {
        /// <summary>
        /// Appends the path to the authority as it is, while Android's FileProvider maps it through
        /// its configured paths and rejects files outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file) => Android.Net.Uri.Parse("content://" + authority + file.AbsolutePath);
    }
}
