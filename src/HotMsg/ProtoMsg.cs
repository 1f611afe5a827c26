/*
 * Hand-written protobuf encoding and decoding for two message types, built on Google.Protobuf's
 * CodedOutputStream and CodedInputStream. Optional fields track whether they have been set: string
 * and int fields use a separate bool flag, and bool fields use a three-state int where -1 means
 * unset. Encode writes an optional field only when its value is non-default. Decode reads tags
 * until ReadTag returns 0 and sends each value through its property setter, so every decoded field
 * becomes Specified.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DSettingInfo : MessageBase
	{
	
		private bool has__pbn__lang;
		private string __pbn__lang;
	
		/// <summary>
		/// -1 means unset, 0 false and 1 true, so musicSpecified becomes true after either value is
		/// assigned.
		/// </summary>
		private int __pbn__music = -1;
	
		private int __pbn__sound = -1;
	
		private int __pbn__push = -1;
	
		private bool has__pbn__accessibility;
		private string __pbn__accessibility;
	
		private int __pbn__colormode = -1;
	
		public string lang
		{
			get => __pbn__lang ?? "";
			set
			{
				has__pbn__lang = true;
				__pbn__lang = value;
			}
		}
		public bool langSpecified => this.has__pbn__lang;
		public void Resetlang() => this.has__pbn__lang = false;
	
		public bool music
		{
			get => __pbn__music == 1;
			set => __pbn__music = value ? 1 : 0;
		}
		public bool musicSpecified => __pbn__music != -1;
		public void Resetmusic() => __pbn__music = -1;
	
		public bool sound
		{
			get => __pbn__sound == 1;
			set => __pbn__sound = value ? 1 : 0;
		}
		public bool soundSpecified => __pbn__sound != -1;
		public void Resetsound() => __pbn__sound = -1;
	
		public bool push
		{
			get => __pbn__push == 1;
			set => __pbn__push = value ? 1 : 0;
		}
		public bool pushSpecified => __pbn__push != -1;
		public void Resetpush() => __pbn__push = -1;
	
		public string accessibility
		{
			get => __pbn__accessibility ?? "";
			set
			{
				has__pbn__accessibility = true;
				__pbn__accessibility = value;
			}
		}
		public bool accessibilitySpecified => this.has__pbn__accessibility;
		public void Resetaccessibility() => this.has__pbn__accessibility = false;
	
		public bool colormode
		{
			get => __pbn__colormode == 1;
			set => __pbn__colormode = value ? 1 : 0;
		}
		public bool colormodeSpecified => __pbn__colormode != -1;
		public void Resetcolormode() => __pbn__colormode = -1;
	
	public override void Encode(CodedOutputStream writer)
	{
			// Each tag is (field number << 3) | wire type; 10 is field 1, length-delimited (2),
			// and 16 below is field 2 as a varint (0).
			if (lang != "" )
			{
				writer.WriteTag(10);
				writer.WriteString(lang);
			}
			// Only true is written, so a specified false is dropped and comes back unset after
			// decoding (musicSpecified false).
			if (music)
			{
				writer.WriteTag(16);
				writer.WriteBool(music);
			}
			if (sound)
			{
				writer.WriteTag(24);
				writer.WriteBool(sound);
			}
			if (push)
			{
				writer.WriteTag(32);
				writer.WriteBool(push);
			}
			if (accessibility != "" )
			{
				writer.WriteTag(42);
				writer.WriteString(accessibility);
			}
			if (colormode)
			{
				writer.WriteTag(48);
				writer.WriteBool(colormode);
			}
	}
	
		public override void Decode(CodedInputStream reader)
		{
			uint tag;
			// ReadTag returns 0 at the end of the input, which ends the loop.
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 10:
					lang = reader.ReadString();
					break;
				case 16:
					music = reader.ReadBool();
					break;
				case 24:
					sound = reader.ReadBool();
					break;
				case 32:
					push = reader.ReadBool();
					break;
				case 42:
					accessibility = reader.ReadString();
					break;
				case 48:
					colormode = reader.ReadBool();
					break;
				default:
					// Unknown tags are skipped, so fields this class doesn't know can't derail the
					// reads that follow.
					reader.SkipLastField();
					break;
				}
			}
		}
	}
	
	public class DItemInfo : MessageBase
	{
		public int sn { get; set; }
		public int count { get; set; }
		private int __pbn__isNew = -1;
	
		private bool has__pbn__newAmount;
		private int __pbn__newAmount;
	
		public bool isNew
		{
			get => __pbn__isNew == 1;
			set => __pbn__isNew = value ? 1 : 0;
		}
		public bool isNewSpecified => __pbn__isNew != -1;
		public void ResetisNew() => __pbn__isNew = -1;
	
		public int newAmount
		{
			get => __pbn__newAmount;
			set
			{
				has__pbn__newAmount = true;
				__pbn__newAmount = value;
			}
		}
		public bool newAmountSpecified => this.has__pbn__newAmount;
		public void ResetnewAmount() => this.has__pbn__newAmount = false;
	
	public override void Encode(CodedOutputStream writer)
	{
			// sn and count are written every time, even when 0, unlike the optional fields below.
			writer.WriteTag(8);
			writer.WriteInt32(sn);
			writer.WriteTag(16);
			writer.WriteInt32(count);
			if (isNew)
			{
				writer.WriteTag(24);
				writer.WriteBool(isNew);
			}
			// A newAmount that was set to 0 is not written, so the receiver sees it as unset.
			if (newAmount != 0 )
			{
				writer.WriteTag(32);
				writer.WriteInt32(newAmount);
			}
	}
	
		public override void Decode(CodedInputStream reader)
		{
			// Clears the two plain fields so a reused instance keeps no old values when the stream
			// omits them; isNew and newAmount keep their earlier state.
			sn = 0;
			count = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					sn = reader.ReadInt32();
					break;
				case 16:
					count = reader.ReadInt32();
					break;
				case 24:
					isNew = reader.ReadBool();
					break;
				case 32:
					newAmount = reader.ReadInt32();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}
	
}
