using System;
using System.Collections.Generic;
using GH1x00Configurator.Common.Events;
using GH1x00Configurator.GSM;

namespace GH1x00Configurator
{
    /// <summary>
    /// Notifies registered event handlers about specific SMS event
    /// </summary>
    public sealed class SmsEventObserver
    {
        #region Fields

        /// <summary>
        /// Only assigned in the constructor and used for the start and stop debug messages.
        /// </summary>
        private Jalterex.Logging.ILog _logger;
        /// <summary>
        /// Starts false, so incoming messages are dropped until Start is called.
        /// </summary>
        private bool _observing;
        /// <summary>
        /// Handlers keyed by response type, each list kept in registration order and run in that
        /// order.
        /// </summary>
        private Dictionary<SmsResponseType, List<EventHandlingDelegate>> _handlersDict;
        /// <summary>
        /// Run for every parsed response, after the type-specific handlers.
        /// </summary>
        private List<EventHandlingDelegate> _globalHandlers;
        
        #endregion

        #region Singleton implementation

        /// <summary>
        /// Returns only instance of current class
        /// </summary>
        public static SmsEventObserver Instance
        {
            // The null check is not under a lock, so two threads arriving together could each
            // create an instance and both would subscribe to incoming messages.
            get
            {
                if (_instance == null)
                {
                    _instance = new SmsEventObserver();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        private SmsEventObserver()
        {
            // The logger is named after the runtime type of this class.
            _logger = Jalterex.Logging.LogManager.GetLogger(GetType());
            
            _handlersDict = new Dictionary<SmsResponseType, List<EventHandlingDelegate>>();
            // Both collections exist from construction on, so the register methods never need a
            // null check on them.
            _globalHandlers = new List<EventHandlingDelegate>();

            // Subscribe to new SMS event
            SMS.Default.NewMessageReceived += new EventHandler<MessageEventArgs>(SMS_NewMessageReceived);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers event handling applicable to all device's responses
        /// </summary>
        /// <param name="handler">Pointer to function handling the event</param>
        public void RegisterEventHandling(EventHandlingDelegate handler)
        {
            // Adding the same handler twice makes it run twice per message, because the list
            // allows duplicates.
            lock (_SyncRoot)
            {
                _globalHandlers.Add(handler);
            }
        }

        /// <summary>
        /// Registers event handling for particular SMS response type
        /// </summary>
        /// <param name="smsResponseType">Type of the SMS response (alarm, geofence, etc.)</param>
        /// <param name="handler">Pointer to function handling the event</param>
        public void RegisterEventHandling(SmsResponseType smsResponseType, EventHandlingDelegate handler)
        {
            // The lock keeps a registration from changing a list while a message is being
            // dispatched from it.
            lock (_SyncRoot)
            {
                // Add event hanling
                if (!_handlersDict.ContainsKey(smsResponseType))
                {
                    _handlersDict.Add(smsResponseType, new List<EventHandlingDelegate>());
                }
                // Duplicates are not filtered; IsRegistered can be checked first to avoid them.
                _handlersDict[smsResponseType].Add(handler);
            }
        }
        
        /// <summary>
        /// Unregisters all event handling for particular SMS response type
        /// </summary>
        /// <param name="smsResponseType">Type of the SMS response (alarm, geofence, etc.)</param>
        public void UnregisterEventHandling(SmsResponseType smsResponseType)
        {
            // Removes the whole list for the type, so later messages of that type reach only the
            // global handlers.
            lock (_SyncRoot)
            {
                // Remove event handling
                if (_handlersDict.ContainsKey(smsResponseType))
                {
                    _handlersDict.Remove(smsResponseType);
                }
            }
        }

        /// <summary>
        /// Unregisters event handler for particular SMS response type
        /// </summary>
        /// <param name="smsResponseType">Type of the SMS response (alarm, geofence, etc.)</param>
        /// <param name="handler">Handler to be removed</param>
        /// <returns>true, if handler was removed, otherwise false</returns>
        public bool UnregisterEventHandling(SmsResponseType smsResponseType, EventHandlingDelegate handler)
        {
            // Removes one occurrence of the handler; if it was registered twice, one copy stays.
            lock (_SyncRoot)
            {
                if (_handlersDict.ContainsKey(smsResponseType))
                {
                    List<EventHandlingDelegate> list = _handlersDict[smsResponseType];
                    if (list == null || list.Count == 0)
                    {
                        // Removing from an empty list returns false, the same answer as an unknown
                        // response type.
                        return false;
                    }

                    // Remove event hanling
                    return list.Remove(handler);
                }
                return false;
            }
        }

        /// <summary>
        /// Checks if handler is already registered for specified device's response
        /// </summary>
        /// <param name="smsResponseType">Response type we need to look registration for</param>
        /// <param name="handler">Handler method to be checked for registration</param>
        /// <returns>true, if handler is subscribed, otherwise false</returns>
        public bool IsRegistered(SmsResponseType smsResponseType, EventHandlingDelegate handler)
        {
            // Only type-specific registrations are checked; global handlers are not seen here.
            lock (_SyncRoot)
            {
                if (_handlersDict.ContainsKey(smsResponseType))
                {
                    return (_handlersDict[smsResponseType].Contains(handler));
                }
                return false;
            }
        }
        
        /// <summary>
        /// Start observing SMS events
        /// </summary>
        public void Start()
        {
            // Calling Start twice logs only once and has no other effect.
            lock (_SyncRoot)
            {
                if (!_observing)
                {
                    _observing = true;
                    _logger.Debug("SMS events observing started");
                }
            }
        }

        /// <summary>
        /// Stop observing SMS events
        /// </summary>
        public void Stop()
        {
            lock (_SyncRoot)
            {
                if (_observing)
                {
                    _observing = false;
                    _logger.Debug("SMS events observing stopped");
                }
            }
        }

        #endregion

        #region SMS events

        /// <summary>
        /// Handles incoming SMS messages and forwards them to GSM device response/event handler
        /// if such was registered.
        /// </summary>
        void SMS_NewMessageReceived(object sender, MessageEventArgs e)
        {
            // Handlers run while the lock is held, so a handler that calls back into Register or
            // Unregister from another thread will wait until dispatch ends.
            lock (_SyncRoot)
            {
                // Do not handle SMS if not observing
                if (!_observing)
                    return;

                // Parse response
                ISmsResponse response = SmsResponseParser.ParseResponse(e.Message);

                // Handle observed message
                if (response != null)
                {
                    // Invoke handlers bound to particular event type
                    if (_handlersDict.ContainsKey(response.SmsResponseType))
                    {
                        // The list is read by index under the lock; handlers that change it on the
                        // same thread can skip or repeat entries.
                        List<EventHandlingDelegate> list = _handlersDict[response.SmsResponseType];
                        if (list != null)
                        {
                            for (int i = 0; i < list.Count; i++)
                            {
                                EventHandlingDelegate handler = list[i];
                                // An exception thrown by a handler leaves the loop, so later
                                // handlers and the global handlers do not run for that message.
                                handler(response);
                            }
                        }
                    }

                    // Invoke global handlers
                    for (int i = 0; i < _globalHandlers.Count; i++)
                    {
                        EventHandlingDelegate handler = _globalHandlers[i];
                        // Messages that the parser returns as null are never passed to any
                        // handler, not even the global ones.
                        handler(response);
                    }
                }
             }
        }

        #endregion

        #region Private definitions

        private static SmsEventObserver _instance = null;
        /// <summary>
        /// Created lazily by _SyncRoot; the creation itself is not locked.
        /// </summary>
        private object _syncRoot = null;
        private object _SyncRoot
        {
            get
            {
                if (_syncRoot == null)
                    _syncRoot = new object();
                return _syncRoot;
            }
        }

        #endregion
    }
}
