/*
 * Pushes an updated DHuman as field 1 (tag 10). Encode writes the tag even when human is null, and
 * the delegate then writes nothing for the body. Decode resets human to null and replaces it with
 * a new DHuman for each tag 10 it finds.
 */
namespace HotMsg
{
	public class SCHumanUpdate : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 122;
			}
		}

		public DHuman human { get; set; }

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			writer.WriteTag(10U);
			writer.WriteMessage(delegate(Google.Protobuf.CodedOutputStream msrw)
			{
				if (this.human != null)
				{
					this.human.Encode(msrw);
				}
			});
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			this.human = null;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 10U)
				{
					reader.SkipLastField();
				}
				else
				{
					reader.ReadMessage(delegate(Google.Protobuf.CodedInputStream msgr)
					{
						this.human = new DHuman();
						this.human.Decode(msgr);
					});
				}
			}
		}
	}
}
