using System;
using System.Collections.Generic;

namespace GH1x00Configurator.Common.Messages
{
    /// <summary>
    /// One configuration message of a tracker: its kind, its number within that kind and its
    /// parameters. Changed marks a message edited since it was last read, sent or saved.
    /// </summary>
    [Serializable]
    public class ConfigMessage
    {
        private readonly List<ConfigParam> parameters = new List<ConfigParam>();

        public ConfigMessage(ConfigMessageType type, int number, string formatedCode, string name)
        {
            Type = type;
            Number = number;
            FormatedCode = formatedCode;
            Name = name;
        }

        public ConfigMessageType Type { get; private set; }

        public int Number { get; private set; }

        /// <summary>
        /// The message's code as the tracker knows it, e.g. "RQST4".
        /// </summary>
        public string FormatedCode { get; private set; }

        /// <summary>
        /// The caption the configuration page shows for the message.
        /// </summary>
        public string Name { get; set; }

        public List<ConfigParam> Params
        {
            get { return parameters; }
        }

        public bool Changed { get; set; }

        public ConfigMessage Clone()
        {
            ConfigMessage copy = new ConfigMessage(Type, Number, FormatedCode, Name);
            foreach (ConfigParam param in parameters)
            {
                copy.Params.Add(new ConfigParam(param.Name, param.Value));
            }
            copy.Changed = Changed;
            return copy;
        }
    }
}
