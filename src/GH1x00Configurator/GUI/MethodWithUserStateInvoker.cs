namespace GH1x00Configurator.GUI
{
  /// <summary>
  /// Represents the method that will be executed
  /// </summary>
  /// <param name="userState">User-defined state</param>
  public delegate void MethodWithUserStateInvoker(object userState);
}
