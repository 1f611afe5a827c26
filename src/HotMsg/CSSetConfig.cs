/*
 * Request message with ID 125 carrying four bool settings and two strings as protobuf fields 1 to
 * 6. The bools are stored as int tri-states, where -1 means unset, 0 false and 1 true, so each
 * xxxSpecified property can tell an explicit false apart from never set. Each string uses a
 * separate has-flag plus a backing field whose null reads back as "". Encode sends a field only
 * when its bool is true or its string is non-empty, and Decode assigns whatever arrives without
 * first resetting anything.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class CSSetConfig : MessageBase
	{
		public override int MessageID {get{return 125;}}

		/// <summary>
		/// Setting audio = false stores 0, so audioSpecified becomes true while Encode still omits
		/// field 1; only Resetaudio returns the value to -1.
		/// </summary>
		public bool audio {
			get{return __pbn__audio == 1;}
			set{__pbn__audio = value ? 1 : 0;}
		}
		public bool audioSpecified {
			get{return !(__pbn__audio == -1);}
		}
		public void Resetaudio()
		{
			__pbn__audio = -1;
		}
		public bool music {
			get{return __pbn__music == 1;}
			set{__pbn__music = value ? 1 : 0;}
		}
		public bool musicSpecified {
			get{return !(__pbn__music == -1);}
		}
		public void Resetmusic()
		{
			__pbn__music = -1;
		}
		public bool push {
			get{return __pbn__push == 1;}
			set{__pbn__push = value ? 1 : 0;}
		}
		public bool pushSpecified {
			get{return !(__pbn__push == -1);}
		}
		public void Resetpush()
		{
			__pbn__push = -1;
		}
        private bool has__pbn__accessibility;
        /// <summary>
        /// Assigning null still marks accessibility as specified, yet the getter then returns "".
        /// </summary>
        private string __pbn__accessibility;		public string accessibility {
			get{return __pbn__accessibility ?? "";}
			set{has__pbn__accessibility = true;
                __pbn__accessibility = value;}
		}
		public bool accessibilitySpecified {
			get{return has__pbn__accessibility;}
		}
		public void Resetaccessibility()
		{
			has__pbn__accessibility = false;
		}
        private bool has__pbn__lang;
        private string __pbn__lang;		public string lang {
			get{return __pbn__lang ?? "";}
			set{has__pbn__lang = true;
                __pbn__lang = value;}
		}
		public bool langSpecified {
			get{return has__pbn__lang;}
		}
		public void Resetlang()
		{
			has__pbn__lang = false;
		}
		public bool colorblind {
			get{return __pbn__colorblind == 1;}
			set{__pbn__colorblind = value ? 1 : 0;}
		}
		public bool colorblindSpecified {
			get{return !(__pbn__colorblind == -1);}
		}
		public void Resetcolorblind()
		{
			__pbn__colorblind = -1;
		}
		/// <summary>
		/// A tag is the field number shifted left by three plus the wire type: 8, 16, 24 and 48 are
		/// varint fields 1, 2, 3 and 6, while 34 and 42 are length-delimited fields 4 and 5.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
            if (audio)
            {
                writer.WriteTag(8);
                writer.WriteBool(audio);
            }
            if (music)
            {
                writer.WriteTag(16);
                writer.WriteBool(music);
            }
            if (push)
            {
                writer.WriteTag(24);
                writer.WriteBool(push);
            }
            if (accessibility != "")
            {
                writer.WriteTag(34);
                writer.WriteString(accessibility ?? "");
            }
            if (lang != "")
            {
                writer.WriteTag(42);
                writer.WriteString(lang ?? "");
            }
            if (colorblind)
            {
                writer.WriteTag(48);
                writer.WriteBool(colorblind);
            }
        }
		/// <summary>
		/// Fields absent from the input keep their current values, so decoding into a reused
		/// instance leaves earlier settings in place. Recognized tags continue the loop, and only
		/// unknown ones reach SkipLastField.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
            uint tag;
            while ((tag = reader.ReadTag()) != 0U)
            {

                switch (tag)
                {
                    case 8:
                        {
                            audio = reader.ReadBool();
                            continue;
                        }
                    case 16:
                        {
                            music = reader.ReadBool();
                            continue;
                        }
                    case 24:
                        {
                            push = reader.ReadBool();
                            continue;
                        }
                    case 34:
                        {
                            accessibility = reader.ReadString();
                            continue;
                        }
                    case 42:
                        {
                            lang = reader.ReadString();
                            continue;
                        }
                    case 48:
                        {
                            colorblind = reader.ReadBool();
                            continue;
                        }
                }

                reader.SkipLastField();
            }
        }
        /// <summary>
        /// The initial -1 makes every bool start unspecified; these initializers run before any
        /// constructor body, wherever they sit in the class.
        /// </summary>
        private int __pbn__audio = -1;
        private int __pbn__music = -1;
        private int __pbn__push = -1;
        private int __pbn__colorblind = -1;
    }
}
