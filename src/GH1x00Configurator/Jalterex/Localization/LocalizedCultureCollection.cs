using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Jalterex.Localization
{
    /// <summary>
    /// The user interface cultures an assembly has resources for: its neutral language "en"
    /// first, then each culture with a satellite assembly in a sub-folder named after it.
    /// Items bind by <see cref="CultureInfo.Name"/> and <see cref="CultureInfo.NativeName"/>.
    /// </summary>
    public class LocalizedCultureCollection : Collection<CultureInfo>
    {
        /// <summary>
        /// The language of the assembly's built-in resources.
        /// </summary>
        public const string NeutralCultureName = "en";

        public LocalizedCultureCollection(Assembly assembly)
        {
            Add(CultureInfo.GetCultureInfo(NeutralCultureName));
            string directory = Path.GetDirectoryName(assembly.Location);
            string satellite = assembly.GetName().Name + ".resources.dll";
            foreach (string cultureDirectory in Directory.GetDirectories(directory))
            {
                CultureInfo culture;
                try
                {
                    culture = CultureInfo.GetCultureInfo(Path.GetFileName(cultureDirectory));
                }
                catch (CultureNotFoundException)
                {
                    continue;
                }
                if (culture.Name.Length > 0 && !Contains(culture)
                    && File.Exists(Path.Combine(cultureDirectory, satellite)))
                {
                    Add(culture);
                }
            }
        }
    }
}
