/*
 * Serializes and parses a set of MessageBase messages, with IDs 162 through 187, to and from the
 * protobuf wire format using Google.Protobuf coded streams. Each class returns a fixed MessageID
 * and has two methods: Encode writes every field it emits as a tag followed by its value, in
 * ascending field-number order, and Decode loops over incoming tags and dispatches on the
 * precomputed tag value. Optional fields keep a has-flag next to the value, but Encode chooses
 * what to write by comparing the value with its default, not by reading the flag. Required fields
 * are always written and are reset to their default at the start of Decode. Optional fields and
 * nested DDropInfo objects are not reset, so a reused instance keeps values that the new input
 * lacks. Nested DDropInfo payloads are written and read by that type's own Encode and Decode.
 */
namespace HotMsg
{

	/// <summary>
	/// Holds two optional fields, an int at field 1 and a string at field 2. An instance with both
	/// fields at their defaults encodes to zero bytes.
	/// </summary>
	public class CSPushToken : MessageBase
	{

		
		// message:CSPushToken<162>
		// fieldcount:2
		


		public override int MessageID { get { return 162; } }

		
  		/// <summary>
  		/// Set by the pushType setter and cleared only by ResetpushType. Decode goes through the
  		/// setter, so the flag becomes true whenever field 1 arrives, even with value 0. Encode
  		/// never reads the flag.
  		/// </summary>
  		bool has__pbn__pushType;
  		int __pbn__pushType;
		
