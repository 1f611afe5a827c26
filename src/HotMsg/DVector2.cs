/*
 * Two-float protobuf vector: x and y are fields 1 and 2 with fixed 32-bit wire type, each with a
 * specified flag. Encode omits a zero component, and Decode sets only the components present in
 * the input.
 */
namespace HotMsg
{	
	public class DVector2: MessageBase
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

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		// Tag 13 is field 1 with wire type 5 (1<<3|5). Because -0.0f equals 0, it is skipped as
		// well, while NaN compares unequal to 0 and is written.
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
		}
		
		
		 
		 
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint __ptag__;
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
					
					default:
						reader.SkipLastField();
						break;
				}
			}
			
		}
	}

}
