using System.Collections.Generic;
using System.Xml.Serialization;

namespace GH1x00Configurator
{
    public class ModemItemConfigList : List<ModemItemConfig>
    {
        #region Constructors
        internal ModemItemConfigList()
            : base()
        {
        }

        internal ModemItemConfigList(IEnumerable<ModemItemConfig> collection)
            : base(collection)
        {
        }

        internal ModemItemConfigList(int capacity)
            : base(capacity)
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Lookup by IMEI; reading gives null when no entry matches.
        /// </summary>
        internal ModemItemConfig this[long imei]
        {
            get
            {
                return Find(imei);
            }
            // Replacing removes the old entry and appends the new one, so it moves to the end; the
            // value's own Imei is not compared with the key.
            set
            {
                ModemItemConfig mic = Find(imei);
                if (mic == null)
                {
                    base.Add(value);
                    return;
                }

                base.Remove(mic);
                base.Add(value);
            }
        }
        #endregion Properties

        #region Private methods
        /// <summary>
        /// Linear scan returning the first match; entries added through List methods can share an
        /// IMEI.
        /// </summary>
        private ModemItemConfig Find(long imei)
        {
            foreach (ModemItemConfig mic in this)
            {
                if (mic.Imei == imei)
                {
                    return mic;
                }
            }

            return null;
        }
        #endregion Private methods
    }

    public class ModemItemConfig
    {
        #region Private variables
        long imei;
        bool moveSmsToComputer;
        #endregion Private variables

        #region Constructors
        public ModemItemConfig()
        {
        }

        public ModemItemConfig(long imei, bool moveSmsToComputer) : this()
        {
            this.imei = imei;
            this.moveSmsToComputer = moveSmsToComputer;
        }
        #endregion Constructors

        #region Properties
        public bool MoveSmsTocomputer
        {
            get { return moveSmsToComputer; }
            set { moveSmsToComputer = value; }
        }

        public long Imei
        {
            get { return imei; }
            set { imei = value; }
        }

        #endregion Properties

        /// <summary>
        /// Equality uses only the IMEI, so Remove and Contains ignore MoveSmsTocomputer.
        /// </summary>
        public override bool Equals(object obj)
        {
            ModemItemConfig m2 = obj as ModemItemConfig;
            if (m2 != null)
            {
                if (this.imei == m2.imei)
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Keeps the low 32 bits in an unchecked context, e.g. 4294967297 hashes to 1; this
            // still agrees with Equals.
            return (int)imei;
        }
    }
}
