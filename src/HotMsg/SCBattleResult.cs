/*
 * Holds the server-to-client battle result message (ID 1621) and converts it to and from protobuf
 * wire format using Google.Protobuf coded streams. Most scalar fields store a value plus a
 * presence marker. Ints, longs, floats and the string use a separate bool flag. Optional bools use
 * a single int that is -1 when unset, 0 for false and 1 for true. Setters mark a field present,
 * the Specified properties report the marker, and the Reset methods clear it. Encode writes result
 * unconditionally and every other field only when its value differs from the default, ignoring the
 * markers; Decode reads tags until the stream ends, assigns through the setters, and skips tags it
 * does not know.
 */
using Google.Protobuf;

namespace HotMsg
{
	/// <summary>
	/// Overrides the MessageBase members MessageID, Encode and Decode; everything else is a data
	/// property, filled in before Encode or by Decode.
	/// </summary>
	public class SCBattleResult : MessageBase
	{
		/// <summary>
		/// Message number for the whole type; it is separate from the per-field numbers that Encode
		/// and Decode turn into tags.
		/// </summary>
		public override int MessageID{ get{return 1621;} }
		/// <summary>
		/// result has no presence tracking at all: Encode always writes it under tag 8, even when
		/// false, and Decode resets it to false before reading.
		/// </summary>
		public bool result {
			get;set;
		}
		//errorcode, 0为成功, 其他值为错误ID, 定义参考EBattleBeginErrorCode
		private bool has__pbn__errorCode;
		/// <summary>
		/// Backing value for errorCode, paired with has__pbn__errorCode above, which only the
		/// setter raises. Every int, long, float and string field below uses this same
		/// value-plus-flag layout.
		/// </summary>
		private int __pbn__errorCode;
		public int errorCode {
			get{ return __pbn__errorCode; }
			// Any assignment, including 0, marks the field present. Decode assigns through this
			// setter, so a field read from the stream is Specified afterwards.
			set{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		/// <summary>
		/// Reports presence only. Encode never consults it and decides by value alone, so a present
		/// errorCode of 0 is still left off the wire.
		/// </summary>
		public bool errorCodeSpecified {
			get{ return has__pbn__errorCode; }
		}
		/// <summary>
		/// Clears only the flag. __pbn__errorCode keeps its last value, which the getter still
		/// returns and Encode still writes when it is non-zero.
		/// </summary>
		public void ReseterrorCode() {
			has__pbn__errorCode = false;
		}

		/// <summary>
		/// Nested message where null means absent. Decode creates a new DDropInfo whenever tag 26
		/// appears.
		/// </summary>
		public DDropInfo dropInfo {
			get;set;
		}
		//同HotMsg.SCBattleBegin.medalChange
		private bool has__pbn__medalChange;
		private int __pbn__medalChange;
		public int medalChange {
			get{ return __pbn__medalChange; }
			set{
				has__pbn__medalChange = true;
				__pbn__medalChange = value;
			}
		}
		public bool medalChangeSpecified {
			get{ return has__pbn__medalChange; }
		}
		public void ResetmedalChange() {
			has__pbn__medalChange = false;
		}

		//同HotMsg.SCBattleBegin.battleType
		private bool has__pbn__battleType;
		private int __pbn__battleType;
		public int battleType {
			get{ return __pbn__battleType; }
			set{
				has__pbn__battleType = true;
				__pbn__battleType = value;
			}
		}
		public bool battleTypeSpecified {
			get{ return has__pbn__battleType; }
		}
		public void ResetbattleType() {
			has__pbn__battleType = false;
		}

		//同HotMsg.SCBattleBegin.targetId
		private bool has__pbn__targetId;
		/// <summary>
		/// 64-bit field, written as a varint int64 under tag 48, which is 6 &lt;&lt; 3 | 0.
		/// </summary>
		private long __pbn__targetId;
		public long targetId {
			get{ return __pbn__targetId; }
			set{
				has__pbn__targetId = true;
				__pbn__targetId = value;
			}
		}
		public bool targetIdSpecified {
			get{ return has__pbn__targetId; }
		}
		public void ResettargetId() {
			has__pbn__targetId = false;
		}

		//如果是pvp则表示挑战者是否胜利
		private int __pbn__win = -1;
		/// <summary>
		/// Optional bools keep one int instead of a flag pair: -1 means unset, 0 false, 1 true. The
		/// same layout is used by canResurrect, canWatchVideo, watchVideoReward, needPushDetailLog
		/// and nextBattle. The getter yields true only for 1, so an unset win also reads as false;
		/// winSpecified tells the two apart.
		/// </summary>
		public bool win {
			get{ return __pbn__win==1; }
			// Assigning false stores 0 and makes winSpecified true. Encode skips false values,
			// though, so after a round trip the receiver sees win as unset (-1), not 0.
			set{ __pbn__win = value? 1:0; }
		}
		public bool winSpecified {
			get{ return __pbn__win != -1; }
		}
		/// <summary>
		/// Returns the field to -1. Unlike the flag-based Reset methods, this one also changes what
		/// the getter returns, to false.
		/// </summary>
		public void Resetwin() {
			__pbn__win = -1;
		}

		//pvp战斗类型,0:竞技场 1:天梯
		private bool has__pbn__pvpBattleType;
		private int __pbn__pvpBattleType;
		/// <summary>
		/// Arena (0) is the default and is never encoded. After decoding, arena shows up only as
		/// pvpBattleType 0 with pvpBattleTypeSpecified false.
		/// </summary>
		public int pvpBattleType {
			get{ return __pbn__pvpBattleType; }
			set{
				has__pbn__pvpBattleType = true;
				__pbn__pvpBattleType = value;
			}
		}
		public bool pvpBattleTypeSpecified {
			get{ return has__pbn__pvpBattleType; }
		}
		public void ResetpvpBattleType() {
			has__pbn__pvpBattleType = false;
		}

		//pvp战斗参数，1.pvp表示对手id, 2.天梯表示挑战序列id，对应HotMsg.LadderOpponent.id
		private bool has__pbn__pvpBattleParam;
		private long __pbn__pvpBattleParam;
		public long pvpBattleParam {
			get{ return __pbn__pvpBattleParam; }
			set{
				has__pbn__pvpBattleParam = true;
				__pbn__pvpBattleParam = value;
			}
		}
		public bool pvpBattleParamSpecified {
			get{ return has__pbn__pvpBattleParam; }
		}
		public void ResetpvpBattleParam() {
			has__pbn__pvpBattleParam = false;
		}

		//同HotMsg.SCBattleBegin.bossId
		private bool has__pbn__bossId;
		private int __pbn__bossId;
		public int bossId {
			get{ return __pbn__bossId; }
			set{
				has__pbn__bossId = true;
				__pbn__bossId = value;
			}
		}
		public bool bossIdSpecified {
			get{ return has__pbn__bossId; }
		}
		public void ResetbossId() {
			has__pbn__bossId = false;
		}

		//同HotMsg.SCBattleBegin.bossHp
		private bool has__pbn__bossHp;
		private int __pbn__bossHp;
		public int bossHp {
			get{ return __pbn__bossHp; }
			set{
				has__pbn__bossHp = true;
				__pbn__bossHp = value;
			}
		}
		public bool bossHpSpecified {
			get{ return has__pbn__bossHp; }
		}
		public void ResetbossHp() {
			has__pbn__bossHp = false;
		}

		//同HotMsg.SCBattleBegin.damge
		private bool has__pbn__damge;
		private int __pbn__damge;
		public int damge {
			get{ return __pbn__damge; }
			set{
				has__pbn__damge = true;
				__pbn__damge = value;
			}
		}
		public bool damgeSpecified {
			get{ return has__pbn__damge; }
		}
		public void Resetdamge() {
			has__pbn__damge = false;
		}

		//击杀宠物怪的名字
		private bool has__pbn__topName;
		private string __pbn__topName;
		/// <summary>
		/// The getter maps a null backing string to an empty one, so callers never see null.
		/// Assigning null still marks topName present.
		/// </summary>
		public string topName {
			get{ return __pbn__topName ?? ""; }
			set{
				has__pbn__topName = true;
				__pbn__topName = value;
			}
		}
		public bool topNameSpecified {
			get{ return has__pbn__topName; }
		}
		/// <summary>
		/// Leaves __pbn__topName in place, so the getter keeps returning the old name after the
		/// flag is cleared.
		/// </summary>
		public void ResettopName() {
			has__pbn__topName = false;
		}

		//伤害数据截止时间
		private bool has__pbn__finishTime;
		private long __pbn__finishTime;
		public long finishTime {
			get{ return __pbn__finishTime; }
			set{
				has__pbn__finishTime = true;
				__pbn__finishTime = value;
			}
		}
		public bool finishTimeSpecified {
			get{ return has__pbn__finishTime; }
		}
		public void ResetfinishTime() {
			has__pbn__finishTime = false;
		}

		//是否可以复活
		private int __pbn__canResurrect = -1;
		/// <summary>
		/// Same -1/0/1 layout as win. Only a stored 1 reads as true and is sent by Encode.
		/// </summary>
		public bool canResurrect {
			get{ return __pbn__canResurrect==1; }
			set{ __pbn__canResurrect = value? 1:0; }
		}
		public bool canResurrectSpecified {
			get{ return __pbn__canResurrect != -1; }
		}
		public void ResetcanResurrect() {
			__pbn__canResurrect = -1;
		}

		//是否需要破解弹窗
		private bool has__pbn__failAmount;
		private int __pbn__failAmount;
		public int failAmount {
			get{ return __pbn__failAmount; }
			set{
				has__pbn__failAmount = true;
				__pbn__failAmount = value;
			}
		}
		public bool failAmountSpecified {
			get{ return has__pbn__failAmount; }
		}
		public void ResetfailAmount() {
			has__pbn__failAmount = false;
		}

		//关卡活动sn
		private bool has__pbn__activitySn;
		private int __pbn__activitySn;
		public int activitySn {
			get{ return __pbn__activitySn; }
			set{
				has__pbn__activitySn = true;
				__pbn__activitySn = value;
			}
		}
		public bool activitySnSpecified {
			get{ return has__pbn__activitySn; }
		}
		public void ResetactivitySn() {
			has__pbn__activitySn = false;
		}

		//消灭敌人奖励的魔晶计数
		private bool has__pbn__enemyDefeated;
		private int __pbn__enemyDefeated;
		public int enemyDefeated {
			get{ return __pbn__enemyDefeated; }
			set{
				has__pbn__enemyDefeated = true;
				__pbn__enemyDefeated = value;
			}
		}
		public bool enemyDefeatedSpecified {
			get{ return has__pbn__enemyDefeated; }
		}
		public void ResetenemyDefeated() {
			has__pbn__enemyDefeated = false;
		}

		//战斗限时奖励魔晶
		private bool has__pbn__timeBonus;
		private int __pbn__timeBonus;
		public int timeBonus {
			get{ return __pbn__timeBonus; }
			set{
				has__pbn__timeBonus = true;
				__pbn__timeBonus = value;
			}
		}
		public bool timeBonusSpecified {
			get{ return has__pbn__timeBonus; }
		}
		public void ResettimeBonus() {
			has__pbn__timeBonus = false;
		}

		//匹配奖励魔晶（怪物引发的匹配）
		private bool has__pbn__matchBonus;
		private int __pbn__matchBonus;
		public int matchBonus {
			get{ return __pbn__matchBonus; }
			set{
				has__pbn__matchBonus = true;
				__pbn__matchBonus = value;
			}
		}
		public bool matchBonusSpecified {
			get{ return has__pbn__matchBonus; }
		}
		public void ResetmatchBonus() {
			has__pbn__matchBonus = false;
		}

		//剩余HP奖励魔晶
		private bool has__pbn__healthBonus;
		private int __pbn__healthBonus;
		public int healthBonus {
			get{ return __pbn__healthBonus; }
			set{
				has__pbn__healthBonus = true;
				__pbn__healthBonus = value;
			}
		}
		public bool healthBonusSpecified {
			get{ return has__pbn__healthBonus; }
		}
		public void ResethealthBonus() {
			has__pbn__healthBonus = false;
		}

		//询问续关扣除的魔晶
		private bool has__pbn__ContinuePenalty;
		private int __pbn__ContinuePenalty;
		public int ContinuePenalty {
			get{ return __pbn__ContinuePenalty; }
			set{
				has__pbn__ContinuePenalty = true;
				__pbn__ContinuePenalty = value;
			}
		}
		public bool ContinuePenaltySpecified {
			get{ return has__pbn__ContinuePenalty; }
		}
		public void ResetContinuePenalty() {
			has__pbn__ContinuePenalty = false;
		}

		//fight_type:45 攻方得分
		private bool has__pbn__attackerGetPoint;
		/// <summary>
		/// Float fields are compared against 0f in Encode. Both 0f and -0f count as default and are
		/// omitted.
		/// </summary>
		private float __pbn__attackerGetPoint;
		public float attackerGetPoint {
			get{ return __pbn__attackerGetPoint; }
			set{
				has__pbn__attackerGetPoint = true;
				__pbn__attackerGetPoint = value;
			}
		}
		public bool attackerGetPointSpecified {
			get{ return has__pbn__attackerGetPoint; }
		}
		public void ResetattackerGetPoint() {
			has__pbn__attackerGetPoint = false;
		}

		//fight_type:45 攻方得分中积分奖励部分
		private bool has__pbn__attackerGetBonusPoint;
		private float __pbn__attackerGetBonusPoint;
		public float attackerGetBonusPoint {
			get{ return __pbn__attackerGetBonusPoint; }
			set{
				has__pbn__attackerGetBonusPoint = true;
				__pbn__attackerGetBonusPoint = value;
			}
		}
		public bool attackerGetBonusPointSpecified {
			get{ return has__pbn__attackerGetBonusPoint; }
		}
		public void ResetattackerGetBonusPoint() {
			has__pbn__attackerGetBonusPoint = false;
		}

		//fight_type:45 攻方扣防守方排名-1表示的分数
		private bool has__pbn__defenderReducePoint;
		private float __pbn__defenderReducePoint;
		public float defenderReducePoint {
			get{ return __pbn__defenderReducePoint; }
			set{
				has__pbn__defenderReducePoint = true;
				__pbn__defenderReducePoint = value;
			}
		}
		public bool defenderReducePointSpecified {
			get{ return has__pbn__defenderReducePoint; }
		}
		public void ResetdefenderReducePoint() {
			has__pbn__defenderReducePoint = false;
		}

		//fight_type:45 防守方得分
		private bool has__pbn__defenderPoint;
		private float __pbn__defenderPoint;
		public float defenderPoint {
			get{ return __pbn__defenderPoint; }
			set{
				has__pbn__defenderPoint = true;
				__pbn__defenderPoint = value;
			}
		}
		public bool defenderPointSpecified {
			get{ return has__pbn__defenderPoint; }
		}
		public void ResetdefenderPoint() {
			has__pbn__defenderPoint = false;
		}

		//fight_type:45 防守方得分中积分奖励部分
		private bool has__pbn__defenderBonusPoint;
		private float __pbn__defenderBonusPoint;
		public float defenderBonusPoint {
			get{ return __pbn__defenderBonusPoint; }
			set{
				has__pbn__defenderBonusPoint = true;
				__pbn__defenderBonusPoint = value;
			}
		}
		public bool defenderBonusPointSpecified {
			get{ return has__pbn__defenderBonusPoint; }
		}
		public void ResetdefenderBonusPoint() {
			has__pbn__defenderBonusPoint = false;
		}

		//是否可以看视频
		private int __pbn__canWatchVideo = -1;
		/// <summary>
		/// Tri-state like win. A fresh instance starts at -1, so canWatchVideoSpecified is false
		/// until something assigns it.
		/// </summary>
		public bool canWatchVideo {
			get{ return __pbn__canWatchVideo==1; }
			set{ __pbn__canWatchVideo = value? 1:0; }
		}
		public bool canWatchVideoSpecified {
			get{ return __pbn__canWatchVideo != -1; }
		}
		public void ResetcanWatchVideo() {
			__pbn__canWatchVideo = -1;
		}

		//是否可以获得看视频奖励
		private int __pbn__watchVideoReward = -1;
		public bool watchVideoReward {
			get{ return __pbn__watchVideoReward==1; }
			set{ __pbn__watchVideoReward = value? 1:0; }
		}
		public bool watchVideoRewardSpecified {
			get{ return __pbn__watchVideoReward != -1; }
		}
		public void ResetwatchVideoReward() {
			__pbn__watchVideoReward = -1;
		}

		//是否要推送详情
		private int __pbn__needPushDetailLog = -1;
		public bool needPushDetailLog {
			get{ return __pbn__needPushDetailLog==1; }
			set{ __pbn__needPushDetailLog = value? 1:0; }
		}
		public bool needPushDetailLogSpecified {
			get{ return __pbn__needPushDetailLog != -1; }
		}
		public void ResetneedPushDetailLog() {
			__pbn__needPushDetailLog = -1;
		}

		//获得的英雄分数,战斗前分数=当前分数-评分（排行用的）
		private bool has__pbn__heroScore;
		private int __pbn__heroScore;
		/// <summary>
		/// Example: a current score of 500 with heroScore 30 gives a pre-battle score of 470. A
		/// heroScore of 0 is not encoded, and the receiver reads 0 with heroScoreSpecified false.
		/// </summary>
		public int heroScore {
			get{ return __pbn__heroScore; }
			set{
				has__pbn__heroScore = true;
				__pbn__heroScore = value;
			}
		}
		public bool heroScoreSpecified {
			get{ return has__pbn__heroScore; }
		}
		public void ResetheroScore() {
			has__pbn__heroScore = false;
		}

		//非英雄等级的难度分
		private bool has__pbn__difficultyScore;
		private int __pbn__difficultyScore;
		public int difficultyScore {
			get{ return __pbn__difficultyScore; }
			set{
				has__pbn__difficultyScore = true;
				__pbn__difficultyScore = value;
			}
		}
		public bool difficultyScoreSpecified {
			get{ return has__pbn__difficultyScore; }
		}
		public void ResetdifficultyScore() {
			has__pbn__difficultyScore = false;
		}

		//失败次数
		private bool has__pbn__failureNum;
		private int __pbn__failureNum;
		public int failureNum {
			get{ return __pbn__failureNum; }
			set{
				has__pbn__failureNum = true;
				__pbn__failureNum = value;
			}
		}
		public bool failureNumSpecified {
			get{ return has__pbn__failureNum; }
		}
		public void ResetfailureNum() {
			has__pbn__failureNum = false;
		}

		//关卡总挑战次数
		private bool has__pbn__battleCount;
		private int __pbn__battleCount;
		public int battleCount {
			get{ return __pbn__battleCount; }
			set{
				has__pbn__battleCount = true;
				__pbn__battleCount = value;
			}
		}
		public bool battleCountSpecified {
			get{ return has__pbn__battleCount; }
		}
		public void ResetbattleCount() {
			has__pbn__battleCount = false;
		}

		//胜场总值
		private bool has__pbn__winCount;
		private int __pbn__winCount;
		public int winCount {
			get{ return __pbn__winCount; }
			set{
				has__pbn__winCount = true;
				__pbn__winCount = value;
			}
		}
		public bool winCountSpecified {
			get{ return has__pbn__winCount; }
		}
		public void ResetwinCount() {
			has__pbn__winCount = false;
		}

		//是否有下一场战斗
		private int __pbn__nextBattle = -1;
		public bool nextBattle {
			get{ return __pbn__nextBattle==1; }
			set{ __pbn__nextBattle = value? 1:0; }
		}
		public bool nextBattleSpecified {
			get{ return __pbn__nextBattle != -1; }
		}
		public void ResetnextBattle() {
			__pbn__nextBattle = -1;
		}

		//失败原因,0为正常失败，1为超时失败
		private bool has__pbn__failReason;
		private int __pbn__failReason;
		/// <summary>
		/// Normal failure (0) is the default and is not written. Only a non-zero reason such as
		/// timeout (1) reaches the wire.
		/// </summary>
		public int failReason {
			get{ return __pbn__failReason; }
			set{
				has__pbn__failReason = true;
				__pbn__failReason = value;
			}
		}
		public bool failReasonSpecified {
			get{ return has__pbn__failReason; }
		}
		public void ResetfailReason() {
			has__pbn__failReason = false;
		}

		//挑战者
		private bool has__pbn__round;
		private int __pbn__round;
		public int round {
			get{ return __pbn__round; }
			set{
				has__pbn__round = true;
				__pbn__round = value;
			}
		}
		public bool roundSpecified {
			get{ return has__pbn__round; }
		}
		public void Resetround() {
			has__pbn__round = false;
		}

		//国家争霸单场最大回合长度
		private bool has__pbn__maxRound;
		private int __pbn__maxRound;
		public int maxRound {
			get{ return __pbn__maxRound; }
			set{
				has__pbn__maxRound = true;
				__pbn__maxRound = value;
			}
		}
		public bool maxRoundSpecified {
			get{ return has__pbn__maxRound; }
		}
		public void ResetmaxRound() {
			has__pbn__maxRound = false;
		}

		/// <summary>
		/// Writes fields in ascending field-number order, each as a tag followed by its value. The
		/// tag is (field &lt;&lt; 3) | wire type; for example, errorCode is field 2 with varint
		/// type 0, giving 2 &lt;&lt; 3 | 0 = 16. Every field except result is omitted when it
		/// equals its default: 0, 0L, 0f, false, an empty string or null.
		/// </summary>
		public override void Encode(CodedOutputStream writer) {
			//result的序号是1,解析器fieldtag=(index << 3)|wiretype
			writer.WriteTag(8);
			//基础类型bool用writer.WriteBool
			writer.WriteBool(result);

			// A zero errorCode (success) is never written. The receiver then reads errorCode 0
			// with errorCodeSpecified false.
			if(errorCode != 0 ){//errorCode的序号是2,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(16);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(errorCode);
			}

			// Tag 26 is field 3 with wire type 2 (3 << 3 | 2), the length-delimited type used for
			// nested messages.
			if(dropInfo != null){//dropInfo的序号是3,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(26);
				//非基础类型message的类型用WriteMessage
				writer.WriteMessage(delegate(CodedOutputStream msrw) {
					// Null is checked again inside the callback, which runs separately from the
					// outer check. DDropInfo writes its own fields into msrw.
					if(dropInfo != null)
						dropInfo.Encode(msrw);
				});
			}

			if(medalChange != 0 ){//medalChange的序号是4,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(32);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(medalChange);
			}

			if(battleType != 0 ){//battleType的序号是5,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(40);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(battleType);
			}

			// Long fields are compared against 0L. The tag pattern is unchanged: 6 << 3 | 0 = 48.
			if(targetId != 0L ){//targetId的序号是6,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(48);
				//基础类型int64用writer.WriteInt64
				writer.WriteInt64(targetId);
			}

			// Only true is sent, so win = false and an unset win both produce no bytes.
			if(win){//win的序号是7,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(56);
				//基础类型bool用writer.WriteBool
				writer.WriteBool(win);
			}

			if(pvpBattleType != 0 ){//pvpBattleType的序号是8,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(64);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(pvpBattleType);
			}

			if(pvpBattleParam != 0L ){//pvpBattleParam的序号是9,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(72);
				//基础类型int64用writer.WriteInt64
				writer.WriteInt64(pvpBattleParam);
			}

			if(bossId != 0 ){//bossId的序号是10,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(80);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(bossId);
			}

			if(bossHp != 0 ){//bossHp的序号是11,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(88);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(bossHp);
			}

			if(damge != 0 ){//damge的序号是12,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(96);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(damge);
			}

			// topName never returns null, so this test skips both unset and empty names. Strings
			// are length-delimited, so the tag is 13 << 3 | 2 = 106.
			if(topName != ""){//topName的序号是13,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(106);
				//基础类型string用writer.WriteString
				writer.WriteString(topName);
			}

			if(finishTime != 0L ){//finishTime的序号是14,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(112);
				//基础类型int64用writer.WriteInt64
				writer.WriteInt64(finishTime);
			}

			if(canResurrect){//canResurrect的序号是15,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(120);
				//基础类型bool用writer.WriteBool
				writer.WriteBool(canResurrect);
			}

			// Field 16 gives tag 16 << 3 = 128. It is the first tag here needing two varint bytes;
			// WriteTag emits it as a varint, and Decode matches it as the same uint value 128.
			if(failAmount != 0 ){//failAmount的序号是16,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(128);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(failAmount);
			}

			if(activitySn != 0 ){//activitySn的序号是17,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(136);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(activitySn);
			}

			if(enemyDefeated != 0 ){//enemyDefeated的序号是18,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(144);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(enemyDefeated);
			}

			if(timeBonus != 0 ){//timeBonus的序号是19,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(152);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(timeBonus);
			}

			if(matchBonus != 0 ){//matchBonus的序号是20,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(160);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(matchBonus);
			}

			if(healthBonus != 0 ){//healthBonus的序号是21,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(168);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(healthBonus);
			}

			if(ContinuePenalty != 0 ){//ContinuePenalty的序号是22,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(176);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(ContinuePenalty);
			}

			// Floats use wire type 5 (32-bit fixed), so the tag is 23 << 3 | 5 = 189 rather than a
			// multiple of 8. NaN compares unequal to 0f and is therefore written.
			if(attackerGetPoint != 0f ){//attackerGetPoint的序号是23,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(189);
				//基础类型float用writer.WriteFloat
				writer.WriteFloat(attackerGetPoint);
			}

			if(attackerGetBonusPoint != 0f ){//attackerGetBonusPoint的序号是24,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(197);
				//基础类型float用writer.WriteFloat
				writer.WriteFloat(attackerGetBonusPoint);
			}

			if(defenderReducePoint != 0f ){//defenderReducePoint的序号是25,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(205);
				//基础类型float用writer.WriteFloat
				writer.WriteFloat(defenderReducePoint);
			}

			if(defenderPoint != 0f ){//defenderPoint的序号是26,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(213);
				//基础类型float用writer.WriteFloat
				writer.WriteFloat(defenderPoint);
			}

			if(defenderBonusPoint != 0f ){//defenderBonusPoint的序号是27,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(221);
				//基础类型float用writer.WriteFloat
				writer.WriteFloat(defenderBonusPoint);
			}

			// Tag 224 is 28 << 3 | 0; bools travel as varints, like the int fields.
			if(canWatchVideo){//canWatchVideo的序号是28,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(224);
				//基础类型bool用writer.WriteBool
				writer.WriteBool(canWatchVideo);
			}

			if(watchVideoReward){//watchVideoReward的序号是29,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(232);
				//基础类型bool用writer.WriteBool
				writer.WriteBool(watchVideoReward);
			}

			if(needPushDetailLog){//needPushDetailLog的序号是30,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(240);
				//基础类型bool用writer.WriteBool
				writer.WriteBool(needPushDetailLog);
			}

			if(heroScore != 0 ){//heroScore的序号是31,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(248);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(heroScore);
			}

			if(difficultyScore != 0 ){//difficultyScore的序号是32,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(256);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(difficultyScore);
			}

			if(failureNum != 0 ){//failureNum的序号是33,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(264);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(failureNum);
			}

			if(battleCount != 0 ){//battleCount的序号是34,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(272);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(battleCount);
			}

			if(winCount != 0 ){//winCount的序号是35,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(280);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(winCount);
			}

			if(nextBattle){//nextBattle的序号是36,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(288);
				//基础类型bool用writer.WriteBool
				writer.WriteBool(nextBattle);
			}

			if(failReason != 0 ){//failReason的序号是37,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(296);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(failReason);
			}

			if(round != 0 ){//round的序号是38,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(304);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(round);
			}

			// maxRound is field 39, so its tag is 39 << 3 = 312, the highest tag Decode
			// recognises.
			if(maxRound != 0 ){//maxRound的序号是39,解析器fieldtag=(index << 3)|wiretype
				writer.WriteTag(312);
				//基础类型int32用writer.WriteInt32
				writer.WriteInt32(maxRound);
			}

		}

		/// <summary>
		/// Reads tag/value pairs until the input is exhausted. Only result is reset beforehand;
		/// every other field keeps what it held, so decoding into a reused instance leaves old
		/// values for fields absent from the stream. If a tag repeats, the later value overwrites
		/// the earlier one.
		/// </summary>
		public override void Decode(CodedInputStream reader) {
			//基础类型的集合根据需要自行初始化
			result = false;
			uint ktag;
			// ReadTag yields 0 when no bytes remain, which ends the loop.
			while ((ktag = reader.ReadTag()) != 0) {
				// Each case value must equal the tag Encode writes for that field. Changing a
				// field number or type means updating both methods together.
				switch (ktag) {
				case 8:
					//基础类型循环里会自动赋值
					result = reader.ReadBool();
					break;
				case 16:
					errorCode = reader.ReadInt32();
					break;
				case 26:
					//类型用ReadMessage, 实例化
					reader.ReadMessage(delegate(CodedInputStream msgr) {
						dropInfo = new DDropInfo();
						dropInfo.Decode(msgr);
					});
					break;
				case 32:
					medalChange = reader.ReadInt32();
					break;
				case 40:
					battleType = reader.ReadInt32();
					break;
				case 48:
					targetId = reader.ReadInt64();
					break;
				case 56:
					// Reading false stores 0, so winSpecified becomes true even though Encode in
					// this class only emits true.
					win = reader.ReadBool();
					break;
				case 64:
					pvpBattleType = reader.ReadInt32();
					break;
				case 72:
					pvpBattleParam = reader.ReadInt64();
					break;
				case 80:
					bossId = reader.ReadInt32();
					break;
				case 88:
					bossHp = reader.ReadInt32();
					break;
				case 96:
					damge = reader.ReadInt32();
					break;
				case 106:
					topName = reader.ReadString();
					break;
				case 112:
					finishTime = reader.ReadInt64();
					break;
				case 120:
					canResurrect = reader.ReadBool();
					break;
				case 128:
					failAmount = reader.ReadInt32();
					break;
				case 136:
					activitySn = reader.ReadInt32();
					break;
				case 144:
					enemyDefeated = reader.ReadInt32();
					break;
				case 152:
					timeBonus = reader.ReadInt32();
					break;
				case 160:
					matchBonus = reader.ReadInt32();
					break;
				case 168:
					healthBonus = reader.ReadInt32();
					break;
				case 176:
					ContinuePenalty = reader.ReadInt32();
					break;
				// Case 189 pairs with ReadFloat because wire type 5 carries exactly four fixed
				// bytes. Matching it with a varint reader would misread the rest of the stream.
				case 189:
					attackerGetPoint = reader.ReadFloat();
					break;
				case 197:
					attackerGetBonusPoint = reader.ReadFloat();
					break;
				case 205:
					defenderReducePoint = reader.ReadFloat();
					break;
				case 213:
					defenderPoint = reader.ReadFloat();
					break;
				case 221:
					defenderBonusPoint = reader.ReadFloat();
					break;
				case 224:
					canWatchVideo = reader.ReadBool();
					break;
				case 232:
					watchVideoReward = reader.ReadBool();
					break;
				case 240:
					needPushDetailLog = reader.ReadBool();
					break;
				case 248:
					heroScore = reader.ReadInt32();
					break;
				case 256:
					difficultyScore = reader.ReadInt32();
					break;
				case 264:
					failureNum = reader.ReadInt32();
					break;
				case 272:
					battleCount = reader.ReadInt32();
					break;
				case 280:
					winCount = reader.ReadInt32();
					break;
				case 288:
					nextBattle = reader.ReadBool();
					break;
				case 296:
					failReason = reader.ReadInt32();
					break;
				case 304:
					round = reader.ReadInt32();
					break;
				case 312:
					maxRound = reader.ReadInt32();
					break;

				// Any tag not listed, such as a field number this class does not define, is
				// skipped with SkipLastField so the remaining fields still decode.
				default:
					reader.SkipLastField();
					break;
				}
			}
		}

	}
}
