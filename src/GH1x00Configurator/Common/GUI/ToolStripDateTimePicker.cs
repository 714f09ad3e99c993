using System;
using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// A date/time picker on a tool strip.
    /// </summary>
    public class ToolStripDateTimePicker : ToolStripControlHost
    {
        public ToolStripDateTimePicker()
            : base(new RangeDateTimePicker())
        {
        }

        public RangeDateTimePicker DateTimePickerControl
        {
            get { return (RangeDateTimePicker)Control; }
        }

        public DateTime Value
        {
            get { return DateTimePickerControl.Value; }
            set { DateTimePickerControl.Value = value; }
        }

        /// <summary>
        /// A DateTimePicker whose MinDate and MaxDate accept any date: DateTime.MinValue and
        /// MaxValue (the "no limit" the track-log filter sets) become the widest range the control
        /// supports, where a plain DateTimePicker throws.
        /// </summary>
        public class RangeDateTimePicker : DateTimePicker
        {
            public new DateTime MinDate
            {
                get { return base.MinDate; }
                set { base.MinDate = Clamp(value); }
            }

            public new DateTime MaxDate
            {
                get { return base.MaxDate; }
                set { base.MaxDate = Clamp(value); }
            }

            private static DateTime Clamp(DateTime value)
            {
                if (value < DateTimePicker.MinimumDateTime)
                    return DateTimePicker.MinimumDateTime;
                if (value > DateTimePicker.MaximumDateTime)
                    return DateTimePicker.MaximumDateTime;
                return value;
            }
        }
    }
}
