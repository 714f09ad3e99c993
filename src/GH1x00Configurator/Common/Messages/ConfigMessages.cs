using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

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

        /// <summary>
        /// Copies the parameter values of each source message into this set's message of the same
        /// Type and Number (parameter by parameter, by position); source messages without a match
        /// are skipped. With markChanged, a message that gets a different value is marked changed;
        /// without it the values are those the tracker holds, so each matched message is marked
        /// unchanged.
        /// </summary>
        public void SetValues(ConfigMessages source, bool markChanged)
        {
            foreach (ConfigMessage from in source)
            {
                ConfigMessage to = FindFirstByTypeAndNumber(from.Type, from.Number);
                if (to == null)
                {
                    continue;
                }
                for (int i = 0; i < from.Params.Count && i < to.Params.Count; i++)
                {
                    if (to.Params[i].Value != from.Params[i].Value)
                    {
                        to.Params[i].Value = from.Params[i].Value;
                        to.Changed |= markChanged;
                    }
                }
                if (!markChanged)
                {
                    to.Changed = false;
                }
            }
        }

        /// <summary>
        /// The set as an element of the given name holding one Message element per message:
        /// &lt;Message Type="GeneralSettings" Number="0" Code="GEN" Name="..."&gt;&lt;Param Name="..." Value="..."/&gt;...
        /// </summary>
        public XmlElement ToXml(XmlDocument document, string elementName)
        {
            XmlElement element = document.CreateElement(elementName);
            foreach (ConfigMessage message in this)
            {
                XmlElement messageElement = document.CreateElement("Message");
                messageElement.SetAttribute("Type", message.Type.ToString());
                messageElement.SetAttribute("Number", message.Number.ToString(CultureInfo.InvariantCulture));
                messageElement.SetAttribute("Code", message.FormatedCode);
                messageElement.SetAttribute("Name", message.Name);
                foreach (ConfigParam param in message.Params)
                {
                    XmlElement paramElement = document.CreateElement("Param");
                    paramElement.SetAttribute("Name", param.Name);
                    paramElement.SetAttribute("Value", param.Value);
                    messageElement.AppendChild(paramElement);
                }
                element.AppendChild(messageElement);
            }
            return element;
        }

        /// <summary>
        /// Reads the Message elements under the given element (the form ToXml writes).
        /// </summary>
        public static ConfigMessages FromXml(XmlElement element)
        {
            ConfigMessages messages = new ConfigMessages();
            foreach (XmlElement messageElement in element.SelectNodes("Message"))
            {
                ConfigMessage message = new ConfigMessage(
                    (ConfigMessageType)Enum.Parse(typeof(ConfigMessageType), messageElement.GetAttribute("Type")),
                    int.Parse(messageElement.GetAttribute("Number"), CultureInfo.InvariantCulture),
                    messageElement.GetAttribute("Code"), messageElement.GetAttribute("Name"));
                foreach (XmlElement paramElement in messageElement.SelectNodes("Param"))
                {
                    message.Params.Add(new ConfigParam(paramElement.GetAttribute("Name"), paramElement.GetAttribute("Value")));
                }
                messages.Add(message);
            }
            return messages;
        }
    }
}
