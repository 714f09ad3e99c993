using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GH1x00Configurator.GSM;

namespace GH1x00Configurator.GUI 
{
  /// <summary>
  /// List view for SMS messages
  /// </summary>
  public interface ISmsList
  {
    /// <summary>
    /// Gets a value indicating whether received (true) or sent (false) messages are listed
    /// </summary>
    bool PhoneMessagesShowing { get; }

    /// <summary>
    /// Gets selected message
    /// </summary>
    SmsMessage SelectedMessage { get; }

    /// <summary>
    /// Swiches between showing sent or received messages
    /// </summary>
    /// <returns>true if list refresh succeeded, otherwise returns false</returns>
    bool RefreshMessages();

    /// <summary>
    /// Deletes selected messages
    /// </summary>
    void DeleteMessages();

    /// <summary>
    /// Gets messages from the device
    /// </summary>
    /// <param name="fromDate">A value filtering from date when selecting messages</param>
    /// <param name="toDate">A value filtering to date when selecting messages</param>
    /// <returns>SMS message collection</returns>
    List<SmsMessage> GetMessages(DateTime fromDate, DateTime toDate);

    /// <summary>
    /// Shows recieved messages with location data on the map
    /// </summary>
    void ShowAllOnMap();

    /// <summary>
    /// Occured after selecting SMS message
    /// </summary>
    event EventHandler SelectedMessageChanged;
  }
}
