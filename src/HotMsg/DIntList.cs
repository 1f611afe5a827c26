/*
 * Carries a list of unsigned 32-bit integers as protobuf field 1. The list is written packed, and
 * on read it is accepted in either packed or unpacked form.
 */
using System.Collections.Generic;

namespace HotMsg
{	
	public class DIntList: MessageBase
	{	
		public List<uint> value { get; set; } = new List<uint>();
		
		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			// Tag 10 is field 1 with length-delimited wire type (1<<3|2). It is written even when
			// the list is empty.
			writer.WriteTag(10);
			writer.WriteRepeated((listw)=> 
			{
				for(int i = 0; i < this.value.Count; i++)
				{
					var _item = this.value[i];
					listw.WriteUInt32(_item);
				}
			}) ;


		}
		
		
		 
		 
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			value.Clear();
			uint __ptag__;
			while((__ptag__ = reader.ReadTag()) != 0)
			{
				switch(__ptag__)
				{
					// Tag 8 is field 1 as a varint, the unpacked form. Both this case and case 10
					// append to value.
					case 8:
					{
						reader.ReadRepeatedUnPacked(8, (listr)=> 
						{
							uint _item = listr.ReadUInt32();
							value.Add(_item);
						}) ;

						break;
					}

					case 10:
						{
							reader.ReadRepeated((listr) =>
							{
								uint _item = listr.ReadUInt32();
								value.Add(_item);
							});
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
