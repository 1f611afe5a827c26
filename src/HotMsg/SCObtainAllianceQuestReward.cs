/*
 * Message 2683 carries a bool result, an optional errorCode and an optional nested DDropInfo.
 * result is always written; errorCode goes out only when nonzero, and dropInfo only when not null.
 * Decode resets result alone, so errorCode and dropInfo carry over from earlier values when the
 * input lacks them.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCObtainAllianceQuestReward : MessageBase
	{
		public override int MessageID => 2683;
		public bool result { get; set; }
		public int errorCode
		{
			get
			{
				return __pbn__errorCode;
			}
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}

		/// <summary>
		/// Set whenever errorCode is assigned and cleared only by ReseterrorCode.
		/// </summary>
		private bool has__pbn__errorCode;

		private int __pbn__errorCode;

		public bool errorCodeSpecified => has__pbn__errorCode;

		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}

		public DDropInfo dropInfo { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteBool(result);
			if (errorCode != 0)
			{
				writer.WriteTag(16u);
				writer.WriteInt32(errorCode);
			}
			if (dropInfo != null)
			{
				// Tag 26 is field 3 with wire type 2, here holding a nested DDropInfo rather than
				// a string.
				writer.WriteTag(26u);
				writer.WriteMessage(msrw =>
				{
				    if (dropInfo != null)
				    {
				        dropInfo.Encode(msrw);
				    }
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch(tag)
				{
					case 8u:
						result = reader.ReadBool();
						break;
					case 16u:
						errorCode = reader.ReadInt32();
						break;
					case 26u:
						reader.ReadMessage((msgr) =>
						{
						    dropInfo = new DDropInfo();
						    ((DDropInfo)dropInfo).Decode(msgr);
						});
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
