/*
 * Message 5051 with a nested DCommonBuilding, two int lists and several research and timing
 * values, as protobuf fields 1 to 7. Encode writes every field in field order, using a nested
 * message for the building and packed, length-delimited form for both lists. Decode first resets
 * every property, then reads tags until the input ends; each list accepts both packed and unpacked
 * elements, so either encoding from a sender fills the same list.
 */
using System.Collections.Generic;
using DG.Tweening;

///MSGID: 5051
///TAG:0

//熔炉建筑数据

namespace HotMsg
{
    public class SCBuildingFurnace:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5051; }}
        public DCommonBuilding building {get; set;}
		/// <summary>
		/// Initialised here so Decode can call Clear and Encode can read Count without first
		/// creating the list.
		/// </summary>
		public List<int> unlockIds {get; set;} = new List<int> ();
        public int researchId {get; set;}
        public long researchLeftTime {get; set;}
		public List<int> equipmentIds {get; set;} = new List<int> ();
        public long leftTime {get; set;}
        public int buildId {get; set;}
         #region INotifyPropertyChanged

		public SCBuildingFurnace()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
              // Tag 10 is field 1, length-delimited (1 << 3 | 2); it is written even when building
              // is null, in which case the callback writes nothing into the nested message.
              writer.WriteTag(10);
              writer.WriteMessage(msrw=> 
			  {
				  if (building != null) 
				  {
					  building.Encode(msrw);
				  }
			  });
			  // Tag 18 is field 2, length-delimited, and is written even for an empty list; the
			  // callback writes each unlockIds element in list order.
			  writer.WriteTag(18);
              writer.WriteRepeated(listw=>
              {
					for (int j = 0; j < unlockIds.Count; j++)
					{
						int item = unlockIds[j];
					    listw.WriteInt32(item);
					}			
		 
              });
			   writer.WriteTag(24);
			   writer.WriteInt32(researchId);
			   writer.WriteTag(32);
			   writer.WriteInt64(researchLeftTime);
			  writer.WriteTag(42);
              writer.WriteRepeated(listw=>
              {
					for (int j = 0; j < equipmentIds.Count; j++)
					{
						int item = equipmentIds[j];
					    listw.WriteInt32(item);
					}			
		 
              });
			   writer.WriteTag(48);
			   writer.WriteInt64(leftTime);
			   writer.WriteTag(56);
			   writer.WriteInt32(buildId);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			building = null;
			// Lists are cleared rather than replaced, so elements from a previous decode of this
			// instance do not accumulate.
			unlockIds.Clear();
            researchId = 0;
            researchLeftTime = 0L;
			equipmentIds.Clear();
            leftTime = 0L;
            buildId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
                    case 10:
                    {
						   reader.ReadMessage(msgr=>
							{
								// A new DCommonBuilding is created each time field 1 appears, so
								// the last occurrence wins.
								building = new DCommonBuilding();
								building.Decode(msgr);
							});
                        break;
					}
                    // Tag 16 is field 2 in unpacked varint form, where each element carries its
                    // own tag.
                    case 16:
                    {
                          reader.ReadRepeatedUnPacked(16, listr =>
                          {
                             int item = listr.ReadInt32();
						    unlockIds.Add(item);
                          });
                        break;
					}
                    case 18:
                    {
                          reader.ReadRepeated( listr =>
                          {
                             int item = listr.ReadInt32();
						    unlockIds.Add(item);
                          });
                        break;
					}
                    case 24:
                    {
						researchId = reader.ReadInt32();
                        break;
					}
                    case 32:
                    {
						researchLeftTime = reader.ReadInt64();
                        break;
					}
                    // Field 5 (tags 40 and 42) mirrors field 2: both forms append to equipmentIds.
                    case 40:
                    {
                          reader.ReadRepeatedUnPacked(40, listr =>
                          {
                             int item = listr.ReadInt32();
						    equipmentIds.Add(item);
                          });
                        break;
					}
                    case 42:
                    {
                          reader.ReadRepeated( listr =>
                          {
                             int item = listr.ReadInt32();
						    equipmentIds.Add(item);
                          });
                        break;
					}
                    case 48:
                    {
						leftTime = reader.ReadInt64();
                        break;
					}
                    case 56:
                    {
						buildId = reader.ReadInt32();
                        break;
					}
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
