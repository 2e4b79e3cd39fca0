/*
 * Checks the bytes TcpMessage.ToByteArray produces: 0x02, a type byte (0x00 for messages, 0x01 for
 * keep-alive), the body's byte length as ASCII decimal digits, 0x03, then the body. Frame renders
 * the bytes as hyphenated hex so the expected values can be read directly.
 */
using System;
using System.Text;
using Xunit;

namespace Biz.Common.TerminalProccessCommunication.Tests
{
    public class CommunicationMessageTests
    {
        static string Frame(CommunicationMessage.TcpMessage message)
        {
            return BitConverter.ToString(message.ToByteArray());
        }

        [Fact]
        public void TextMessageIsFramedWithItsByteLengthInDigits()
        {
            // The five-byte body gives the single length digit 0x35.
            Assert.Equal("02-00-35-03-68-65-6C-6C-6F", Frame(new CommunicationMessage.TcpMessage("hello")));
            // Twelve bytes give two digits, 0x31 0x32.
            Assert.Equal("02-00-31-32-03-68-65-6C-6C-6F-2C-20-77-6F-72-6C-64", Frame(new CommunicationMessage.TcpMessage("hello, world")));
            // An empty body still carries the length digit 0x30.
            Assert.Equal("02-00-30-03", Frame(new CommunicationMessage.TcpMessage("")));
        }

        [Fact]
        public void KeepAliveIsFramedWithTypeOne()
        {
            var message = new CommunicationMessage.TcpMessage(CommunicationMessage.KEEP_ALIVE_STRING, CommunicationMessage.MessageType.KeepAlive);
            Assert.Equal("02-01-31-31-03-" + BitConverter.ToString(CommunicationMessage.KEEP_ALIVE_MESSAGE), Frame(message));
        }

        [Fact]
        public void MessageAssembledFromPartsIsHeaderThenBody()
        {
            var message = new CommunicationMessage.TcpMessage();
            message.Header = new CommunicationMessage.MessageHeader(3, CommunicationMessage.MessageType.Message);
            message.Body = new byte[] { 0x00, 0xFF, 0x03 };
            // Body bytes, including a 0x03, follow the header unchanged.
            Assert.Equal("02-00-33-03-00-FF-03", Frame(message));
        }

        [Fact]
        public void EncodingDecidesBodyBytesAndLength()
        {
            // Under the default ASCII encoding, é becomes 0x3F, so the length stays 5.
            Assert.Equal("02-00-35-03-68-3F-6C-6C-6F", Frame(new CommunicationMessage.TcpMessage("héllo")));
            try
            {
                CommunicationMessage.MessageEncoding = Encoding.UTF8;
                Assert.Equal("02-00-36-03-68-C3-A9-6C-6C-6F", Frame(new CommunicationMessage.TcpMessage("héllo")));
            }
            finally
            {
                // MessageEncoding is static, so it is restored even when the assertion fails,
                // which keeps other tests on ASCII.
                CommunicationMessage.MessageEncoding = Encoding.ASCII;
            }
        }
    }
}
