using System;
using Microsoft.Win32;

namespace GH1x00Configurator
{
    /// <summary>
    /// Associates file extensions with this program in the current user's registry classes, so
    /// that opening such a file starts the program with the file's path as its argument.
    /// </summary>
    public static class FileAssociator
    {
        private const string ClassesKey = @"Software\Classes\";

        /// <summary>
        /// Whether the extension (without the dot) already names a file type with an open command.
        /// </summary>
        public static bool IsExtensionAssociated(string extension)
        {
            using (RegistryKey extensionKey = Registry.CurrentUser.OpenSubKey(ClassesKey + "." + extension))
            {
                string fileType = extensionKey == null ? null : extensionKey.GetValue(string.Empty) as string;
                if (string.IsNullOrEmpty(fileType))
                    return false;
                using (RegistryKey commandKey = Registry.CurrentUser.OpenSubKey(ClassesKey + fileType + @"\shell\open\command"))
                {
                    return commandKey != null && !string.IsNullOrEmpty(commandKey.GetValue(string.Empty) as string);
                }
            }
        }

        /// <summary>
        /// Registers the extension (without the dot) as a file type with the description, opened by
        /// the program at exePath.
        /// </summary>
        public static void AddFileExtensionAssociation(string extension, string description, string exePath)
        {
            string fileType = System.Windows.Forms.Application.ProductName + "." + extension;
            using (RegistryKey extensionKey = Registry.CurrentUser.CreateSubKey(ClassesKey + "." + extension))
            {
                extensionKey.SetValue(string.Empty, fileType);
            }
            using (RegistryKey typeKey = Registry.CurrentUser.CreateSubKey(ClassesKey + fileType))
            {
                typeKey.SetValue(string.Empty, description);
                using (RegistryKey iconKey = typeKey.CreateSubKey("DefaultIcon"))
                {
                    iconKey.SetValue(string.Empty, exePath + ",0");
                }
                using (RegistryKey commandKey = typeKey.CreateSubKey(@"shell\open\command"))
                {
                    commandKey.SetValue(string.Empty, String.Format("\"{0}\" \"%1\"", exePath));
                }
            }
        }
    }
}
