using System;

namespace GH1x00Configurator.Common
{
    /// <summary>
    /// Which tracker firmware this program works with.
    /// </summary>
    public static class Compatibility
    {
        private static readonly Version appVersion = new Version(1, 0);

        /// <summary>
        /// The firmware generation the program was written for.
        /// </summary>
        public static Version AppVersion
        {
            get { return appVersion; }
        }

        /// <summary>
        /// True for firmware of the same major version.
        /// </summary>
        public static bool IsCompatibleWith(Version firmwareVersion)
        {
            return firmwareVersion != null && firmwareVersion.Major == appVersion.Major;
        }
    }
}
