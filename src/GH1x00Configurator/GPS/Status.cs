namespace GH1x00Configurator.GPS
{
    /// <summary>
    /// The tracker's status as GpsSerialPort.GetStatus reads it.
    /// </summary>
    public class Status
    {
        public Status(SimStatus simStatus)
        {
            SimStatus = simStatus;
        }

        public SimStatus SimStatus { get; private set; }
    }
}
