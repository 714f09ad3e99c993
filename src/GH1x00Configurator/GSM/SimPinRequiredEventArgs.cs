using System;

namespace GH1x00Configurator.GSM
{
    /// <summary>
    /// The modem asks for a code. PinCode is the modem's +CPIN text ("SIM PIN", "SIM PUK", ...);
    /// handlers put the code into Pin (the PUK for a PUK request) and, for a PUK, the new PIN into
    /// NewPin. An empty Pin gives up.
    /// </summary>
    public class SimPinRequiredEventArgs : EventArgs
    {
        public SimPinRequiredEventArgs(string pinCode)
        {
            PinCode = pinCode;
        }

        public string PinCode { get; private set; }

        public string Pin { get; set; }

        public string NewPin { get; set; }
    }
}
