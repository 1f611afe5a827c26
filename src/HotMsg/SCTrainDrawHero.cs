/*
 * Reply 5045 with a success flag, a building id and a list of hero ids as protobuf fields 1, 2 and
 * 3. Encode writes the list last, in packed form, even though heroIds is declared first; Decode
 * clears the list and accepts it packed or unpacked, appending every element.
 */
using System.Collections.Generic;
using DG.Tweening;

///MSGID: 5045
///TAG:0
///领取武将结果

namespace HotMsg
{
    public class SCTrainDrawHero:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5045; }}
		public List<int> heroIds {get; set;} = new List<int> ();
        public bool success {get; set;}
        public int buildingId {get; set;}
         #region INotifyPropertyChanged

		public SCTrainDrawHero()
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
			  // Tag 26 is field 3 with wire type 2; the callback writes each hero id in list order
			  // and the tag is written even for an empty list.
			  writer.WriteTag(26);
              writer.WriteRepeated(listw=>
              {
					for (int j = 0; j < heroIds.Count; j++)
					{
						int item = heroIds[j];
					    listw.WriteInt32(item);
					}			
		 
              });
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			success = false;
            buildingId = 0;
			heroIds.Clear();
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
                    // Tag 24 is field 3 in unpacked form, one varint per tag.
                    case 24:
                    {
                          reader.ReadRepeatedUnPacked(24, listr =>
                          {
                             int item = listr.ReadInt32();
						    heroIds.Add(item);
                          });
                        break;
					}
                    // Both forms append, so hero ids keep their input order.
                    case 26:
                    {
                          reader.ReadRepeated( listr =>
                          {
                             int item = listr.ReadInt32();
						    heroIds.Add(item);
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
