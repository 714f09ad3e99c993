/*
 * Binds a grid to the list of saved logs and writes edits back to log storage. Each refresh reads
 * the list, adds a local-time column, keys the rows by LogId and fills that column. It then binds
 * a copy of the table whose ColumnChanged and RowDeleted handlers rename or delete the matching
 * stored log. An optional profile filter narrows the view without reading the list again. The file
 * also holds NewTrackSavedEventArgs, which carries a profile id.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;

using Ascend.Windows.Forms;

using GH1x00Configurator.DataStorage;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Configuration;
using GH1x00Configurator.Common.MessageMapping;

namespace GH1x00Configurator.GUI
{
    public class LogBindingSource : BindingSource
    {
        /// <summary>
        /// Row filter expression; profileId is formatted with the invariant culture, so 7 gives
        /// "ProfileId = 7".
        /// </summary>
        private const string _PROFILE_FILTER_FORMAT = "ProfileId = {0}";


        /// <summary>
        /// The table currently bound as DataSource; every RefreshList replaces it with a fresh
        /// copy.
        /// </summary>
        protected DataTable _DataTable;
        protected ILogStorage _LogStorage;

        
        public LogBindingSource()
        {
            _LogStorage = StorageAccess.GetLogStorage();
            RefreshList();
        }
        public LogBindingSource(int profileId)
        {
            _LogStorage = StorageAccess.GetLogStorage();
            RefreshList(profileId);
        }

        /// <summary>
        /// Subscribers are attached directly to the storage object's LogEntrySaved event, not to
        /// this class.
        /// </summary>
        public event System.ComponentModel.ProgressChangedEventHandler SaveLogProgressChanged
        {
            add { _LogStorage.LogEntrySaved += value; }
            remove { _LogStorage.LogEntrySaved -= value; }
        }

        /// <summary>
        /// Zapisuje log
        /// </summary>
        /// <param name="name">Nazwa logu</param>
        /// <param name="profileId">Profil dla ktorego zapisany zostanie log</param>
        /// <param name="created">Data utworzenia logu</param>
        /// <returns>Id utworzonego logu w bazie danych, w przypadku niepowodzenia -1</returns>
        public int SaveLog(string name, int profileId, DataTable data, DateTime created)
        {
            // Storage returns -1 on failure. Only an id of 0 or more raises OnLogCreated, and the
            // id is returned either way.
            int id = _LogStorage.SaveLog(name, profileId, data, created);
            if (id > -1)
                OnLogCreated(new LogBindingSourceChangedEventArgs(id, profileId));
            return id;
        }

        /// <summary>
        /// Pobiera liste nagranych logow dla kazdego profilu
        /// </summary>
        public void RefreshList()
        {
            DataTable data = _LogStorage.ReadLogList();
            // Dodaj dodatkowe kolumny
            AddAdditionalColumns(ref data);
            // Ustaw warunki bazy danych
            ApplyConstraints(ref data);
            // Wypelnij dodatkowe kolumny danymi
            FillDataTable(ref data);
            // The prepared table is copied before binding. The handlers are attached only after
            // filling, so the CreatedLocalTime writes in FillDataTable never reach
            // _DataTable_ColumnChanged.
            _DataTable = data.Copy();
            _DataTable.ColumnChanged += new DataColumnChangeEventHandler(_DataTable_ColumnChanged);
            _DataTable.RowDeleted += new DataRowChangeEventHandler(_DataTable_RowDeleted);
            // Ustaw Binding Source
            DataMember = String.Empty;
            this.DataSource = _DataTable;
        }

        /// <summary>
        /// Pobiera liste nagranych logow dla konkretnego profilu
        /// </summary>
        /// <param name="profileId">Id profilu</param>
        public void RefreshList(int profileId)
        {
            // Reloads everything first, which binds a new table, then applies the filter to that
            // table.
            RefreshList();
            // Ustaw profile filter
            ApplyProfileFilter(profileId);
        }

        /// <summary>
        /// Ustawia filtr dla tabeli, pozostawiajac jedynie logi zapisane dla danego profilu
        /// </summary>
        /// <param name="profileId">Profil pozostawiany w tabeli</param>
        public void ApplyProfileFilter(int profileId)
        {

            this.Filter = String.Format(CultureInfo.InvariantCulture, _PROFILE_FILTER_FORMAT, 
                                                                      profileId);
        }

        #region Protected Members

        protected virtual void ApplyConstraints(ref DataTable data)
        {
            // Setting the key throws if two rows share a LogId or a LogId is null, so the stored
            // list must have unique ids.
            data.PrimaryKey = new DataColumn[] { data.Columns["LogId"] };
        }

        protected virtual void AddAdditionalColumns(ref DataTable data)
        {
            // This column must exist before FillDataTable writes into it.
            data.Columns.Add("CreatedLocalTime", typeof(DateTime));
        }

        protected virtual void FillDataTable(ref DataTable data)
        {
            // The daylight-saving delta for the current year is computed once and used for every
            // row, including rows from other years.
            double daylightSavingOffset = TimeZone.CurrentTimeZone.
                                                  GetDaylightChanges(DateTime.Now.Year).
                                                  Delta.TotalHours;
            foreach (DataRow row in data.Rows)
            {
                DateTime eventDate = Convert.ToDateTime(row["Created"],
                                                        DateTimeFormatInfo.InvariantInfo);
                // Local time is Created plus the configured TimeOffset in hours, plus the delta
                // when the date falls in daylight time. With offset 1 and delta 1, 12:00 in summer
                // becomes 14:00 and 12:00 in winter becomes 13:00.
                row["CreatedLocalTime"] = eventDate.AddHours(Common.Config.CommonConfig.Instance.TimeOffset +
                                                            (TimeZone.CurrentTimeZone.IsDaylightSavingTime(eventDate) ?
                                                            daylightSavingOffset : 0));
                // Accepting each row leaves it Unchanged, so the computed column does not count as
                // a pending edit.
                row.AcceptChanges();
            }
        }

        protected virtual void OnLogCreated(LogBindingSourceChangedEventArgs e)
        {
            // The base handlers only accept pending changes on the bound table; they neither add
            // nor reload rows.
            _DataTable.AcceptChanges();
        }

        protected virtual void OnLogNameChanged(LogBindingSourceChangedEventArgs e)
        {
            _DataTable.AcceptChanges();
        } 

        protected virtual void OnLogDeleted(LogBindingSourceChangedEventArgs e)
        {
            _DataTable.AcceptChanges();
        }        

        #endregion

        #region Private Members
        private void _DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {            
            // Only edits to the Name column, matched case-insensitively, reach storage;
            // ProposedValue holds the new name.
            if (e.Column.ColumnName.Equals("Name", StringComparison.InvariantCultureIgnoreCase))
            {
                int logId = Convert.ToInt32(e.Row["LogId"], NumberFormatInfo.InvariantInfo);
                // Proba zaktualizowania nazwy logu w bazie danych

                if (_LogStorage.RenameLog(logId, e.ProposedValue.ToString()))
                {
                    int profileId = Convert.ToInt32(e.Row["ProfileId"],
                                                             NumberFormatInfo.InvariantInfo);
                    OnLogNameChanged(new LogBindingSourceChangedEventArgs(logId, profileId));
                }
            }
        }

        private void _DataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // A deleted row's fields can be read only through the Original version; reading the
            // default version would throw.
            int logId = Convert.ToInt32(e.Row["LogId", DataRowVersion.Original], NumberFormatInfo.InvariantInfo);
            // Proba usuniecia loga z bazy danych
            if (_LogStorage.DeleteLog(logId))
            {
                int profileId = Convert.ToInt32(e.Row["ProfileId", DataRowVersion.Original],
                                                         NumberFormatInfo.InvariantInfo);
                OnLogDeleted(new LogBindingSourceChangedEventArgs(logId, profileId));
            }
        }
        #endregion
    }

    /// <summary>
    /// Event data holding the profile id of a saved track. The constructor sets it, and it is
    /// read-only afterwards.
    /// </summary>
    public class NewTrackSavedEventArgs : EventArgs
    {
        #region Private Members
        private int _profileId = -1;
        #endregion

        #region Public Members
        public NewTrackSavedEventArgs(int profileId)
        {
            this._profileId = profileId;
        }

        public int ProfileId
        {
            get
            {
                return this._profileId;
            }
        }
        #endregion                
    }
}
