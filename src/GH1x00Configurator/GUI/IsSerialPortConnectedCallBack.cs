using System.IO.Ports;

namespace GH1x00Configurator.GUI
{
  /// <summary>
  /// Represents the method that will be executed when
  /// serial port connection is tested
  /// </summary>
  /// <param name="serialPort">Serial port on which the connection was tested</param>
  /// <param name="userState">User-defined state which was defined in BeginIsSerialPortConnected method</param>
  /// <returns>true if connection succeeded, otherwise returns false</returns>
  public delegate bool IsSerialPortConnectedCallBack(SerialPort serialPort, object userState);
}
