using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Application.ProductName and Application.ProductVersion come from these attributes; the
// settings providers name their files after the product, and the serial-port settings are
// stamped with the version.
[assembly: AssemblyTitle("GH1x00 Configurator")]
[assembly: AssemblyDescription("Configures GH1x00 GPS trackers over a serial cable or by SMS.")]
[assembly: AssemblyCompany("Jalterex")]
[assembly: AssemblyProduct("GH1x00Configurator")]
[assembly: AssemblyCopyright("Copyright © Jalterex")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("GH1x00Configurator.Tests")]

// log4net reads its configuration from the <log4net> section of GH1x00Configurator.exe.config.
[assembly: log4net.Config.XmlConfigurator(Watch = false)]
