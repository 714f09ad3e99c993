// Stand-in for the mouse event classes and handlers of the MapPoint ActiveX wrapper (AxMapPoint):
// button is a bit mask (1 left, 2 right, 4 middle), shift one (1 Shift, 2 Ctrl, 4 Alt), x and y
// are pixels of the control.
namespace AxMapPoint
{
    public class _IMappointCtrlEvents_MouseDownEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;

        public _IMappointCtrlEvents_MouseDownEvent(int button, int shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _IMappointCtrlEvents_MouseUpEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;

        public _IMappointCtrlEvents_MouseUpEvent(int button, int shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _IMappointCtrlEvents_MouseMoveEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;

        public _IMappointCtrlEvents_MouseMoveEvent(int button, int shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void _IMappointCtrlEvents_MouseDownEventHandler(object sender, _IMappointCtrlEvents_MouseDownEvent e);

    public delegate void _IMappointCtrlEvents_MouseUpEventHandler(object sender, _IMappointCtrlEvents_MouseUpEvent e);

    public delegate void _IMappointCtrlEvents_MouseMoveEventHandler(object sender, _IMappointCtrlEvents_MouseMoveEvent e);
}
