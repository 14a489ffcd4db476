/*
 * Drives the installer from the command line: args[0] is the API level, args[1] an InstallMode
 * name, and args[2] the APK path or package. It then prints the download path, the result and each
 * intent started.
 */
#:project src
using Plugin.XF.AppInstallHelper;
using Plugin.XF.AppInstallHelper.Abstractions;

Android.OS.Build.VERSION.SdkInt = int.Parse(args[0]);
var device = Android.App.Application.Context;
// Permission requests succeed unless a fourth argument is "deny".
device.UserAllows = args.Length < 4 || args[3] != "deny";
var installer = new XFAppInstallImplementation();
installer.Init("com.example.app.fileprovider");
Console.WriteLine("Downloads: " + installer.GetPublicDownloadPath());
Console.WriteLine("InstallApp: " + await installer.InstallApp(args[2], Enum.Parse<InstallMode>(args[1])));
foreach (var intent in device.Started)
{
    Console.WriteLine($"Started: {intent.Action} {intent.Data} {intent.Type} {intent.Flags}");
}
