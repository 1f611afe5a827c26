/*
 * Three-field protobuf record: humanId (field 1, int64), name (field 2, string) and damage (field
 * 3, int32). All three are written on every Encode.
 */
namespace HotMsg
{	
	public class DLeagueBossTopPlayer: MessageBase
	{	
		
		/// <summary>
		/// Filtered display form of name. The raw name is what Encode sends, with null sent as
		/// empty.
		/// </summary>
		public string Name { get { return CommonUtil.FilterFontSizeTag(this.name, false); } }
		public long humanId { get; set; }
		public string name { get; set; }
		public int damage { get; set; }
		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		writer.WriteTag(8);
		writer.WriteInt64(this.humanId);

		writer.WriteTag(18);
		writer.WriteString(this.name ?? "");

		writer.WriteTag(24);
		writer.WriteInt32(this.damage);

		}
		
		
		 
		 
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Resetting first makes fields missing from the input read as 0 or empty rather than
			// keeping earlier values.
			humanId = 0;
			name = "";
			damage = 0;
			uint __ptag__;
			while((__ptag__ = reader.ReadTag()) != 0)
			{
				switch(__ptag__)
				{
					case 8:
					{
						humanId = reader.ReadInt64();
						break;
					}
					
					case 18:
					{
						name = reader.ReadString();
						break;
					}
					
					case 24:
					{
						damage = reader.ReadInt32();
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
