/*
 * Frames text messages as byte packets: a header of a 0x02 start byte, one type byte, the body
 * length written as decimal text and a 0x03 end byte, followed by the raw body. TcpMessage encodes
 * the string with the shared MessageEncoding, then builds its header from the resulting byte
 * count, so the length counts bytes, not characters. Because the number of length digits varies, a
 * reader must scan to the end byte to find where the body begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Biz.Common.TerminalProccessCommunication
{
    public class CommunicationMessage
    {
        public const byte Start = 0x02;
        public const byte End = 0x03;
        /// <summary>
        /// Thirty seconds, expressed in milliseconds.
        /// </summary>
        public const int TimeOutMiliSeconds = 30 * 1000;
        public const string KEEP_ALIVE_STRING = "KEEP ALIVE!";
        public static readonly byte[] KEEP_ALIVE_MESSAGE = Encoding.ASCII.GetBytes(KEEP_ALIVE_STRING);
        /// <summary>
        /// Static and settable, so changing it affects every message built afterwards, both its
        /// body and its length digits.
        /// </summary>
        public static Encoding MessageEncoding = Encoding.ASCII;
        public enum MessageType
        {
            Message = 0,
            /// <summary>
            /// Implicitly 1; this value is written as the header's type byte.
            /// </summary>
            KeepAlive
        }

        public class MessageHeader
        {
            #region Properties
            MessageType _type;
            public MessageType Type
            {
                get { return _type; }
                set { _type = value; }
            }
            int _bodyLength;
            public int BodyLength
            {
                get { return _bodyLength; }
                set { _bodyLength = value; }
            }
            #endregion

            #region Methods

            public MessageHeader(int bodyLength, MessageType type)
            {
                this.BodyLength = bodyLength;
                this.Type = type;
            }

            public byte[] ToByteArray()
            {
                List<byte> result = new List<byte>();
                result.Add(Start);
                result.Add((byte)this.Type);
                // Example: a 12-byte body yields the ASCII digits '1' and '2', giving the header
                // 02 00 31 32 03 for a normal message.
                result.AddRange(CommunicationMessage.MessageEncoding.GetBytes(this.BodyLength.ToString()));
                result.Add(End);
                return result.ToArray();
            }
            #endregion
        }

        public class TcpMessage
        {
            #region Properties
            MessageHeader _header;
            public MessageHeader Header
            {
                get { return _header; }
                set { _header = value; }
            }
            byte[] _body;
            public byte[] Body
            {
                get { return _body; }
                set { _body = value; }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Leaves Header and Body null; both must be set before ToByteArray is called.
            /// </summary>
            public TcpMessage()
            {
            }

            public TcpMessage(string message, MessageType type = MessageType.Message)
            {
                this.Body = MessageEncoding.GetBytes(message);
                this.Header = new MessageHeader(this.Body.Length, type);
            }

            public byte[] ToByteArray()
            {
                List<byte> result = new List<byte>();
                result.AddRange(this.Header.ToByteArray());
                result.AddRange(this.Body);
                return result.ToArray();
            }
            #endregion
        }
        public CommunicationMessage()
        {
        }
    }
}
