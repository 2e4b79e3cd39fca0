/*
 * Prints, as hyphen-separated hex, the framed bytes of each command-line argument sent as a text
 * message, then the frame of one keep-alive message.
 */
using System;
using Biz.Common.TerminalProccessCommunication;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            foreach (string argument in args)
            {
                Console.WriteLine(BitConverter.ToString(new CommunicationMessage.TcpMessage(argument).ToByteArray()));
            }
            // Built after the loop, so its frame always prints last.
            var keepAlive = new CommunicationMessage.TcpMessage(CommunicationMessage.KEEP_ALIVE_STRING, CommunicationMessage.MessageType.KeepAlive);
            Console.WriteLine(BitConverter.ToString(keepAlive.ToByteArray()));
        }
    }
}