  		bool has__pbn__pushToken;
  		/// <summary>
  		/// Starts as "" rather than null. The setter can still store null, and the getter turns
  		/// that back into "".
  		/// </summary>
  		string __pbn__pushToken = "";
  		// fieldIndex:0  fieldNumber:1  fieldName:pushType  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int pushType
  		{
  		get { return __pbn__pushType; }
  		set {
  			has__pbn__pushType = true;
  			__pbn__pushType = value;
  		}
  		}
  		/// <summary>
  		/// True after any assignment, including an assignment of 0. It can therefore disagree with
  		/// the output: after pushType = 0 this is true, yet Encode emits nothing for field 1.
  		/// </summary>
  		public bool pushTypeSpecified{get { return has__pbn__pushType; }}
  		/// <summary>
  		/// Clears only the flag and keeps the stored value, so pushType still returns it and Encode
  		/// still writes it when it is nonzero.
  		/// </summary>
  		public void ResetpushType(){
  			has__pbn__pushType = false;
  		}
  		// fieldIndex:1  fieldNumber:2  fieldName:pushToken  fieldType:STRING  isRepeat:false  isQualify:optional
  		public string pushToken
  		{
  		// The null-coalescing means a stored null reads as "", so Encode skips the field and never
  		// passes null to WriteString.
  		get { return __pbn__pushToken ?? ""; }
  		set {
  			has__pbn__pushToken = true;
  			__pbn__pushToken = value;
  		}
  		}
  		public bool pushTokenSpecified{get { return has__pbn__pushToken; }}
  		public void ResetpushToken(){
  			has__pbn__pushToken = false;
  		}

		
		/// <summary>
		/// Worked example: pushType = 3 with pushToken = "ab" produces the bytes 08 03 12 02 61 62.
		/// Byte 08 is field 1 shifted left three bits with varint wire type 0, and 03 is the value.
		/// Byte 12 (decimal 18) is field 2 with length-delimited wire type 2, followed by the
		/// length 2 and the two UTF-8 bytes.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// Zero is the protobuf default and is left out, so a reader cannot tell an explicit 0 from
  		// a missing field. A negative value is written by WriteInt32 as a ten-byte sign-extended
  		// varint.
  		if (this.pushType != 0)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(pushType);
  		} 
  		// The comparison goes through the getter, so both "" and a stored null skip field 2.
  		if (this.pushToken != "")
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteString(pushToken);
  		} 
		}

		/// <summary>
		/// Reads fields in whatever order they arrive; a field that appears twice keeps its last
		/// value. Neither field is reset first, so decoding into a reused instance keeps earlier
		/// values for fields the input lacks.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			// ReadTag returns 0 at the end of the input, which ends the loop. Each nonzero tag is
			// (fieldNumber << 3) | wireType.
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					// Consumes and drops unknown field numbers, and known numbers that arrive with
  					// an unexpected wire type (their tag matches none of the cases), so the next
  					// ReadTag starts at a field boundary.
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:pushType  fieldType:INT32 isRepeat:false isQualify:optional
  				case 8:{
  					// Case 8 is field 1 with varint wire type: (1 << 3) | 0 = 8.
  					this.pushType = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:pushToken  fieldType:STRING isRepeat:false isQualify:optional
  				case 18:{
  					// Case 18 is field 2, length-delimited: (2 << 3) | 2 = 18. ReadString consumes
  					// both the length prefix and the bytes.
  					this.pushToken = reader.ReadString();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Follows the same optional-field pattern as CSPushToken, but both fields are strings, so both
	/// use the length-delimited wire type.
	/// </summary>
	public class SCPushTopics : MessageBase
	{

		
		// message:SCPushTopics<163>
		// fieldcount:2
		


		public override int MessageID { get { return 163; } }

		
  		bool has__pbn__newTopics;
  		/// <summary>
  		/// Starts as "", so Encode skips newTopics until a non-empty value is assigned.
  		/// </summary>
  		string __pbn__newTopics = "";
		
  		bool has__pbn__cancelTopics;
  		string __pbn__cancelTopics = "";
  		// fieldIndex:0  fieldNumber:1  fieldName:newTopics  fieldType:STRING  isRepeat:false  isQualify:optional
  		public string newTopics
  		{
  		get { return __pbn__newTopics ?? ""; }
  		set {
  			has__pbn__newTopics = true;
  			__pbn__newTopics = value;
  		}
  		}
  		public bool newTopicsSpecified{get { return has__pbn__newTopics; }}
  		/// <summary>
  		/// Clears only the flag; newTopics keeps its text and Encode still sends it.
  		/// </summary>
  		public void ResetnewTopics(){
  			has__pbn__newTopics = false;
  		}
  		// fieldIndex:1  fieldNumber:2  fieldName:cancelTopics  fieldType:STRING  isRepeat:false  isQualify:optional
  		public string cancelTopics
  		{
  		get { return __pbn__cancelTopics ?? ""; }
  		set {
  			has__pbn__cancelTopics = true;
  			__pbn__cancelTopics = value;
  		}
  		}
  		public bool cancelTopicsSpecified{get { return has__pbn__cancelTopics; }}
  		public void ResetcancelTopics(){
  			has__pbn__cancelTopics = false;
  		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// An empty string is never written, so an empty newTopics and a missing one decode to the
  		// same result.
  		if (this.newTopics != "")
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteString(newTopics);
  		} 
  		// Checked independently of field 1, so either field can be sent alone; cancelTopics = "x"
  		// with newTopics empty produces 12 01 78.
  		if (this.cancelTopics != "")
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteString(cancelTopics);
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:newTopics  fieldType:STRING isRepeat:false isQualify:optional
  				case 10:{
  					// Tag 10 is field 1, length-delimited: (1 << 3) | 2 = 10. This differs from
  					// the varint tag 8 used for int fields at field 1.
  					this.newTopics = reader.ReadString();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:cancelTopics  fieldType:STRING isRepeat:false isQualify:optional
  				case 18:{
  					// Tag 18 is field 2, length-delimited, the same tag value CSPushToken uses for
  					// its string field 2.
  					this.cancelTopics = reader.ReadString();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Carries no fields, so only its MessageID distinguishes it from other empty messages.
	/// </summary>
	public class CSObtainFacebookReward : MessageBase
	{

		
		// message:CSObtainFacebookReward<164>
		// fieldcount:0
		


		public override int MessageID { get { return 164; } }

		

		
		/// <summary>
		/// Writes nothing, so the encoded body is zero bytes long.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
		}

		/// <summary>
		/// Any bytes present are skipped field by field, so input that carries extra fields still
		/// parses.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	

			}

			}
		}
	}

	/// <summary>
	/// Holds one required bool as an auto-property, with no has-flag and no Reset method.
	/// </summary>
	public class SCObtainFacebookReward : MessageBase
	{

		
		// message:SCObtainFacebookReward<165>
		// fieldcount:1
		


		public override int MessageID { get { return 165; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:result fieldType:BOOL isRepeat:false isQualify:required</summary>
		public bool result { get; set; }

		
		/// <summary>
		/// Required fields are written unconditionally: result = false still produces the two bytes
		/// 08 00.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		writer.WriteBool(this.result);
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Resetting first means an input without field 1 leaves result false instead of a
			// value from an earlier Decode on the same instance. Nothing checks that the required
			// field actually arrived.
			this.result = default(bool);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:result  fieldType:BOOL isRepeat:false isQualify:required
  				case 8:{
  					// ReadBool reads a varint and treats any nonzero value as true; WriteBool
  					// emits a single byte, 00 or 01.
  					this.result = reader.ReadBool();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds one required int, vipSn, at field 1.
	/// </summary>
	public class CSCanBuyVip : MessageBase
	{

		
		// message:CSCanBuyVip<166>
		// fieldcount:1
		


		public override int MessageID { get { return 166; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:vipSn fieldType:INT32 isRepeat:false isQualify:required</summary>
		public int vipSn { get; set; }

		
		/// <summary>
		/// vipSn = 0 is still sent as 08 00, unlike the optional int fields in this namespace,
		/// which skip zero.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		writer.WriteInt32(this.vipSn);
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Cleared so that a missing field 1 yields 0 rather than a stale value.
			this.vipSn = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:vipSn  fieldType:INT32 isRepeat:false isQualify:required
  				case 8:{
  					this.vipSn = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Pairs a required bool, which is always written, with an optional errorCode, which is written
	/// only when nonzero.
	/// </summary>
	public class SCCanBuyVip : MessageBase
	{

		
		// message:SCCanBuyVip<167>
		// fieldcount:2
		


		public override int MessageID { get { return 167; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:result fieldType:BOOL isRepeat:false isQualify:required</summary>
		public bool result { get; set; }
		
  		/// <summary>
  		/// errorCodeSpecified reflects assignments, not what was sent on the wire. Decode sets it
  		/// only when field 2 is present, and Encode leaves out 0 whatever the flag says.
  		/// </summary>
  		bool has__pbn__errorCode;
  		int __pbn__errorCode;
  		// fieldIndex:1  fieldNumber:2  fieldName:errorCode  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int errorCode
  		{
  		get { return __pbn__errorCode; }
  		set {
  			has__pbn__errorCode = true;
  			__pbn__errorCode = value;
  		}
  		}
  		public bool errorCodeSpecified{get { return has__pbn__errorCode; }}
  		public void ReseterrorCode(){
  			has__pbn__errorCode = false;
  		}

		
		/// <summary>
		/// Worked example: result = true with errorCode = 5 encodes as 08 01 10 05, where 10 hex is
		/// tag 16. With errorCode = 0, only 08 01 is written.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		writer.WriteBool(this.result);
  		if (this.errorCode != 0)
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(errorCode);
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Only result is reset here. errorCode and its flag carry over from any earlier Decode
			// on the same instance when field 2 is absent.
			this.result = default(bool);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:result  fieldType:BOOL isRepeat:false isQualify:required
  				case 8:{
  					this.result = reader.ReadBool();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:errorCode  fieldType:INT32 isRepeat:false isQualify:optional
  				case 16:{
  					// Case 16 is field 2 with varint wire type: (2 << 3) | 0 = 16.
  					this.errorCode = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Has no fields; only its MessageID, 168, identifies it.
	/// </summary>
	public class CSObtainVipDailyReward : MessageBase
	{

		
		// message:CSObtainVipDailyReward<168>
		// fieldcount:0
		


		public override int MessageID { get { return 168; } }

		

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
		}

		/// <summary>
		/// Skips every field it meets, leaving the instance unchanged.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	

			}

			}
		}
	}

	/// <summary>
	/// Adds a nested optional DDropInfo to the result and errorCode pair. The nested object is
	/// encoded and decoded by DDropInfo's own methods.
	/// </summary>
	public class SCObtainVipDailyReward : MessageBase
	{

		
		// message:SCObtainVipDailyReward<169>
		// fieldcount:3
		


		public override int MessageID { get { return 169; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:result fieldType:BOOL isRepeat:false isQualify:required</summary>
		public bool result { get; set; }
		
  		bool has__pbn__errorCode;
  		int __pbn__errorCode;
  		// fieldIndex:1  fieldNumber:2  fieldName:errorCode  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int errorCode
  		{
  		get { return __pbn__errorCode; }
  		set {
  			has__pbn__errorCode = true;
  			__pbn__errorCode = value;
  		}
  		}
  		public bool errorCodeSpecified{get { return has__pbn__errorCode; }}
  		public void ReseterrorCode(){
  			has__pbn__errorCode = false;
  		}
  		/// <summary>fieldIndex 2 fieldNumber:3 fieldName:dropInfo fieldType:DDropInfo isRepeat:false isQualify:optional</summary>
		public DDropInfo dropInfo { get; set; }

		
		/// <summary>
		/// Writes fields 1, 2 and 3 in that order; only field 1 is guaranteed to appear.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		writer.WriteBool(this.result);
  		if (this.errorCode != 0)
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(errorCode);
  		} 
  		// A null dropInfo leaves out field 3 entirely. A non-null one is written even if all its
  		// own fields are at their defaults, under tag (3 << 3) | 2 = 26, which matches case 26 in
  		// Decode.
  		if (this.dropInfo != null)
  		{
  			writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			// DDropInfo.Encode is called through the callback with the stream that WriteMessage
  			// supplies, so the nested fields form the body of field 3.
  			writer.WriteMessage(msrw=>{
  				if(this.dropInfo != null)
  				{
  					this.dropInfo.Encode(msrw);
  				}
  			});
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// dropInfo is not cleared here, so a reused instance keeps its old DDropInfo when
			// field 3 is absent.
			this.result = default(bool);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:result  fieldType:BOOL isRepeat:false isQualify:required
  				case 8:{
  					this.result = reader.ReadBool();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:errorCode  fieldType:INT32 isRepeat:false isQualify:optional
  				case 16:{
  					this.errorCode = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:2  fieldNumber:3  fieldName:dropInfo  fieldType:DDropInfo isRepeat:false isQualify:optional
  				case 26:{
  					// Each occurrence of field 3 builds a fresh DDropInfo, so a second occurrence
  					// replaces the first instead of merging into it. The new object is assigned to
  					// the property before its Decode fills it.
  					reader.ReadMessage(msgr =>{
  						this.dropInfo = new DDropInfo();
  						// Reads the property assigned just above, so the fields land in the new
  						// object.
  						dropInfo.Decode(msgr);
  					});
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds one required int. It has the same layout as CSGameRate and differs only in MessageID,
	/// 170 here against 171.
	/// </summary>
	public class SCGameRate : MessageBase
	{

		
		// message:SCGameRate<170>
		// fieldcount:1
		


		public override int MessageID { get { return 170; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:rateRecord fieldType:INT32 isRepeat:false isQualify:required</summary>
		public int rateRecord { get; set; }

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// rateRecord = 4 encodes as 08 04, and 0 still encodes as 08 00.
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		writer.WriteInt32(this.rateRecord);
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Reset so that an input missing field 1 decodes as 0.
			this.rateRecord = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:rateRecord  fieldType:INT32 isRepeat:false isQualify:required
  				case 8:{
  					this.rateRecord = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Produces the same bytes as SCGameRate for the same value. Encode does not write MessageID,
	/// so only that ID, handled outside these methods, tells the two apart.
	/// </summary>
	public class CSGameRate : MessageBase
	{

		
		// message:CSGameRate<171>
		// fieldcount:1
		


		public override int MessageID { get { return 171; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:rateRecord fieldType:INT32 isRepeat:false isQualify:required</summary>
		public int rateRecord { get; set; }

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		writer.WriteInt32(this.rateRecord);
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Without this reset, a reused instance would keep the previous rateRecord when field
			// 1 is missing.
			this.rateRecord = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:rateRecord  fieldType:INT32 isRepeat:false isQualify:required
  				case 8:{
  					this.rateRecord = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds three optional fields: an int code and two strings. With all three at their defaults,
	/// the body is empty.
	/// </summary>
	public class SCKickPlayer : MessageBase
	{

		
		// message:SCKickPlayer<172>
		// fieldcount:3
		


		public override int MessageID { get { return 172; } }

		
  		bool has__pbn__resultCode;
  		int __pbn__resultCode;
		
  		bool has__pbn__resultReason;
  		/// <summary>
  		/// Starts as "" so that an unassigned reason is skipped by Encode.
  		/// </summary>
  		string __pbn__resultReason = "";
		
  		bool has__pbn__param1;
  		string __pbn__param1 = "";
  		// fieldIndex:0  fieldNumber:1  fieldName:resultCode  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int resultCode
  		{
  		get { return __pbn__resultCode; }
  		set {
  			has__pbn__resultCode = true;
  			__pbn__resultCode = value;
  		}
  		}
  		public bool resultCodeSpecified{get { return has__pbn__resultCode; }}
  		public void ResetresultCode(){
  			has__pbn__resultCode = false;
  		}
  		// fieldIndex:1  fieldNumber:2  fieldName:resultReason  fieldType:STRING  isRepeat:false  isQualify:optional
  		public string resultReason
  		{
  		get { return __pbn__resultReason ?? ""; }
  		set {
  			has__pbn__resultReason = true;
  			__pbn__resultReason = value;
  		}
  		}
  		public bool resultReasonSpecified{get { return has__pbn__resultReason; }}
  		public void ResetresultReason(){
  			has__pbn__resultReason = false;
  		}
  		// fieldIndex:2  fieldNumber:3  fieldName:param1  fieldType:STRING  isRepeat:false  isQualify:optional
  		public string param1
  		{
  		get { return __pbn__param1 ?? ""; }
  		set {
  			has__pbn__param1 = true;
  			__pbn__param1 = value;
  		}
  		}
  		public bool param1Specified{get { return has__pbn__param1; }}
  		/// <summary>
  		/// Clears only the flag; param1 keeps its text and is still written if non-empty.
  		/// </summary>
  		public void Resetparam1(){
  			has__pbn__param1 = false;
  		}

		
		/// <summary>
		/// Worked example: resultCode = 2, resultReason = "" and param1 = "x" encode as 08 02 1A 01
		/// 78. Field 2 is skipped because it is empty, and field 3 uses tag 26, which is 1A hex.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		if (this.resultCode != 0)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(resultCode);
  		} 
  		if (this.resultReason != "")
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteString(resultReason);
  		} 
  		if (this.param1 != "")
  		{
  			writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteString(param1);
  		} 
		}

		/// <summary>
		/// None of the three fields is reset before the loop, so absent fields keep prior values on
		/// a reused instance.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:resultCode  fieldType:INT32 isRepeat:false isQualify:optional
  				case 8:{
  					this.resultCode = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:resultReason  fieldType:STRING isRepeat:false isQualify:optional
  				case 18:{
  					this.resultReason = reader.ReadString();
  					break;
  				}
  				// fieldIndex:2  fieldNumber:3  fieldName:param1  fieldType:STRING isRepeat:false isQualify:optional
  				case 26:{
  					// Case 26 is field 3, length-delimited: (3 << 3) | 2 = 26.
  					this.param1 = reader.ReadString();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds one optional int at field 1, omitted from the output when it is 0.
	/// </summary>
	public class CSWatchVideoAdver : MessageBase
	{

		
		// message:CSWatchVideoAdver<173>
		// fieldcount:1
		


		public override int MessageID { get { return 173; } }

		
  		bool has__pbn__videoSource;
  		int __pbn__videoSource;
  		// fieldIndex:0  fieldNumber:1  fieldName:videoSource  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int videoSource
  		{
  		get { return __pbn__videoSource; }
  		set {
  			has__pbn__videoSource = true;
  			__pbn__videoSource = value;
  		}
  		}
  		public bool videoSourceSpecified{get { return has__pbn__videoSource; }}
  		public void ResetvideoSource(){
  			has__pbn__videoSource = false;
  		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// videoSource = 0 produces an empty body, the same as never assigning it.
  		if (this.videoSource != 0)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(videoSource);
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:videoSource  fieldType:INT32 isRepeat:false isQualify:optional
  				case 8:{
  					this.videoSource = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Has a required errorCode and an optional DDropInfo. Here dropInfo is field 2, so its tag is
	/// 18, not 26 as in SCObtainVipDailyReward.
	/// </summary>
	public class SCWatchVideoAdver : MessageBase
	{

		
		// message:SCWatchVideoAdver<174>
		// fieldcount:2
		


		public override int MessageID { get { return 174; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:errorCode fieldType:INT32 isRepeat:false isQualify:required</summary>
		public int errorCode { get; set; }
  		/// <summary>fieldIndex 1 fieldNumber:2 fieldName:dropInfo fieldType:DDropInfo isRepeat:false isQualify:optional</summary>
		public DDropInfo dropInfo { get; set; }

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// errorCode is written even when it is 0, so the body is at least the two bytes 08 00.
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		writer.WriteInt32(this.errorCode);
  		// Field 2 is written only for a non-null dropInfo, under tag (2 << 3) | 2 = 18.
  		if (this.dropInfo != null)
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteMessage(msrw=>{
  				if(this.dropInfo != null)
  				{
  					this.dropInfo.Encode(msrw);
  				}
  			});
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Only errorCode is reset; a dropInfo from an earlier Decode survives when field 2 is
			// absent.
			this.errorCode = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:errorCode  fieldType:INT32 isRepeat:false isQualify:required
  				case 8:{
  					this.errorCode = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:dropInfo  fieldType:DDropInfo isRepeat:false isQualify:optional
  				case 18:{
  					// Replaces any existing dropInfo with a new object on each occurrence of field
  					// 2.
  					reader.ReadMessage(msgr =>{
  						this.dropInfo = new DDropInfo();
  						dropInfo.Decode(msgr);
  					});
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds five optional fields, each with its own has-flag: one 64-bit int, one string and three
	/// 32-bit ints. Encode writes them in field order 1 through 5.
	/// </summary>
	public class SCInviteInfoMsg : MessageBase
	{

		
		// message:SCInviteInfoMsg<175>
		// fieldcount:5
		


		public override int MessageID { get { return 175; } }

		
  		bool has__pbn__introducer;
  		/// <summary>
  		/// Held as a long and carried by WriteInt64 and ReadInt64, so values beyond the int range
  		/// round-trip.
  		/// </summary>
  		long __pbn__introducer;
		
  		bool has__pbn__introducerName;
  		string __pbn__introducerName = "";
		
  		bool has__pbn__introducerRewardIndex;
  		int __pbn__introducerRewardIndex;
		
  		bool has__pbn__inviteNum;
  		int __pbn__inviteNum;
		
  		bool has__pbn__inviteRewardIndex;
  		int __pbn__inviteRewardIndex;
  		// fieldIndex:0  fieldNumber:1  fieldName:introducer  fieldType:INT64  isRepeat:false  isQualify:optional
  		public long introducer
  		{
  		get { return __pbn__introducer; }
  		set {
  			has__pbn__introducer = true;
  			__pbn__introducer = value;
  		}
  		}
  		public bool introducerSpecified{get { return has__pbn__introducer; }}
  		public void Resetintroducer(){
  			has__pbn__introducer = false;
  		}
  		// fieldIndex:1  fieldNumber:2  fieldName:introducerName  fieldType:STRING  isRepeat:false  isQualify:optional
  		public string introducerName
  		{
  		get { return __pbn__introducerName ?? ""; }
  		set {
  			has__pbn__introducerName = true;
  			__pbn__introducerName = value;
  		}
  		}
  		public bool introducerNameSpecified{get { return has__pbn__introducerName; }}
  		public void ResetintroducerName(){
  			has__pbn__introducerName = false;
  		}
  		// fieldIndex:2  fieldNumber:3  fieldName:introducerRewardIndex  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int introducerRewardIndex
  		{
  		get { return __pbn__introducerRewardIndex; }
  		set {
  			has__pbn__introducerRewardIndex = true;
  			__pbn__introducerRewardIndex = value;
  		}
  		}
  		public bool introducerRewardIndexSpecified{get { return has__pbn__introducerRewardIndex; }}
  		public void ResetintroducerRewardIndex(){
  			has__pbn__introducerRewardIndex = false;
  		}
  		// fieldIndex:3  fieldNumber:4  fieldName:inviteNum  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int inviteNum
  		{
  		get { return __pbn__inviteNum; }
  		set {
  			has__pbn__inviteNum = true;
  			__pbn__inviteNum = value;
  		}
  		}
  		public bool inviteNumSpecified{get { return has__pbn__inviteNum; }}
  		public void ResetinviteNum(){
  			has__pbn__inviteNum = false;
  		}
  		// fieldIndex:4  fieldNumber:5  fieldName:inviteRewardIndex  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int inviteRewardIndex
  		{
  		get { return __pbn__inviteRewardIndex; }
  		set {
  			has__pbn__inviteRewardIndex = true;
  			__pbn__inviteRewardIndex = value;
  		}
  		}
  		public bool inviteRewardIndexSpecified{get { return has__pbn__inviteRewardIndex; }}
  		public void ResetinviteRewardIndex(){
  			has__pbn__inviteRewardIndex = false;
  		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// Compared with 0L because the field is a long; zero is omitted like the int defaults.
  		if (this.introducer != 0L)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt64(introducer);
  		} 
  		// An empty or null introducerName is not sent, because the getter maps null to "".
  		if (this.introducerName != "")
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteString(introducerName);
  		} 
  		if (this.introducerRewardIndex != 0)
  		{
  			writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(introducerRewardIndex);
  		} 
  		if (this.inviteNum != 0)
  		{
  			writer.WriteTag(4, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(inviteNum);
  		} 
  		if (this.inviteRewardIndex != 0)
  		{
  			writer.WriteTag(5, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(inviteRewardIndex);
  		} 
		}

		/// <summary>
		/// Accepts the five fields in any order. None is reset, so fields missing from this input
		/// keep earlier values.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:introducer  fieldType:INT64 isRepeat:false isQualify:optional
  				case 8:{
  					// ReadInt64 matches the WriteInt64 used by Encode; tag 8 is the same for
  					// 32-bit and 64-bit varints at field 1.
  					this.introducer = reader.ReadInt64();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:introducerName  fieldType:STRING isRepeat:false isQualify:optional
  				case 18:{
  					this.introducerName = reader.ReadString();
  					break;
  				}
  				// fieldIndex:2  fieldNumber:3  fieldName:introducerRewardIndex  fieldType:INT32 isRepeat:false isQualify:optional
  				case 24:{
  					// Cases 24, 32 and 40 are fields 3, 4 and 5 with varint wire type, that is,
  					// the field number shifted left three bits.
  					this.introducerRewardIndex = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:3  fieldNumber:4  fieldName:inviteNum  fieldType:INT32 isRepeat:false isQualify:optional
  				case 32:{
  					this.inviteNum = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:4  fieldNumber:5  fieldName:inviteRewardIndex  fieldType:INT32 isRepeat:false isQualify:optional
  				case 40:{
  					this.inviteRewardIndex = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds one optional int, rtype, at field 1.
	/// </summary>
	public class CSGetInviteReward : MessageBase
	{

		
		// message:CSGetInviteReward<176>
		// fieldcount:1
		


		public override int MessageID { get { return 176; } }

		
  		bool has__pbn__rtype;
  		int __pbn__rtype;
  		// fieldIndex:0  fieldNumber:1  fieldName:rtype  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int rtype
  		{
  		get { return __pbn__rtype; }
  		set {
  			has__pbn__rtype = true;
  			__pbn__rtype = value;
  		}
  		}
  		public bool rtypeSpecified{get { return has__pbn__rtype; }}
  		public void Resetrtype(){
  			has__pbn__rtype = false;
  		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// rtype = 0 is not written, so the receiver sees the field as absent.
  		if (this.rtype != 0)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(rtype);
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:rtype  fieldType:INT32 isRepeat:false isQualify:optional
  				case 8:{
  					this.rtype = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds an optional ret and an optional DDropInfo at field 2. Unlike errorCode in
	/// SCWatchVideoAdver, ret is optional and omitted when it is 0.
	/// </summary>
	public class SCGetInviteReward : MessageBase
	{

		
		// message:SCGetInviteReward<177>
		// fieldcount:2
		


		public override int MessageID { get { return 177; } }

		
  		bool has__pbn__ret;
  		int __pbn__ret;
  		// fieldIndex:0  fieldNumber:1  fieldName:ret  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int ret
  		{
  		get { return __pbn__ret; }
  		set {
  			has__pbn__ret = true;
  			__pbn__ret = value;
  		}
  		}
  		public bool retSpecified{get { return has__pbn__ret; }}
  		public void Resetret(){
  			has__pbn__ret = false;
  		}
  		/// <summary>fieldIndex 1 fieldNumber:2 fieldName:dropInfo fieldType:DDropInfo isRepeat:false isQualify:optional</summary>
		public DDropInfo dropInfo { get; set; }

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// ret = 0 and no dropInfo together produce an empty body.
  		if (this.ret != 0)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(ret);
  		} 
  		if (this.dropInfo != null)
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteMessage(msrw=>{
  				if(this.dropInfo != null)
  				{
  					this.dropInfo.Encode(msrw);
  				}
  			});
  		} 
		}

		/// <summary>
		/// Neither ret nor dropInfo is reset first, so both can carry over on a reused instance.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:ret  fieldType:INT32 isRepeat:false isQualify:optional
  				case 8:{
  					this.ret = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:dropInfo  fieldType:DDropInfo isRepeat:false isQualify:optional
  				case 18:{
  					// Each field-2 payload goes into a new DDropInfo that replaces the current
  					// one.
  					reader.ReadMessage(msgr =>{
  						this.dropInfo = new DDropInfo();
  						dropInfo.Decode(msgr);
  					});
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Has the same single optional int layout as CSGetInviteReward and SCReportChat.
	/// </summary>
	public class SCInvitePushMsg : MessageBase
	{

		
		// message:SCInvitePushMsg<178>
		// fieldcount:1
		


		public override int MessageID { get { return 178; } }

		
  		bool has__pbn__ret;
  		int __pbn__ret;
  		// fieldIndex:0  fieldNumber:1  fieldName:ret  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int ret
  		{
  		get { return __pbn__ret; }
  		set {
  			has__pbn__ret = true;
  			__pbn__ret = value;
  		}
  		}
  		public bool retSpecified{get { return has__pbn__ret; }}
  		public void Resetret(){
  			has__pbn__ret = false;
  		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// A ret of 0 is omitted, so retSpecified on the receiving side stays false for it.
  		if (this.ret != 0)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(ret);
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:ret  fieldType:INT32 isRepeat:false isQualify:optional
  				case 8:{
  					this.ret = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Has no fields; both methods leave the instance untouched apart from skipping input.
	/// </summary>
	public class CSObtainVideoAdverBoxReward : MessageBase
	{

		
		// message:CSObtainVideoAdverBoxReward<179>
		// fieldcount:0
		


		public override int MessageID { get { return 179; } }

		

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	

			}

			}
		}
	}

	/// <summary>
	/// Has the same layout as SCWatchVideoAdver: a required errorCode at field 1 and an optional
	/// DDropInfo at field 2.
	/// </summary>
	public class SCObtainVideoAdverBoxReward : MessageBase
	{

		
		// message:SCObtainVideoAdverBoxReward<180>
		// fieldcount:2
		


		public override int MessageID { get { return 180; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:errorCode fieldType:INT32 isRepeat:false isQualify:required</summary>
		public int errorCode { get; set; }
  		/// <summary>fieldIndex 1 fieldNumber:2 fieldName:dropInfo fieldType:DDropInfo isRepeat:false isQualify:optional</summary>
		public DDropInfo dropInfo { get; set; }

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		// Always written, so errorCode = 0 still yields 08 00.
  		writer.WriteInt32(this.errorCode);
  		if (this.dropInfo != null)
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteMessage(msrw=>{
  				if(this.dropInfo != null)
  				{
  					this.dropInfo.Encode(msrw);
  				}
  			});
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Only errorCode is reset; dropInfo keeps any earlier object if field 2 is absent.
			this.errorCode = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:errorCode  fieldType:INT32 isRepeat:false isQualify:required
  				case 8:{
  					this.errorCode = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:dropInfo  fieldType:DDropInfo isRepeat:false isQualify:optional
  				case 18:{
  					// Builds a fresh DDropInfo for field 2 and decodes into it through the
  					// callback's stream.
  					reader.ReadMessage(msgr =>{
  						this.dropInfo = new DDropInfo();
  						dropInfo.Decode(msgr);
  					});
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Has no fields; only MessageID 181 identifies it.
	/// </summary>
	public class CSWatchVideoAdverStart : MessageBase
	{

		
		// message:CSWatchVideoAdverStart<181>
		// fieldcount:0
		


		public override int MessageID { get { return 181; } }

		

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	

			}

			}
		}
	}

	/// <summary>
	/// Holds one required int, errorCode, at field 1.
	/// </summary>
	public class SCWatchVideoAdverStart : MessageBase
	{

		
		// message:SCWatchVideoAdverStart<182>
		// fieldcount:1
		


		public override int MessageID { get { return 182; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:errorCode fieldType:INT32 isRepeat:false isQualify:required</summary>
		public int errorCode { get; set; }

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// errorCode = -1 is emitted as tag 08 followed by ten bytes, because WriteInt32
  		// sign-extends negative values to 64 bits.
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		writer.WriteInt32(this.errorCode);
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Reset so that a missing field 1 reads as 0 rather than a stale code.
			this.errorCode = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:errorCode  fieldType:INT32 isRepeat:false isQualify:required
  				case 8:{
  					this.errorCode = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds three optional fields: a 64-bit targetId at field 1, a 32-bit reportType at field 2
	/// and a string chatContent at field 3.
	/// </summary>
	public class CSReportChat : MessageBase
	{

		
		// message:CSReportChat<183>
		// fieldcount:3
		


		public override int MessageID { get { return 183; } }

		
  		bool has__pbn__targetId;
  		long __pbn__targetId;
		
  		bool has__pbn__reportType;
  		int __pbn__reportType;
		
  		bool has__pbn__chatContent;
  		string __pbn__chatContent = "";
  		// fieldIndex:0  fieldNumber:1  fieldName:targetId  fieldType:INT64  isRepeat:false  isQualify:optional
  		public long targetId
  		{
  		get { return __pbn__targetId; }
  		set {
  			has__pbn__targetId = true;
  			__pbn__targetId = value;
  		}
  		}
  		public bool targetIdSpecified{get { return has__pbn__targetId; }}
  		public void ResettargetId(){
  			has__pbn__targetId = false;
  		}
  		// fieldIndex:1  fieldNumber:2  fieldName:reportType  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int reportType
  		{
  		get { return __pbn__reportType; }
  		set {
  			has__pbn__reportType = true;
  			__pbn__reportType = value;
  		}
  		}
  		public bool reportTypeSpecified{get { return has__pbn__reportType; }}
  		public void ResetreportType(){
  			has__pbn__reportType = false;
  		}
  		// fieldIndex:2  fieldNumber:3  fieldName:chatContent  fieldType:STRING  isRepeat:false  isQualify:optional
  		public string chatContent
  		{
  		get { return __pbn__chatContent ?? ""; }
  		set {
  			has__pbn__chatContent = true;
  			__pbn__chatContent = value;
  		}
  		}
  		public bool chatContentSpecified{get { return has__pbn__chatContent; }}
  		public void ResetchatContent(){
  			has__pbn__chatContent = false;
  		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// targetId = 0 is left out, so a receiver cannot tell it apart from an unset target.
  		if (this.targetId != 0L)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt64(targetId);
  		} 
  		if (this.reportType != 0)
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(reportType);
  		} 
  		// Empty chat text is never sent, and a stored null is read as "" by the getter and skipped
  		// too.
  		if (this.chatContent != "")
  		{
  			writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.LengthDelimited);
  			writer.WriteString(chatContent);
  		} 
		}

		/// <summary>
		/// No field is reset before reading, so values absent from the input persist on a reused
		/// instance.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:targetId  fieldType:INT64 isRepeat:false isQualify:optional
  				case 8:{
  					// Field 1 is read as 64-bit, matching WriteInt64 in Encode.
  					this.targetId = reader.ReadInt64();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:reportType  fieldType:INT32 isRepeat:false isQualify:optional
  				case 16:{
  					this.reportType = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:2  fieldNumber:3  fieldName:chatContent  fieldType:STRING isRepeat:false isQualify:optional
  				case 26:{
  					// Case 26 is field 3, length-delimited.
  					this.chatContent = reader.ReadString();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds one optional int, ret, with the same layout as SCInvitePushMsg.
	/// </summary>
	public class SCReportChat : MessageBase
	{

		
		// message:SCReportChat<184>
		// fieldcount:1
		


		public override int MessageID { get { return 184; } }

		
  		bool has__pbn__ret;
  		int __pbn__ret;
  		// fieldIndex:0  fieldNumber:1  fieldName:ret  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int ret
  		{
  		get { return __pbn__ret; }
  		set {
  			has__pbn__ret = true;
  			__pbn__ret = value;
  		}
  		}
  		public bool retSpecified{get { return has__pbn__ret; }}
  		public void Resetret(){
  			has__pbn__ret = false;
  		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// ret = 0 produces an empty body.
  		if (this.ret != 0)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(ret);
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:ret  fieldType:INT32 isRepeat:false isQualify:optional
  				case 8:{
  					this.ret = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds one optional int, adType, at field 1.
	/// </summary>
	public class CSWatchAdverRewardStart : MessageBase
	{

		
		// message:CSWatchAdverRewardStart<185>
		// fieldcount:1
		


		public override int MessageID { get { return 185; } }

		
  		bool has__pbn__adType;
  		int __pbn__adType;
  		// fieldIndex:0  fieldNumber:1  fieldName:adType  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int adType
  		{
  		get { return __pbn__adType; }
  		set {
  			has__pbn__adType = true;
  			__pbn__adType = value;
  		}
  		}
  		public bool adTypeSpecified{get { return has__pbn__adType; }}
  		public void ResetadType(){
  			has__pbn__adType = false;
  		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// adType = 0 is not written.
  		if (this.adType != 0)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(adType);
  		} 
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:adType  fieldType:INT32 isRepeat:false isQualify:optional
  				case 8:{
  					this.adType = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds one required errorCode, always written, with the same layout as
	/// SCWatchVideoAdverStart.
	/// </summary>
	public class SCWatchAdverRewardStart : MessageBase
	{

		
		// message:SCWatchAdverRewardStart<186>
		// fieldcount:1
		


		public override int MessageID { get { return 186; } }

		
  		/// <summary>fieldIndex 0 fieldNumber:1 fieldName:errorCode fieldType:INT32 isRepeat:false isQualify:required</summary>
		public int errorCode { get; set; }

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  		writer.WriteInt32(this.errorCode);
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Reset first so that an input without field 1 decodes to 0.
			this.errorCode = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:errorCode  fieldType:INT32 isRepeat:false isQualify:required
  				case 8:{
  					this.errorCode = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}

	/// <summary>
	/// Holds two optional ints, adType at field 1 and videoSource at field 2. videoSource has the
	/// same type as in CSWatchVideoAdver, but here it sits at field 2, so its tag is 16 rather than
	/// 8.
	/// </summary>
	public class CSWatchAdverReward : MessageBase
	{

		
		// message:CSWatchAdverReward<187>
		// fieldcount:2
		


		public override int MessageID { get { return 187; } }

		
  		bool has__pbn__adType;
  		int __pbn__adType;
		
  		bool has__pbn__videoSource;
  		int __pbn__videoSource;
  		// fieldIndex:0  fieldNumber:1  fieldName:adType  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int adType
  		{
  		get { return __pbn__adType; }
  		set {
  			has__pbn__adType = true;
  			__pbn__adType = value;
  		}
  		}
  		public bool adTypeSpecified{get { return has__pbn__adType; }}
  		public void ResetadType(){
  			has__pbn__adType = false;
  		}
  		// fieldIndex:1  fieldNumber:2  fieldName:videoSource  fieldType:INT32  isRepeat:false  isQualify:optional
  		public int videoSource
  		{
  		get { return __pbn__videoSource; }
  		set {
  			has__pbn__videoSource = true;
  			__pbn__videoSource = value;
  		}
  		}
  		public bool videoSourceSpecified{get { return has__pbn__videoSource; }}
  		public void ResetvideoSource(){
  			has__pbn__videoSource = false;
  		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		 
  		// Worked example: adType = 0 with videoSource = 7 encodes as 10 07 only, since field 1 is
  		// skipped at zero.
  		if (this.adType != 0)
  		{
  			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(adType);
  		} 
  		if (this.videoSource != 0)
  		{
  			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
  			writer.WriteInt32(videoSource);
  		} 
		}

		/// <summary>
		/// Neither field is reset first; absent fields keep earlier values.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			switch (tag)
			{
  				default:{
  					reader.SkipLastField();
  					break;
  				}	
  				// fieldIndex:0  fieldNumber:1  fieldName:adType  fieldType:INT32 isRepeat:false isQualify:optional
  				case 8:{
  					this.adType = reader.ReadInt32();
  					break;
  				}
  				// fieldIndex:1  fieldNumber:2  fieldName:videoSource  fieldType:INT32 isRepeat:false isQualify:optional
  				case 16:{
  					// Case 16 is field 2 with varint wire type: (2 << 3) | 0 = 16.
  					this.videoSource = reader.ReadInt32();
  					break;
  				}
			}

			}
		}
	}
}
