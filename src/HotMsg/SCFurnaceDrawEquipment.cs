/*
 * Reply 5063 with a success flag, a building id and a list of equipment ids as protobuf fields 1,
 * 2 and 3. Encode writes the flag and the id as varints and the list in packed form; Decode resets
 * all three, then fills them from the input, accepting the list packed or unpacked.
 */
using System.Collections.Generic;
using DG.Tweening;

///MSGID: 5063
///TAG:0

//　一键领取

namespace HotMsg
{
    public class SCFurnaceDrawEquipment:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5063; }}
        public bool success {get; set;}
        public int buildingId {get; set;}
		public List<int> equipmentIds {get; set;} = new List<int> ();
         #region INotifyPropertyChanged

		public SCFurnaceDrawEquipment()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteBool(success);
			   writer.WriteTag(16);
			   writer.WriteInt32(buildingId);
			  // Tag 26 is field 3, length-delimited (3 << 3 | 2), written even when equipmentIds
			  // is empty.
			  writer.WriteTag(26);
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
			success = false;
            buildingId = 0;
			// Cleared instead of replaced, so earlier contents of this instance are dropped before
			// new ids are appended.
			equipmentIds.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
                    case 8:
                    {
						success = reader.ReadBool();
                        break;
					}
                    case 16:
                    {
						buildingId = reader.ReadInt32();
                        break;
					}
                    // Tag 24 is field 3 unpacked; both this case and tag 26 append to
                    // equipmentIds.
                    case 24:
                    {
                          reader.ReadRepeatedUnPacked(24, listr =>
                          {
                             int item = listr.ReadInt32();
						    equipmentIds.Add(item);
                          });
                        break;
					}
                    case 26:
                    {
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
