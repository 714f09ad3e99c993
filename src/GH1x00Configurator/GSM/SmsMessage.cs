using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GH1x00Configurator.GSM
{
    /// <summary>
    /// A short message in PDU form (3GPP 23.040): an SMS-DELIVER (received) or an SMS-SUBMIT
    /// (sent). Equality is by reference, so two objects with the same PDU stay two rows.
    /// </summary>
    public class SmsMessage
    {
        /// <summary>
        /// The GSM 7-bit default alphabet (3GPP 23.038); the septet is the index.
        /// </summary>
        private const string Alphabet =
            "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\u001bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?" +
            "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";

        /// <summary>
        /// Characters of the extension table, reached through the escape septet 0x1B.
        /// </summary>
        private const string ExtensionChars = "\f^{}\\[~]|€";
        private static readonly byte[] ExtensionSeptets = { 0x0A, 0x14, 0x28, 0x29, 0x2F, 0x3C, 0x3D, 0x3E, 0x40, 0x65 };

        private const int MaxSeptets = 160;

        /// <summary>
        /// Decodes a PDU as the modem gives it (with the service centre address in front).
        /// </summary>
        /// <exception cref="GsmException">The PDU cannot be decoded.</exception>
        public SmsMessage(string pdu)
        {
            PduString = pdu;
            TimeStamp = DateTime.MinValue;
            MemoryStorage = MemoryStorageName.Unknown;
            try
            {
                decode(hexToBytes(pdu));
            }
            catch (Exception ex) when (ex is IndexOutOfRangeException || ex is ArgumentException || ex is FormatException)
            {
                throw new GsmException("Not a valid SMS PDU: " + pdu, ex);
            }
        }

        public string PduString { get; private set; }

        /// <summary>
        /// The sender of a received message, the recipient of a sent one.
        /// </summary>
        public string Address { get; private set; }

        public string MessageText { get; private set; }

        /// <summary>
        /// When the service centre took a received message, in local time; DateTime.MinValue for a
        /// sent message.
        /// </summary>
        public DateTime TimeStamp { get; private set; }

        public string ServiceCenterAddress { get; private set; }

        /// <summary>
        /// True for an SMS-SUBMIT.
        /// </summary>
        public bool IsSubmit { get; private set; }

        public MessageStatus Status { get; set; }

        /// <summary>
        /// The modem storage the message was read from; Unknown when it is not on the modem.
        /// </summary>
        public MemoryStorageName MemoryStorage { get; internal set; }

        /// <summary>
        /// The message's index in its modem storage (0 when it is not on the modem).
        /// </summary>
        public int Index { get; internal set; }

        /// <summary>
        /// Builds the SMS-SUBMIT PDU for a text in the GSM 7-bit alphabet: no service centre
        /// address (the modem's own), message reference 0, relative validity of 4 days. An
        /// 11-digit number gives a PDU that starts "0011000b".
        /// </summary>
        /// <exception cref="GsmException">The number is not a phone number or the text does not fit.</exception>
        public static string EncodeSubmit(string number, string text)
        {
            string digits = number == null ? string.Empty : number.Trim();
            bool international = digits.StartsWith("+", StringComparison.Ordinal);
            digits = digits.TrimStart('+');
            if (digits.Length == 0 || digits.Length > 20 || !isDigits(digits))
            {
                throw new GsmException("Not a phone number: " + number);
            }
            List<byte> septets = toSeptets(text ?? string.Empty);
            if (septets.Count > MaxSeptets)
            {
                throw new GsmException("The message is longer than " + MaxSeptets + " characters.");
            }

            StringBuilder pdu = new StringBuilder("001100");
            pdu.Append(digits.Length.ToString("x2", CultureInfo.InvariantCulture));
            pdu.Append(international ? "91" : "81");
            pdu.Append(swapSemiOctets(digits));
            pdu.Append("0000aa");
            pdu.Append(septets.Count.ToString("x2", CultureInfo.InvariantCulture));
            foreach (byte octet in packSeptets(septets))
            {
                pdu.Append(octet.ToString("x2", CultureInfo.InvariantCulture));
            }
            return pdu.ToString();
        }

        /// <summary>
        /// The number of octets AT+CMGS takes for a PDU: all but the service centre part.
        /// </summary>
        public static int TpduLength(string pdu)
        {
            return pdu.Length / 2 - 1 - Convert.ToInt32(pdu.Substring(0, 2), 16);
        }

        private void decode(byte[] octets)
        {
            int pos = 0;
            int scLength = octets[pos++];
            ServiceCenterAddress = scLength > 1 ? decodeNumber(octets[pos], octets, pos + 1, (scLength - 1) * 2) : string.Empty;
            pos += scLength;

            byte firstOctet = octets[pos++];
            IsSubmit = (firstOctet & 0x03) == 0x01;
            if (IsSubmit)
            {
                pos++; // TP-MR
            }

            int addressDigits = octets[pos++];
            byte addressType = octets[pos++];
            Address = decodeNumber(addressType, octets, pos, addressDigits);
            pos += (addressDigits + 1) / 2;

            pos++; // TP-PID
            byte dcs = octets[pos++];
            if (IsSubmit)
            {
                int validityFormat = (firstOctet >> 3) & 0x03;
                pos += validityFormat == 2 ? 1 : validityFormat == 0 ? 0 : 7;
            }
            else
            {
                TimeStamp = decodeTimeStamp(octets, pos);
                pos += 7;
            }

            int userDataLength = octets[pos++];
            bool hasHeader = (firstOctet & 0x40) != 0;
            int headerOctets = hasHeader ? octets[pos] + 1 : 0;
            if ((dcs & 0x0C) == 0x08)
            {
                MessageText = Encoding.BigEndianUnicode.GetString(octets, pos + headerOctets, userDataLength - headerOctets);
            }
            else if ((dcs & 0x0C) == 0x04)
            {
                MessageText = Encoding.GetEncoding(28591).GetString(octets, pos + headerOctets, userDataLength - headerOctets);
            }
            else
            {
                List<byte> septets = unpackSeptets(octets, pos, userDataLength);
                // A header is padded to a whole number of septets.
                int headerSeptets = (headerOctets * 8 + 6) / 7;
                MessageText = fromSeptets(septets.GetRange(headerSeptets, septets.Count - headerSeptets));
            }
        }

        private static string decodeNumber(byte type, byte[] octets, int pos, int digits)
        {
            if ((type & 0x70) == 0x50)
            {
                // alphanumeric sender: 7-bit text, the length counts semi-octets
                return fromSeptets(unpackSeptets(octets, pos, digits * 4 / 7));
            }
            StringBuilder number = new StringBuilder();
            if ((type & 0x70) == 0x10)
            {
                number.Append('+');
            }
            for (int i = 0; i < digits; i++)
            {
                int digit = (i % 2 == 0 ? octets[pos + i / 2] : octets[pos + i / 2] >> 4) & 0x0F;
                if (digit == 0x0F)
                {
                    break;
                }
                number.Append("0123456789*#abc"[digit]);
            }
            return number.ToString();
        }

        private static DateTime decodeTimeStamp(byte[] octets, int pos)
        {
            int[] field = new int[6];
            for (int i = 0; i < 6; i++)
            {
                field[i] = (octets[pos + i] & 0x0F) * 10 + (octets[pos + i] >> 4);
            }
            byte zone = octets[pos + 6];
            // quarters of an hour ahead of UTC; bit 3 is the sign
            int quarters = (zone & 0x07) * 10 + (zone >> 4);
            if ((zone & 0x08) != 0)
            {
                quarters = -quarters;
            }
            DateTime utc = new DateTime(2000 + field[0], field[1], field[2], field[3], field[4], field[5], DateTimeKind.Utc).AddMinutes(-15 * quarters);
            return utc.ToLocalTime();
        }

        private static List<byte> toSeptets(string text)
        {
            List<byte> septets = new List<byte>(text.Length);
            foreach (char c in text)
            {
                int index = Alphabet.IndexOf(c);
                int extension = ExtensionChars.IndexOf(c);
                if (index >= 0 && c != '\u001b')
                {
                    septets.Add((byte)index);
                }
                else if (extension >= 0)
                {
                    septets.Add(0x1B);
                    septets.Add(ExtensionSeptets[extension]);
                }
                else
                {
                    septets.Add((byte)'?');
                }
            }
            return septets;
        }

        private static string fromSeptets(List<byte> septets)
        {
            StringBuilder text = new StringBuilder(septets.Count);
            for (int i = 0; i < septets.Count; i++)
            {
                if (septets[i] == 0x1B && i + 1 < septets.Count)
                {
                    int extension = Array.IndexOf(ExtensionSeptets, septets[++i]);
                    text.Append(extension >= 0 ? ExtensionChars[extension] : ' ');
                }
                else
                {
                    text.Append(Alphabet[septets[i]]);
                }
            }
            return text.ToString();
        }

        private static List<byte> packSeptets(List<byte> septets)
        {
            List<byte> octets = new List<byte>();
            int bits = 0;
            int buffer = 0;
            foreach (byte septet in septets)
            {
                buffer |= septet << bits;
                bits += 7;
                while (bits >= 8)
                {
                    octets.Add((byte)buffer);
                    buffer >>= 8;
                    bits -= 8;
                }
            }
            if (bits > 0)
            {
                octets.Add((byte)buffer);
            }
            return octets;
        }

        private static List<byte> unpackSeptets(byte[] octets, int pos, int count)
        {
            List<byte> septets = new List<byte>(count);
            int bits = 0;
            int buffer = 0;
            while (septets.Count < count)
            {
                if (bits < 7)
                {
                    buffer |= octets[pos++] << bits;
                    bits += 8;
                }
                septets.Add((byte)(buffer & 0x7F));
                buffer >>= 7;
                bits -= 7;
            }
            return septets;
        }

        private static string swapSemiOctets(string digits)
        {
            StringBuilder swapped = new StringBuilder();
            string padded = digits.Length % 2 == 0 ? digits : digits + "f";
            for (int i = 0; i < padded.Length; i += 2)
            {
                swapped.Append(padded[i + 1]).Append(padded[i]);
            }
            return swapped.ToString();
        }

        private static bool isDigits(string value)
        {
            foreach (char c in value)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        private static byte[] hexToBytes(string hex)
        {
            if (hex == null || hex.Length % 2 != 0)
            {
                throw new FormatException("odd PDU length");
            }
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            }
            return bytes;
        }
    }
}
