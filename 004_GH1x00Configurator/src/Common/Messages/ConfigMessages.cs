using System;
using System.Collections.Generic;

namespace GH1x00Configurator.Common.Messages
{
    /// <summary>
    /// A set of configuration messages. The Find* methods and ChangedMessages return sets that hold
    /// the same message objects, so changes made through them reach this set.
    /// </summary>
    [Serializable]
    public class ConfigMessages : List<ConfigMessage>
    {
        public ConfigMessages()
        {
        }

        public ConfigMessages(IEnumerable<ConfigMessage> messages) : base(messages)
        {
        }

        public void Add(ConfigMessages messages)
        {
            if (messages != null)
            {
                AddRange(messages);
            }
        }

        public ConfigMessages FindByType(ConfigMessageType type)
        {
            return new ConfigMessages(FindAll(message => message.Type == type));
        }

        public ConfigMessage FindFirstByType(ConfigMessageType type)
        {
            return Find(message => message.Type == type);
        }

        public ConfigMessage FindFirstByTypeAndNumber(ConfigMessageType type, int number)
        {
            return Find(message => message.Type == type && message.Number == number);
        }

        public bool HasChanges
        {
            get { return Exists(message => message.Changed); }
        }

        public ConfigMessages ChangedMessages
        {
            get { return new ConfigMessages(FindAll(message => message.Changed)); }
        }

        public void ClearChanges()
        {
            ForEach(message => message.Changed = false);
        }

        /// <summary>
        /// A deep copy: the copy's messages and parameters are new objects.
        /// </summary>
        public ConfigMessages Clone()
        {
            return new ConfigMessages(ConvertAll(message => message.Clone()));
        }
    }
}
