/*
 * Android implementation that either hands a local APK file to the system installer or opens a
 * store listing, depending on the install mode. For Npm mode, InstallApp first calls
 * AskForRequiredPermission and only proceeds if both external storage grants are held. On API 24
 * and above, the file is shared through a FileProvider content URI built from
 * _fileProviderAuthorities, a base-class member that Init passes its argument on to.
 * GetPublicDownloadPath gives the shared Downloads folder where such a file can be placed.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Plugin.Permissions;
using Plugin.XF.AppInstallHelper.Abstractions;

namespace Plugin.XF.AppInstallHelper
{
    /// <summary>
    /// Implementation for app install
    /// </summary>
    public class XFAppInstallImplementation : AppInstallBase
    {
        public async override Task<bool> AskForRequiredPermission()
        {
            // Starts true, so devices below API 23 skip all checks and report success.
            var permissionGranted = true;

            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)//only need for api >= 23
            {
                await CrossPermissions.Current.CheckPermissionStatusAsync(Permissions.Abstractions.Permission.Storage);
                // Both read and write storage must be granted; either one missing counts as not
                // granted.
                permissionGranted = Android.Support.V4.Content.ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted && Android.Support.V4.Content.ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.ReadExternalStorage) == Android.Content.PM.Permission.Granted;
                if (!permissionGranted)
                {
                    await CrossPermissions.Current.RequestPermissionsAsync(Permissions.Abstractions.Permission.Storage);
                    // Re-checks after the request, so a denial in the dialog yields false.
                    permissionGranted = Android.Support.V4.Content.ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted && Android.Support.V4.Content.ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.ReadExternalStorage) == Android.Content.PM.Permission.Granted;
                }
            }
            
            return permissionGranted;
        }

        public override void Init(string fileProviderAuthorities)
        {
            base.Init(fileProviderAuthorities);
        }

        /// <summary>
        /// True only means the installer or store activity was started, not that installation
        /// finished; false when permission is refused or the mode is neither Npm nor GooglePlay.
        /// </summary>
        public async override Task<bool> InstallApp(string path, InstallMode installMode)
        {
            if (installMode == InstallMode.Npm)
            {
                var permissionGranted = await AskForRequiredPermission();

                if (permissionGranted)
                {
                    var file = new Java.IO.File(path);

                    if ((int)Android.OS.Build.VERSION.SdkInt >= 24)
                    {
                        var contentUri = Android.Support.V4.Content.FileProvider.GetUriForFile(Android.App.Application.Context, _fileProviderAuthorities, file);
                        var intent = new Intent(Intent.ActionInstallPackage);
                        intent.SetData(contentUri);
                        intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                        intent.AddFlags(ActivityFlags.NewTask);
                        Android.App.Application.Context.StartActivity(intent);
                        return true;
                    }
                    else
                    {
                        // Older versions accept a plain file URI with the APK MIME type.
                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetDataAndType(Android.Net.Uri.FromFile(file), "application/vnd.android.package-archive");
                        intent.AddFlags(ActivityFlags.NewTask);
                        Android.App.Application.Context.StartActivity(intent);
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (installMode == InstallMode.GooglePlay)
            {
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse("market://details?id=" + path));
                intent.AddFlags(ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(intent);
                return true;
            }
            else
            {
                return false;
            }
        }

        public override string GetPublicDownloadPath()
        {
            // Public Downloads directory on external storage.
            var dir = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads);

            return dir.AbsolutePath;
        }
    }
}
