using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI.TimeZones
{
    /// <summary>
    /// A list of UTC offsets to choose a time zone from. Its items are rows with TimeZoneName
    /// ("(UTC+02:00)"), UTCOffset (hours, double) and TimeZoneCities (the places of the
    /// computer's time zones with that standard offset). <see cref="Row"/> tells which item the
    /// open list highlights.
    /// </summary>
    public class TimeZoneComboBox : ComboBox, INotifyPropertyChanged
    {
        private int row = -1;

        public TimeZoneComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DataSource = CreateTimeZoneTable().DefaultView;
        }

        /// <summary>
        /// Raised with the name "Row" when the highlighted item changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The index of the item highlighted in the open list, or -1 while the list is closed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Row
        {
            get { return row; }
            private set
            {
                if (row == value)
                    return;
                row = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Row"));
            }
        }

        /// <summary>
        /// One row per whole-hour offset from UTC-12 to UTC+14 and per other standard offset the
        /// computer's time zones use, in order.
        /// </summary>
        public static DataTable CreateTimeZoneTable()
        {
            SortedDictionary<double, List<string>> zones = new SortedDictionary<double, List<string>>();
            for (int hours = -12; hours <= 14; hours++)
                zones[hours] = new List<string>();
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
            {
                string city = CityOf(zone);
                double offset = zone.BaseUtcOffset.TotalHours;
                if (city == null)
                    continue;
                if (!zones.ContainsKey(offset))
                    zones[offset] = new List<string>();
                if (!zones[offset].Contains(city))
                    zones[offset].Add(city);
            }

            DataTable table = new DataTable("TimeZones");
            table.Locale = CultureInfo.InvariantCulture;
            table.Columns.Add("TimeZoneName", typeof(string));
            table.Columns.Add("UTCOffset", typeof(double));
            table.Columns.Add("TimeZoneCities", typeof(string));
            foreach (KeyValuePair<double, List<string>> zone in zones)
            {
                TimeSpan offset = TimeSpan.FromHours(zone.Key);
                string name = String.Format(CultureInfo.InvariantCulture, "(UTC{0}{1:hh\\:mm})", offset < TimeSpan.Zero ? "-" : "+", offset);
                table.Rows.Add(name, zone.Key, String.Join(", ", zone.Value.ToArray()));
            }
            return table;
        }

        /// <summary>
        /// The place a time zone is named after: "Vilnius" for "Europe/Vilnius", or the places in
        /// a Windows display name. Null for zones named after no place (e.g. "Etc/GMT+5").
        /// </summary>
        private static string CityOf(TimeZoneInfo zone)
        {
            int slash = zone.Id.LastIndexOf('/');
            if (slash >= 0)
            {
                string area = zone.Id.Substring(0, zone.Id.IndexOf('/'));
                if (area != "Africa" && area != "America" && area != "Asia" && area != "Atlantic"
                    && area != "Australia" && area != "Europe" && area != "Indian" && area != "Pacific")
                    return null;
                return zone.Id.Substring(slash + 1).Replace('_', ' ');
            }
            int bracket = zone.DisplayName.IndexOf(')');
            return bracket >= 0 ? zone.DisplayName.Substring(bracket + 1).Trim() : null;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                if (DroppedDown && (e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    Row = e.Index;
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            Row = -1;
            base.OnDropDownClosed(e);
        }
    }
}
