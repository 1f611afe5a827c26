/*
 * Result of message 2687: a bool result, optional errorCode, activitySN and difficultType, and an
 * optional DDropInfo. Each optional int records through its Specified flag whether it was
 * assigned, yet Encode checks only the value and drops any zero. Decode resets only result, so the
 * other fields keep their earlier values when the input lacks them.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCAllianceQuestAllPass : MessageBase
	{
		public override int MessageID => 2687;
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
		/// True once errorCode is assigned, including by Decode; ReseterrorCode clears it but keeps
		/// the stored number.
		/// </summary>
		private bool has__pbn__errorCode;

		private int __pbn__errorCode;

		public bool errorCodeSpecified => has__pbn__errorCode;

		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}

		public int activitySN
		{
			get
			{
				return __pbn__activitySN;
			}
			set
			{
				has__pbn__activitySN = true;
				__pbn__activitySN = value;
			}
		}

		private bool has__pbn__activitySN;

		private int __pbn__activitySN;

		public bool activitySNSpecified => has__pbn__activitySN;

		public void ResetactivitySN()
		{
			has__pbn__activitySN = false;
		}

		public int difficultType
		{
			get
			{
				return __pbn__difficultType;
			}
			set
			{
				has__pbn__difficultType = true;
				__pbn__difficultType = value;
			}
		}

		private bool has__pbn__difficultType;

		private int __pbn__difficultType;

		public bool difficultTypeSpecified => has__pbn__difficultType;

		public void ResetdifficultType()
		{
			has__pbn__difficultType = false;
		}

		public DDropInfo dropInfo { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			// result is always written, so even false appears on the wire as field 1.
			writer.WriteTag(8u);
			writer.WriteBool(result);
			if (errorCode != 0)
			{
				writer.WriteTag(16u);
				writer.WriteInt32(errorCode);
			}
			if (activitySN != 0)
			{
				writer.WriteTag(24u);
				writer.WriteInt32(activitySN);
			}
			// A difficultType of 0 is never sent; the decoder then leaves its own value and flag
			// as they were.
			if(difficultType != 0)
			{
				writer.WriteTag(32u);
				writer.WriteInt32(difficultType);
			}
			if (dropInfo != null)
			{
				writer.WriteTag(42u);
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
					case 24u:
						activitySN = reader.ReadInt32();
						break;
					case 32u:
						difficultType = reader.ReadInt32();
						break;
					// Tag 42 is field 5, length-delimited; the nested bytes are handed to a new
					// DDropInfo.
					case 42u:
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
