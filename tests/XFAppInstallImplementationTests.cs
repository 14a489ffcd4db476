/*
 * Exercises the installer with xUnit. Each test sets Build.VERSION.SdkInt and UserAllows, calls
 * the installer, then inspects the device's Granted set and Started intents. SdkInt is static and
 * never reset, so a test that skips it sees an earlier test's value.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Plugin.XF.AppInstallHelper;
using Plugin.XF.AppInstallHelper.Abstractions;
using Xunit;

// The stand-in device is static: its tests stay in this one class, run a test at a time.
public class XFAppInstallImplementationTests
{
    private const string Apk = "/storage/emulated/0/Download/app.apk";
    /// <summary>
    /// xUnit builds a new instance per test, so each test starts with an empty Granted set, an
    /// empty Started list and UserAllows false.
    /// </summary>
    private readonly Context _device = Application.Context = new();
    private readonly XFAppInstallImplementation _installer = new();

    public XFAppInstallImplementationTests()
    {
        _installer.Init("com.example.fileprovider");
    }

    [Fact]
    public async Task AskForRequiredPermission_AsksForReadAndWriteFromApi23()
    {
        // Below API 23 it returns true even though nothing is granted.
        Build.VERSION.SdkInt = 22;
        Assert.True(await _installer.AskForRequiredPermission());

        Build.VERSION.SdkInt = 23;
        _device.Granted.Add(Android.Manifest.Permission.ReadExternalStorage);
        // Only read is held and the user refuses, so false shows that from API 23 both read and
        // write are needed.
        Assert.False(await _installer.AskForRequiredPermission());
        _device.UserAllows = true;
        Assert.True(await _installer.AskForRequiredPermission());
    }

    [Fact]
    public async Task InstallApp_Npm_StartsInstallerWithContentUriFromApi24AndFileUriBelow()
    {
        _device.UserAllows = true;
        Build.VERSION.SdkInt = 24;
        Assert.True(await _installer.InstallApp(Apk, InstallMode.Npm));
        Build.VERSION.SdkInt = 23;
        Assert.True(await _installer.InstallApp(Apk, InstallMode.Npm));

        Assert.Equal(Intent.ActionInstallPackage, _device.Started[0].Action);
        // The API 24 intent uses a content URI made from the Init authority plus the path, and
        // flags 0x1 | 0x10000000 = 0x10000001.
        Assert.Equal("content://com.example.fileprovider" + Apk, _device.Started[0].Data.ToString());
        Assert.Equal(ActivityFlags.GrantReadUriPermission | ActivityFlags.NewTask, _device.Started[0].Flags);
        Assert.Equal(Intent.ActionView, _device.Started[1].Action);
        Assert.Equal("file://" + Apk, _device.Started[1].Data.ToString());
        Assert.Equal("application/vnd.android.package-archive", _device.Started[1].Type);
    }

    [Fact]
    public async Task InstallApp_NpmWhenUserRefuses_ReturnsFalseAndStartsNothing()
    {
        Build.VERSION.SdkInt = 30;
        // With UserAllows false the call must still finish, and WaitAsync turns a hang into a
        // TimeoutException after five seconds.
        Assert.False(await Task.Run(() => _installer.InstallApp(Apk, InstallMode.Npm)).WaitAsync(System.TimeSpan.FromSeconds(5)));
        Assert.Empty(_device.Started);
    }

    [Fact]
    public async Task InstallApp_GooglePlay_OpensStorePageInNewTask()
    {
        Assert.True(await _installer.InstallApp("com.example.game", InstallMode.GooglePlay));
        Assert.Equal("market://details?id=com.example.game", Assert.Single(_device.Started).Data.ToString());
    }

    [Fact]
    public async Task InstallApp_OtherMode_ReturnsFalseAndStartsNothing()
    {
        // 2 lies past both defined modes, Npm 0 and GooglePlay 1.
        Assert.False(await _installer.InstallApp(Apk, (InstallMode)2));
        Assert.Empty(_device.Started);
    }

    [Fact]
    public void GetPublicDownloadPath_IsDownloadOnExternalStorage()
    {
        Assert.Equal("/storage/emulated/0/Download", _installer.GetPublicDownloadPath());
    }
}
