// Stands in for the Plugin.Permissions package: the storage permission, asked of the stand-in device.
using System.Threading.Tasks;
using Android.App;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Storage
    }

    public enum PermissionStatus
    {
        Denied,
        Granted
    }
}

namespace Plugin.Permissions
{
    public class CrossPermissions
    {
        private static readonly string[] _storage = { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };

        public static CrossPermissions Current { get; } = new();

        /// <summary>
        /// Ignores its argument and checks only the storage pair, while the real plugin checks the
        /// permission it is given.
        /// </summary>
        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(Application.Context.Granted.IsSupersetOf(_storage) ? PermissionStatus.Granted : PermissionStatus.Denied);

        public Task<PermissionStatus> RequestPermissionsAsync(params Permission[] permissions)
        {
            Application.Context.RequestPermissions(_storage);
            return CheckPermissionStatusAsync(Permission.Storage);
        }
    }
}
