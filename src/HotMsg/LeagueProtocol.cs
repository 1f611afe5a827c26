/*
 * Defines league message types, each a MessageBase subclass that returns a fixed MessageID and
 * writes and reads its own protobuf encoding with Google.Protobuf streams. Encode writes each
 * field as a tag followed by its value, in field-number order. Decode reads tags until ReadTag
 * yields 0, dispatches on the combined tag value, and skips any field it does not match. Most CS
 * classes carry request arguments, and the SC class with the next MessageID carries a result flag
 * plus an optional errorCode, so pairs such as 2115 and 2116 line up. Several classes keep
 * presence state next to a value, which is read through the Specified properties and cleared by
 * the Reset methods.
 */
using System.Collections.Generic;
using Google.Protobuf;
namespace HotMsg
{
	/// <summary>
	/// Reply with a bool result in field 1 and an int32 errorCode in field 2. Every SC class below
	/// that has result and errorCode repeats this layout exactly and differs only in MessageID.
	/// </summary>
	public class SCCreateLeague : MessageBase
	{
		/// <summary>
		/// Written on every Encode, so false is sent explicitly as a zero varint rather than
		/// omitted.
		/// </summary>
		public bool result { get; set; }

		/// <summary>
		/// Presence flag set by every assignment to errorCode, including the one Decode makes; only
		/// errorCodeSpecified reads it.
		/// </summary>
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		/// <summary>
		/// Clears the flag without touching the stored number.
		/// </summary>
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		/// <summary>
		/// Each class in this file returns a different number here, running from 2106 to 2128.
		/// </summary>
		public override int MessageID => 2106;
		public override void Encode(CodedOutputStream writer)
		{
			// WriteTag combines field number and wire type into one varint, here 1 << 3 | 0 = 8,
			// which is the value Decode's first case matches.
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			// A zero code writes nothing, so a decoder never assigns errorCode and its
			// errorCodeSpecified stays false, the same as when no code was sent.
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Resets result so that a stream without field 1 reads as false.
			result = default;
			// ReadTag returns 0 at the end of the input, which ends the loop; if a field appears
			// twice, it is read again and the last value wins.
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					// Case labels are full tag values: field 1 as varint is 8 and field 2 as
					// varint is 16, so a known field arriving with another wire type falls to the
					// default branch.
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						// An unmatched field is skipped according to its wire type instead of
						// raising an error, so extra fields from a sender do not stop decoding.
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Request naming a league by id together with a free-text content; both fields are written on
	/// every Encode.
	/// </summary>
	public class CSLeagueRequest : MessageBase
	{
		public long leagueId { get; set; }

		public string content { get; set; }

		public override int MessageID => 2107;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
			// Strings use the length-delimited wire type, giving tag 2 << 3 | 2 = 18.
			writer.WriteTag(2, WireFormat.WireType.LengthDelimited);
			// A null content is sent as an empty string, and Decode also starts content at "", so
			// the property reads as empty rather than null after a round trip.
			writer.WriteString(content ?? "");
		}

		public override void Decode(CodedInputStream reader)
		{
			leagueId = default;
			content = "";
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.LengthDelimited):
						content = reader.ReadString();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Reply paired with CSLeagueRequest through MessageIDs 2107 and 2108, encoded like
	/// SCCreateLeague.
	/// </summary>
	public class SCLeagueRequest : MessageBase
	{
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		public override int MessageID => 2108;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			result = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Carries humanId and leagueId as int64 varints in fields 1 and 2; CSLeagueRequestReject and
	/// CSLeagueKick use the identical layout and differ only in MessageID.
	/// </summary>
	public class CSLeagueRequestAccept : MessageBase
	{
		public long humanId { get; set; }

		public long leagueId { get; set; }

		public override int MessageID => 2109;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			// Both ids are written even when zero, so a zero id still costs a one-byte tag and a
			// one-byte varint.
			writer.WriteInt64(humanId);
			writer.WriteTag(2, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
		}

		public override void Decode(CodedInputStream reader)
		{
			// Both ids are reset first, so a message missing either field decodes that id as 0.
			humanId = default;
			leagueId = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						humanId = reader.ReadInt64();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Reply paired with CSLeagueRequestAccept (2109/2110), same layout as SCCreateLeague.
	/// </summary>
	public class SCLeagueRequestAccept : MessageBase
	{
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		public override int MessageID => 2110;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			result = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Same two-field layout as CSLeagueRequestAccept, told apart only by MessageID 2111.
	/// </summary>
	public class CSLeagueRequestReject : MessageBase
	{
		public long humanId { get; set; }

		public long leagueId { get; set; }

		public override int MessageID => 2111;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(humanId);
			writer.WriteTag(2, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
		}

		public override void Decode(CodedInputStream reader)
		{
			humanId = default;
			leagueId = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						humanId = reader.ReadInt64();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Reply paired with CSLeagueRequestReject (2111/2112), same layout as SCCreateLeague.
	/// </summary>
	public class SCLeagueRequestReject : MessageBase
	{
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		public override int MessageID => 2112;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			result = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Single-field request with the league id in field 1, written even when it is 0.
	/// </summary>
	public class CSLeagueLeave : MessageBase
	{
		public long leagueId { get; set; }

		public override int MessageID => 2113;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
		}

		public override void Decode(CodedInputStream reader)
		{
			leagueId = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Reply paired with CSLeagueLeave (2113/2114), same layout as SCCreateLeague.
	/// </summary>
	public class SCLeagueLeave : MessageBase
	{
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		public override int MessageID => 2114;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			result = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Same humanId/leagueId layout as CSLeagueRequestAccept under MessageID 2115.
	/// </summary>
	public class CSLeagueKick : MessageBase
	{
		public long humanId { get; set; }

		public long leagueId { get; set; }

		public override int MessageID => 2115;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(humanId);
			writer.WriteTag(2, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
		}

		public override void Decode(CodedInputStream reader)
		{
			humanId = default;
			leagueId = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						humanId = reader.ReadInt64();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Reply paired with CSLeagueKick (2115/2116), same layout as SCCreateLeague.
	/// </summary>
	public class SCLeagueKick : MessageBase
	{
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode { get
			{ return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified { get { 
			return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		public override int MessageID => 2116;
		public override
		void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override
		void Decode(CodedInputStream reader)
		{
			result = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Three fields, all written unconditionally: humanId in field 1, rank as int32 in field 2, and
	/// leagueId in field 3.
	/// </summary>
	public class CSLeagueChangeRank : MessageBase
	{
		public long humanId { get; set; }

		public int rank { get; set; }

		public long leagueId { get; set; }

		public override int MessageID => 2117;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(humanId);
			writer.WriteTag(2, WireFormat.WireType.Varint);
			// A negative rank written through WriteInt32 is sign-extended to a ten-byte varint,
			// and ReadInt32 in Decode takes the low 32 bits back.
			writer.WriteInt32(rank);
			writer.WriteTag(3, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
		}

		public override void Decode(CodedInputStream reader)
		{
			humanId = default;
			rank = default;
			leagueId = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						humanId = reader.ReadInt64();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						rank = reader.ReadInt32();
						break;
					case 3 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Reply paired with CSLeagueChangeRank (2117/2118), same layout as SCCreateLeague.
	/// </summary>
	public class SCLeagueChangeRank : MessageBase
	{
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		public override int MessageID => 2118;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			result = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Field 1 holds leagueId and field 2 holds leaderId. This is the reverse of the
	/// humanId-then-leagueId order above, so this class cannot be decoded with those layouts.
	/// </summary>
	public class CSLeagueDismiss : MessageBase
	{
		public long leagueId { get; set; }

		public long leaderId { get; set; }

		public override int MessageID => 2119;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
			writer.WriteTag(2, WireFormat.WireType.Varint);
			writer.WriteInt64(leaderId);
		}

		public override void Decode(CodedInputStream reader)
		{
			leagueId = default;
			leaderId = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						leaderId = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Reply paired with CSLeagueDismiss (2119/2120), same layout as SCCreateLeague.
	/// </summary>
	public class SCLeagueDismiss : MessageBase
	{
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified
		{
			get {
				return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		public override int MessageID => 2120;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			result = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Partial-update request. leagueId is always written, while every other field tracks its own
	/// presence and is written only when its value differs from the type default.
	/// </summary>
	public class CSLeagueChangeSetting : MessageBase
	{
		public long leagueId { get; set; }

		/// <summary>
		/// name, description and leagueNotice share this pattern: a null backing string reads as
		/// "", and any assignment sets the presence flag, even an assignment of null.
		/// </summary>
		private bool has__pbn__name;
		private string __pbn__name;
		public string name
		{
			get { return __pbn__name ?? ""; }
			set { has__pbn__name = true; __pbn__name = value; }
		}
		public bool nameSpecified
		{
			get { return has__pbn__name; }
		}
		/// <summary>
		/// Clears the flag without touching the stored string.
		/// </summary>
		public void Resetname()
		{
			has__pbn__name = false;
		}

		private bool has__pbn__description;
		private string __pbn__description;
		public string description
		{
			get { return __pbn__description ?? ""; }
			set { has__pbn__description = true; __pbn__description = value; }
		}
		public bool descriptionSpecified
		{
			get { return has__pbn__description; }
		}
		public void Resetdescription()
		{
			has__pbn__description = false;
		}

		private bool has__pbn__banner;
		private int __pbn__banner;
		public int banner
		{
			get { return __pbn__banner; }
			set { has__pbn__banner = true; __pbn__banner = value; }
		}
		public bool bannerSpecified
		{
			get { return has__pbn__banner; }
		}
		public void Resetbanner()
		{
			has__pbn__banner = false;
		}

		/// <summary>
		/// Tri-state backing value where -1 means never set, 0 means false and 1 means true, so one
		/// int holds both value and presence.
		/// </summary>
		private int __pbn__needRequest = -1;
		public bool needRequest
		{
			// Any backing value other than 1, including the initial -1, reads as false.
			get { return __pbn__needRequest == 1; }
			set { __pbn__needRequest = value ? 1 : 0; }
		}
		public bool needRequestSpecified
		{
			// Presence comes from the backing value instead of a separate flag; ResetneedRequest
			// puts it back to -1, which also makes the getter read false.
			get { return __pbn__needRequest != -1; }
		}
		public void ResetneedRequest()
		{
			__pbn__needRequest = -1;
		}

		private bool has__pbn__requiredTrophies;
		private int __pbn__requiredTrophies;
		public int requiredTrophies
		{
			get { return __pbn__requiredTrophies; }
			set { has__pbn__requiredTrophies = true; __pbn__requiredTrophies = value; }
		}
		public bool requiredTrophiesSpecified
		{
			get { return has__pbn__requiredTrophies; }
		}
		public void ResetrequiredTrophies()
		{
			has__pbn__requiredTrophies = false;
		}

		private bool has__pbn__language;
		private int __pbn__language;
		public int language
		{
			get { return __pbn__language; }
			set { has__pbn__language = true; __pbn__language = value; }
		}
		public bool languageSpecified
		{
			get { return has__pbn__language; }
		}
		public void Resetlanguage()
		{
			has__pbn__language = false;
		}

		private bool has__pbn__bannerBackgroud;
		private int __pbn__bannerBackgroud;
		public int bannerBackgroud
		{
			get { return __pbn__bannerBackgroud; }
			set { has__pbn__bannerBackgroud = true; __pbn__bannerBackgroud = value; }
		}
		public bool bannerBackgroudSpecified
		{
			get { return has__pbn__bannerBackgroud; }
		}
		public void ResetbannerBackgroud()
		{
			has__pbn__bannerBackgroud = false;
		}

		private bool has__pbn__leagueNotice;
		private string __pbn__leagueNotice;
		public string leagueNotice
		{
			get { return __pbn__leagueNotice ?? ""; }
			set { has__pbn__leagueNotice = true; __pbn__leagueNotice = value; }
		}
		public bool leagueNoticeSpecified
		{
			get { return has__pbn__leagueNotice; }
		}
		public void ResetleagueNotice()
		{
			has__pbn__leagueNotice = false;
		}

		/// <summary>
		/// Uses the same -1/0/1 scheme as needRequest.
		/// </summary>
		private int __pbn__battleOpen = -1;
		public bool battleOpen
		{
			get { return __pbn__battleOpen == 1; }
			set { __pbn__battleOpen = value ? 1 : 0; }
		}
		public bool battleOpenSpecified
		{
			get { return __pbn__battleOpen != -1; }
		}
		public void ResetbattleOpen()
		{
			__pbn__battleOpen = -1;
		}
		public override int MessageID => 2121;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
			// The name getter turns a null backing string into "", so both null and empty leave
			// field 2 out.
			if (name != "")
			{
				writer.WriteTag(2, WireFormat.WireType.LengthDelimited);
				writer.WriteString(name ?? "");
			}
			if (description != "")
			{
				writer.WriteTag(3, WireFormat.WireType.LengthDelimited);
				writer.WriteString(description ?? "");
			}
			if (banner != default)
			{
				writer.WriteTag(4, WireFormat.WireType.Varint);
				writer.WriteInt32(banner);
			}
			// Only true is written. Assigning false marks needRequest specified but emits nothing,
			// so a decoder leaves its copy at -1, reading false with needRequestSpecified false.
			if (needRequest != default)
			{
				writer.WriteTag(5, WireFormat.WireType.Varint);
				writer.WriteBool(needRequest);
			}
			// requiredTrophies, language and bannerBackgroud are left out when 0, so on the wire
			// an explicit 0 looks the same as never setting them.
			if (requiredTrophies != default)
			{
				writer.WriteTag(6, WireFormat.WireType.Varint);
				writer.WriteInt32(requiredTrophies);
			}
			if (language != default)
			{
				writer.WriteTag(7, WireFormat.WireType.Varint);
				writer.WriteInt32(language);
			}
			if (bannerBackgroud != default)
			{
				writer.WriteTag(8, WireFormat.WireType.Varint);
				writer.WriteInt32(bannerBackgroud);
			}
			if (leagueNotice != "")
			{
				writer.WriteTag(9, WireFormat.WireType.LengthDelimited);
				writer.WriteString(leagueNotice ?? "");
			}
			if (battleOpen != default)
			{
				writer.WriteTag(10, WireFormat.WireType.Varint);
				writer.WriteBool(battleOpen);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Only leagueId is reset here; an optional field and its presence flag are set only
			// when that field's tag appears.
			leagueId = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.LengthDelimited):
						name = reader.ReadString();
						break;
					case 3 << 3 | (uint)(WireFormat.WireType.LengthDelimited):
						description = reader.ReadString();
						break;
					case 4 << 3 | (uint)(WireFormat.WireType.Varint):
						banner = reader.ReadInt32();
						break;
					case 5 << 3 | (uint)(WireFormat.WireType.Varint):
						// Decoding true stores 1 and decoding false stores 0; either way
						// needRequestSpecified becomes true.
						needRequest = reader.ReadBool();
						break;
					case 6 << 3 | (uint)(WireFormat.WireType.Varint):
						requiredTrophies = reader.ReadInt32();
						break;
					case 7 << 3 | (uint)(WireFormat.WireType.Varint):
						language = reader.ReadInt32();
						break;
					case 8 << 3 | (uint)(WireFormat.WireType.Varint):
						bannerBackgroud = reader.ReadInt32();
						break;
					case 9 << 3 | (uint)(WireFormat.WireType.LengthDelimited):
						leagueNotice = reader.ReadString();
						break;
					case 10 << 3 | (uint)(WireFormat.WireType.Varint):
						// Same as field 5: any decoded value marks battleOpen specified.
						battleOpen = reader.ReadBool();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Reply paired with CSLeagueChangeSetting (2121/2122), same layout as SCCreateLeague.
	/// </summary>
	public class SCLeagueChangeSetting : MessageBase
	{
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		public override int MessageID => 2122;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			result = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Message with an int32 type and a list of string parameters; unlike the replies above, it has
	/// no result or errorCode.
	/// </summary>
	public class SCLeagueNotice : MessageBase
	{
		public int type { get; set; }

		/// <summary>
		/// Starts as an empty list; Encode and Decode both use it without a null check, so it must
		/// not be null when either runs.
		/// </summary>
		public List<string> @params { get; set; } = new List<string>();

		public override int MessageID => 2123;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt32(type);
			// Each element becomes its own tag-18 record rather than part of one block; for
			// example, ["a", "b"] writes tag 18, length 1 and the byte of "a", then the same three
			// for "b".
			for (int i = 0; i < @params.Count; i++)
			{
				writer.WriteTag(2, WireFormat.WireType.LengthDelimited);
				var itor = @params[i];
				// A null element is sent as an empty string, so the receiver gets "" in that
				// position rather than dropping it.
				writer.WriteString(itor ?? "");
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			type = default;
			// Cleared first because the field-2 case appends; without this, a reused instance
			// would collect parameters from earlier messages.
			@params.Clear();
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						type = reader.ReadInt32();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.LengthDelimited):
					{
						var itor = reader.ReadString();
						@params.Add(itor);
					}
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Carries a league id and a list of int32 labels.
	/// </summary>
	public class CSLeagueChangeLabel : MessageBase
	{
		public long leagueId { get; set; }

		public List<int> labels { get; set; } = new List<int>();

		public override int MessageID => 2124;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
			// All labels go out under one length-delimited field 2 (tag 18), with each value
			// written inside the WriteRepeated callback in list order; the tag is written even
			// when the list is empty.
			writer.WriteTag(2, WireFormat.WireType.LengthDelimited);
			writer.WriteRepeated(listw =>
			{
				for (int i = 0; i < labels.Count; i++)
				{
					var itor = labels[i];
					listw.WriteInt32(itor);
				}
			});
		}

		public override void Decode(CodedInputStream reader)
		{
			leagueId = default;
			// Cleared before reading because both repeated cases below append to the list.
			labels.Clear();
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					// Tag 16 is field 2 as a single varint, the unpacked form. This case hands
					// that tag to ReadRepeatedUnPacked along with a callback that reads one int32
					// and appends it.
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						reader.ReadRepeatedUnPacked(
							2 << 3 | (uint)(WireFormat.WireType.Varint),
							listr =>
						  {
							  var itor = listr.ReadInt32();
							  labels.Add(itor);
						  });
						break;
					// Tag 18 is the packed form that Encode produces; each call of the callback
					// reads one int32 and appends it, so labels keeps the order the values had in
					// the stream.
					case 2 << 3 | (uint)(WireFormat.WireType.LengthDelimited):
						reader.ReadRepeated(listr =>
						  {
							  var itor = listr.ReadInt32();
							  labels.Add(itor);
						  });
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Reply paired with CSLeagueChangeLabel (2124/2125), same layout as SCCreateLeague.
	/// </summary>
	public class SCLeagueChangeLabel : MessageBase
	{
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
		public override int MessageID => 2125;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			if (errorCode != default)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			result = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						result = reader.ReadBool();
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.Varint):
						errorCode = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Request carrying only a league id; the class with the next MessageID, SCGetLeagueInfo, holds
	/// the league data.
	/// </summary>
	public class CSGetLeagueInfo : MessageBase
	{
		public long leagueId { get; set; }

		public override int MessageID => 2126;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
		}

		public override void Decode(CodedInputStream reader)
		{
			leagueId = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Holds one nested DLeagueInfo and a list of DLeagueMember entries, each written as an
	/// embedded message whose contents come from that type's own Encode and Decode.
	/// </summary>
	public class SCGetLeagueInfo : MessageBase
	{
		public DLeagueInfo leagueInfo { get; set; }

		public List<DLeagueMember> members { get; set; } = new List<DLeagueMember>();

		public override int MessageID => 2127;
		public override void Encode(CodedOutputStream writer)
		{
			// For a reference type this is a null check, so a null leagueInfo leaves field 1 out
			// of the stream.
			if (leagueInfo != default)
			{
				writer.WriteTag(1, WireFormat.WireType.LengthDelimited);
				writer.WriteMessage(msrw =>
					{
						leagueInfo?.Encode(msrw);
					});
			}
			for (int i = 0; i < members.Count; i++)
			{
				// Each member gets its own tag-18 record in list order; for a null entry, the tag
				// is still written but the callback writes nothing inside.
				writer.WriteTag(2, WireFormat.WireType.LengthDelimited);
				var itor = members[i];
				writer.WriteMessage(msrw =>
					{
						itor?.Encode(msrw);
					});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Only members is cleared; leagueInfo changes only when field 1 arrives.
			members.Clear();
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.LengthDelimited):
						reader.ReadMessage(msgr =>
						{
							// A new DLeagueInfo is built for each occurrence of field 1, so a
							// repeated field 1 replaces the earlier one rather than merging into
							// it.
							leagueInfo = new DLeagueInfo();
							leagueInfo.Decode(msgr);
						});
						break;
					case 2 << 3 | (uint)(WireFormat.WireType.LengthDelimited):
						{
							// itor is assigned inside the callback and added after ReadMessage
							// returns, so members keep the order of the stream; if the callback
							// never runs, null is added.
							DLeagueMember itor = null;
							reader.ReadMessage(msgr =>
							{
								itor = new DLeagueMember();
								itor.Decode(msgr);
							});
							members.Add(itor);
						}
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Single-field request with leagueId in field 1, encoded like CSGetLeagueInfo under MessageID
	/// 2128.
	/// </summary>
	public class CSCanRequest : MessageBase
	{
		public long leagueId { get; set; }

		public override int MessageID => 2128;
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
		}

		public override void Decode(CodedInputStream reader)
		{
			leagueId = default;
			while (reader.ReadTag() is uint tag && tag != 0)
			{
				switch (tag)
				{
					case 1 << 3 | (uint)(WireFormat.WireType.Varint):
						leagueId = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
