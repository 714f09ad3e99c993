using System.IO.Ports;

namespace GH1x00Configurator.GUI
{
  /// <summary>
  /// Represents the method that will be executed when serial port is tested
  /// </summary>
  /// <param name="serialPort">Serial port to be tested</param>
  /// <param name="userState">User-defined state which was defined in BeginIsSerialPortConnected method</param>
  /// <returns>true if test was successful, otherwise false</returns>
  public delegate bool TestSerialPortCallBack(SerialPort serialPort, object userState);
}
