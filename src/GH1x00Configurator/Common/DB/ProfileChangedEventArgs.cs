using System;

namespace GH1x00Configurator.Common.DB
{
    /// <summary>
    /// Tells which profile was created, removed, changed or renamed. For a change Params holds
    /// object[] { the profile as it was, the profile as it is now }.
    /// </summary>
    public class ProfileChangedEventArgs : EventArgs
    {
        public ProfileChangedEventArgs(Profile profile, object parameters)
        {
            Profile = profile;
            Params = parameters;
        }

        public Profile Profile { get; private set; }

        public object Params { get; private set; }
    }
}
