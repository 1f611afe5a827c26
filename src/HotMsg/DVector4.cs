/*
 * Four-float protobuf vector x, y, z and w at fields 1 to 4 with fixed 32-bit wire type, each
 * paired with a specified flag that its setter raises. Encode emits only nonzero components, in
 * field order. Decode assigns whatever components appear and leaves the rest as they were.
 */
namespace HotMsg
{	
	public class DVector4: MessageBase
	{	
		
		private bool has__pbn__x;
		private float __pbn__x;
		public float x
		{
			get{return __pbn__x;}
			set{has__pbn__x = true;__pbn__x = value;}
		}
		
		public bool xSpecified
		{
			get{return has__pbn__x;}
		}
		
		public void Resetx()
		{
			has__pbn__x = false;
		}

		private bool has__pbn__y;
		private float __pbn__y;
		public float y
		{
			get{return __pbn__y;}
			set{has__pbn__y = true;__pbn__y = value;}
		}
		
		public bool ySpecified
		{
			get{return has__pbn__y;}
		}
		
		public void Resety()
		{
			has__pbn__y = false;
		}

		private bool has__pbn__z;
		private float __pbn__z;
		public float z
		{
			get{return __pbn__z;}
			set{has__pbn__z = true;__pbn__z = value;}
		}
		
		public bool zSpecified
		{
			get{return has__pbn__z;}
		}
		
		public void Resetz()
		{
			has__pbn__z = false;
		}

		private bool has__pbn__w;
		private float __pbn__w;
		public float w
		{
			get{return __pbn__w;}
			set{has__pbn__w = true;__pbn__w = value;}
		}
		
		public bool wSpecified
		{
			get{return has__pbn__w;}
		}
		
		public void Resetw()
		{
			// Clears only the flag. w keeps its value and is still written when nonzero.
			has__pbn__w = false;
		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		if (x != 0)
		{
		writer.WriteTag(13);
		writer.WriteFloat(this.x);

		}
		if (y != 0)
		{
		writer.WriteTag(21);
		writer.WriteFloat(this.y);

		}
		if (z != 0)
		{
		writer.WriteTag(29);
		writer.WriteFloat(this.z);

		}
		// Tag 37 is field 4 as fixed32 (4<<3|5 = 37). A w of 0 is dropped, so a fresh receiving
		// instance reports wSpecified as false.
		if (w != 0)
		{
		writer.WriteTag(37);
		writer.WriteFloat(this.w);

		}
		}
		
		
		 
		 
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint __ptag__;
			// The loop ends when ReadTag returns 0 at end of input. Unrecognised tags are skipped
			// via SkipLastField.
			while((__ptag__ = reader.ReadTag()) != 0)
			{
				switch(__ptag__)
				{
					case 13:
					{
						x = reader.ReadFloat();
						break;
					}
					
					case 21:
					{
						y = reader.ReadFloat();
						break;
					}
					
					case 29:
					{
						z = reader.ReadFloat();
						break;
					}
					
					case 37:
					{
						w = reader.ReadFloat();
						break;
					}
					
					default:
						reader.SkipLastField();
						break;
				}
			}
			
		}
	}

}
