using System.Data;

namespace GH1x00Configurator.DataStorage
{
    /// <summary>
    /// The profile list as a table.
    /// </summary>
    public interface IProfileStorage
    {
        /// <summary>
        /// One row per profile: ProfileId, Name and Imei.
        /// </summary>
        DataTable ReadProfileList();
    }
}
