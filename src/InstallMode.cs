namespace Plugin.XF.AppInstallHelper.Abstractions
{
    /// <summary>
    /// Where an app is installed from
    /// </summary>
    public enum InstallMode
    {
        Npm,
        GooglePlay
    }
}
