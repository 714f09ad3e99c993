using System;

namespace GH1x00Configurator.Common.Messages
{
    /// <summary>
    /// One parameter of a configuration message; its value is kept as text.
    /// </summary>
    [Serializable]
    public class ConfigParam
    {
        public ConfigParam(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// True for the flag value "1".
        /// </summary>
        public bool ToBool
        {
            get { return Value == "1"; }
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
