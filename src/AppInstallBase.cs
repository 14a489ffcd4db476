/*
 * Declares what every platform installer provides: asking for permission, installing from a path
 * or package by mode, and giving the public download folder. Init keeps the file provider
 * authority for subclasses.
 */
using System.Threading.Tasks;

namespace Plugin.XF.AppInstallHelper.Abstractions
{
    /// <summary>
    /// Base of the platform's app install implementation
    /// </summary>
    public abstract class AppInstallBase
    {
        /// <summary>
        /// Null until Init runs.
        /// </summary>
        protected string _fileProviderAuthorities;

        public virtual void Init(string fileProviderAuthorities)
        {
            _fileProviderAuthorities = fileProviderAuthorities;
        }

        public abstract Task<bool> AskForRequiredPermission();

        public abstract Task<bool> InstallApp(string path, InstallMode installMode);

        public abstract string GetPublicDownloadPath();
    }
}
