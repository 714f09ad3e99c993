namespace GH1x00Configurator.Mapping.MapPoint.Properties
{
    using System;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GH1x00Configurator.Mapping.MapPoint.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups using
        /// this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Looks up a localized string.
        /// </summary>
        internal static string CircleSelectionInstructions
        {
            get { return ResourceManager.GetString("CircleSelectionInstructions", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string with one placeholder, the parameter name.
        /// </summary>
        internal static string ExceptionParameterMustBeUniqueFormat
        {
            get { return ResourceManager.GetString("ExceptionParameterMustBeUniqueFormat", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon MapPointIcon
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("MapPointIcon", resourceCulture); }
        }
    }
}
