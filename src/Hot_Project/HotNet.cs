/*
 * Encodes an outgoing message into bytes via a CodedOutputStream over a memory stream, then passes
 * the bytes with the message ID to Net.Send.
 */
using System.IO;
using Google.Protobuf;
using HotMsg;

namespace Hot_Project
{
	public class HotNet
	{
		public static void Send(MessageBase msg, bool isWait = true)
		{
			LogUtil.LogInfo("[HotMsgHandler]============[SendMsg]:" + msg.ToString());
			Net.Send(msg.MessageID, HotSerialize(msg), isWait);
		}

		private static byte[] HotSerialize(MessageBase msg)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				CodedOutputStream output = new CodedOutputStream(memoryStream);
				msg.Encode(output);
				// Without Flush, buffered bytes could be missing from ToArray.
				output.Flush();
				result = memoryStream.ToArray();
			}
			return result;
		}
	}
}
