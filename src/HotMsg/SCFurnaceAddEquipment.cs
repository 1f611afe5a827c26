/*
 * Message 5059 with a building id in field 1 and a list of equipment ids in field 2. Encode writes
 * the list in packed, length-delimited form, and Decode clears the list, then accepts field 2
 * either packed or unpacked and appends every element to it.
 */
using System.Collections.Generic;
using DG.Tweening;

///MSGID: 5059
///TAG:0

namespace HotMsg
{
    public class SCFurnaceAddEquipment:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5059; }}
        public int buildingId {get; set;}
		public List<int> equipmentIds {get; set;} = new List<int> ();
         #region INotifyPropertyChanged

		public SCFurnaceAddEquipment()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteInt32(buildingId);
			  // Tag 18 is field 2 with wire type 2 (2 << 3 | 2); it is written even when the list
			  // is empty.
			  writer.WriteTag(18);
              writer.WriteRepeated(listw=>
              {
					for (int j = 0; j < equipmentIds.Count; j++)
					{
						int item = equipmentIds[j];
					    listw.WriteInt32(item);
					}			
		 
              });
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			buildingId = 0;
			equipmentIds.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
                    case 8:
                    {
						buildingId = reader.ReadInt32();
                        break;
					}
                    // Tag 16 is field 2 in unpacked form, one tag per element.
                    case 16:
                    {
                          reader.ReadRepeatedUnPacked(16, listr =>
                          {
                             int item = listr.ReadInt32();
						    equipmentIds.Add(item);
                          });
                        break;
					}
                    case 18:
                    {
                          // Both forms append, so a list split across several occurrences is
                          // joined in arrival order.
                          reader.ReadRepeated( listr =>
                          {
                             int item = listr.ReadInt32();
						    equipmentIds.Add(item);
                          });
                        break;
					}
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
