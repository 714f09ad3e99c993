using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MapPoint;

// Stand-in for AxMapPoint.AxMappointControl, the Windows Forms wrapper of the MapPoint ActiveX
// control. It is a plain Control (an AxHost cannot be shown under Mono) that draws its map and
// raises the control's mouse events.
namespace AxMapPoint
{
    public class AxMappointControl : Control, ISupportInitialize
    {
        private Map map;
        private GeoPointer mousePointer = GeoPointer.geoPointerDefault;

        public AxMappointControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public event _IMappointCtrlEvents_MouseDownEventHandler MouseDownEvent;

        public event _IMappointCtrlEvents_MouseUpEventHandler MouseUpEvent;

        public event _IMappointCtrlEvents_MouseMoveEventHandler MouseMoveEvent;

        /// <summary>
        /// The stored state of the ActiveX control; the stand-in keeps it but does not use it.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public string Build
        {
            get { return "stand-in"; }
        }

        public Map ActiveMap
        {
            get { return map; }
        }

        public GeoUnits Units { get; set; }

        public GeoPointer MousePointer
        {
            get { return mousePointer; }
            set
            {
                mousePointer = value;
                Cursor = value == GeoPointer.geoPointerCrosshair ? Cursors.Cross : Cursors.Default;
            }
        }

        /// <summary>
        /// Starts a new, empty map (every region gives the same blank map).
        /// </summary>
        public Map NewMap(GeoMapRegion region)
        {
            map = new Map(this);
            Invalidate();
            return map;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (map != null)
            {
                map.Draw(e.Graphics, ClientSize);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (MouseDownEvent != null)
            {
                MouseDownEvent(this, new _IMappointCtrlEvents_MouseDownEvent(ButtonMask(e.Button), ShiftMask(), e.X, e.Y));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (MouseUpEvent != null)
            {
                MouseUpEvent(this, new _IMappointCtrlEvents_MouseUpEvent(ButtonMask(e.Button), ShiftMask(), e.X, e.Y));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (MouseMoveEvent != null)
            {
                MouseMoveEvent(this, new _IMappointCtrlEvents_MouseMoveEvent(ButtonMask(e.Button), ShiftMask(), e.X, e.Y));
            }
        }

        private static int ButtonMask(MouseButtons buttons)
        {
            return ((buttons & MouseButtons.Left) != 0 ? 1 : 0)
                | ((buttons & MouseButtons.Right) != 0 ? 2 : 0)
                | ((buttons & MouseButtons.Middle) != 0 ? 4 : 0);
        }

        private static int ShiftMask()
        {
            Keys keys = ModifierKeys;
            return ((keys & Keys.Shift) != 0 ? 1 : 0)
                | ((keys & Keys.Control) != 0 ? 2 : 0)
                | ((keys & Keys.Alt) != 0 ? 4 : 0);
        }
    }
}
