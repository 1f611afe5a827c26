using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
	public class SCBeginnerQuestBattle : MessageBase
	{
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public bool result { get; set; }
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}

		private bool has__pbn__battleToken;
		private string __pbn__battleToken;
		public string battleToken
		{
			get { return __pbn__battleToken ?? ""; }
			set
			{
				has__pbn__battleToken = true;
				__pbn__battleToken = value;
			}
		}
		public bool battleTokenSpecified
		{
			get { return has__pbn__battleToken; }
		}
		public void ResetbattleToken()
		{
			has__pbn__battleToken = false;
		}

		private bool has__pbn__teamId;
		private int __pbn__teamId;
		public int teamId
		{
			get { return __pbn__teamId; }
			set
			{
				has__pbn__teamId = true;
				__pbn__teamId = value;
			}
		}
		public bool teamIdSpecified
		{
			get { return has__pbn__teamId; }
		}
		public void ResetteamId()
		{
			has__pbn__teamId = false;
		}

		public DStageLevelActivityBattle info { get; set; }
		private bool has__pbn__seed;
		private int __pbn__seed;
		public int seed
		{
			get { return __pbn__seed; }
			set
			{
				has__pbn__seed = true;
				__pbn__seed = value;
			}
		}
		public bool seedSpecified
		{
			get { return has__pbn__seed; }
		}
		public void Resetseed()
		{
			has__pbn__seed = false;
		}

		private bool has__pbn__serverSeed;
		private int __pbn__serverSeed;
		public int serverSeed
		{
			get { return __pbn__serverSeed; }
			set
			{
				has__pbn__serverSeed = true;
				__pbn__serverSeed = value;
			}
		}
		public bool serverSeedSpecified
		{
			get { return has__pbn__serverSeed; }
		}
		public void ResetserverSeed()
		{
			has__pbn__serverSeed = false;
		}

		public DBattleTeam battleTeam { get; set; }
		private int __pbn__battleLogPush = -1;
		public bool battleLogPush
		{
			get { return __pbn__battleLogPush == 1; }
			set { __pbn__battleLogPush = value ? 1 : 0; }
		}
		public bool battleLogPushSpecified
		{
			get { return __pbn__battleLogPush != -1; }
		}
		public void ResetbattleLogPush()
		{
			__pbn__battleLogPush = -1;
		}

		private int __pbn__hasFamily = -1;
		public bool hasFamily
		{
			get { return __pbn__hasFamily == 1; }
			set { __pbn__hasFamily = value ? 1 : 0; }
		}
		public bool hasFamilySpecified
		{
			get { return __pbn__hasFamily != -1; }
		}
		public void ResethasFamily()
		{
			__pbn__hasFamily = -1;
		}

		private bool has__pbn__enemySkillRate;
		private double __pbn__enemySkillRate;
		public double enemySkillRate
		{
			get { return __pbn__enemySkillRate; }
			set
			{
				has__pbn__enemySkillRate = true;
				__pbn__enemySkillRate = value;
			}
		}
		public bool enemySkillRateSpecified
		{
			get { return has__pbn__enemySkillRate; }
		}
		public void ResetenemySkillRate()
		{
			has__pbn__enemySkillRate = false;
		}

		private bool has__pbn__ident;
		private int __pbn__ident;
		public int ident
		{
			get { return __pbn__ident; }
			set
			{
				has__pbn__ident = true;
				__pbn__ident = value;
			}
		}
		public bool identSpecified
		{
			get { return has__pbn__ident; }
		}
		public void Resetident()
		{
			has__pbn__ident = false;
		}

		public override int MessageID { get { return 2651; } }
		public override void Encode(CodedOutputStream writer)
		{
			// result
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			// errorCode
			if (errorCode != default(int))
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
			// battleToken
			if (battleToken != "")
			{
				writer.WriteTag(3, WireFormat.WireType.LengthDelimited);
				writer.WriteString(battleToken ?? "");
			}
			// teamId
			if (teamId != default(int))
			{
				writer.WriteTag(4, WireFormat.WireType.Varint);
				writer.WriteInt32(teamId);
			}
			// info
			if (info != null)
			{
				writer.WriteTag(5, WireFormat.WireType.LengthDelimited);
				writer.WriteMessage(msrw =>
				{
					if (info != null)
					{
						info.Encode(msrw);
					}
				});
			}
			// seed
			if (seed != default(int))
			{
				writer.WriteTag(6, WireFormat.WireType.Varint);
				writer.WriteInt32(seed);
			}
			// serverSeed
			if (serverSeed != default(int))
			{
				writer.WriteTag(7, WireFormat.WireType.Varint);
				writer.WriteInt32(serverSeed);
			}
			// battleTeam
			if (battleTeam != null)
			{
				writer.WriteTag(8, WireFormat.WireType.LengthDelimited);
				writer.WriteMessage(msrw =>
				{
					if (battleTeam != null)
					{
						battleTeam.Encode(msrw);
					}
				});
			}
			// battleLogPush
			if (battleLogPush)
			{
				writer.WriteTag(9, WireFormat.WireType.Varint);
				writer.WriteBool(battleLogPush);
			}
			// hasFamily
			if (hasFamily)
			{
				writer.WriteTag(10, WireFormat.WireType.Varint);
				writer.WriteBool(hasFamily);
			}
			// enemySkillRate
			if (enemySkillRate != default(double))
			{
				writer.WriteTag(11, WireFormat.WireType.Fixed64);
				writer.WriteDouble(enemySkillRate);
			}
			// ident
			if (ident != default(int))
			{
				writer.WriteTag(12, WireFormat.WireType.Varint);
				writer.WriteInt32(ident);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// result
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						result = reader.ReadBool();
						break;
					// errorCode
					case (2 << 3) | (int)WireFormat.WireType.Varint:
						errorCode = reader.ReadInt32();
						break;
					// battleToken
					case (3 << 3) | (int)WireFormat.WireType.LengthDelimited:
						battleToken = reader.ReadString();
						break;
					// teamId
					case (4 << 3) | (int)WireFormat.WireType.Varint:
						teamId = reader.ReadInt32();
						break;
					// info
					case (5 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							info = new DStageLevelActivityBattle();
							info.Decode(msgr);
						});
						break;
					// seed
					case (6 << 3) | (int)WireFormat.WireType.Varint:
						seed = reader.ReadInt32();
						break;
					// serverSeed
					case (7 << 3) | (int)WireFormat.WireType.Varint:
						serverSeed = reader.ReadInt32();
						break;
					// battleTeam
					case (8 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							battleTeam = new DBattleTeam();
							battleTeam.Decode(msgr);
						});
						break;
					// battleLogPush
					case (9 << 3) | (int)WireFormat.WireType.Varint:
						battleLogPush = reader.ReadBool();
						break;
					// hasFamily
					case (10 << 3) | (int)WireFormat.WireType.Varint:
						hasFamily = reader.ReadBool();
						break;
					// enemySkillRate
					case (11 << 3) | (int)WireFormat.WireType.Fixed64:
						enemySkillRate = reader.ReadDouble();
						break;
					// ident
					case (12 << 3) | (int)WireFormat.WireType.Varint:
						ident = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class CSWorldBossBattleStart : MessageBase
	{
		public int activitySN { get; set; }

		public int difficulty { get; set; }

		private bool has__pbn__ident;
		private int __pbn__ident;
		public int ident
		{
			get { return __pbn__ident; }
			set
			{
				has__pbn__ident = true;
				__pbn__ident = value;
			}
		}
		public bool identSpecified
		{
			get { return has__pbn__ident; }
		}
		public void Resetident()
		{
			has__pbn__ident = false;
		}

		public override int MessageID { get { return 2652; } }
		public override void Encode(CodedOutputStream writer)
		{
			// activitySN
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt32(activitySN);
			// difficulty
			writer.WriteTag(2, WireFormat.WireType.Varint);
			writer.WriteInt32(difficulty);
			// ident
			if (ident != default(int))
			{
				writer.WriteTag(3, WireFormat.WireType.Varint);
				writer.WriteInt32(ident);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			activitySN = 0;
			difficulty = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// activitySN
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						activitySN = reader.ReadInt32();
						break;
					// difficulty
					case (2 << 3) | (int)WireFormat.WireType.Varint:
						difficulty = reader.ReadInt32();
						break;
					// ident
					case (3 << 3) | (int)WireFormat.WireType.Varint:
						ident = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class SCWorldBossBattleStart : MessageBase
	{
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public bool result { get; set; }
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}

		private bool has__pbn__battleToken;
		private string __pbn__battleToken;
		public string battleToken
		{
			get { return __pbn__battleToken ?? ""; }
			set
			{
				has__pbn__battleToken = true;
				__pbn__battleToken = value;
			}
		}
		public bool battleTokenSpecified
		{
			get { return has__pbn__battleToken; }
		}
		public void ResetbattleToken()
		{
			has__pbn__battleToken = false;
		}

		public DStageLevelActivityBattle info { get; set; }
		private bool has__pbn__seed;
		private int __pbn__seed;
		public int seed
		{
			get { return __pbn__seed; }
			set
			{
				has__pbn__seed = true;
				__pbn__seed = value;
			}
		}
		public bool seedSpecified
		{
			get { return has__pbn__seed; }
		}
		public void Resetseed()
		{
			has__pbn__seed = false;
		}

		private bool has__pbn__serverSeed;
		private int __pbn__serverSeed;
		public int serverSeed
		{
			get { return __pbn__serverSeed; }
			set
			{
				has__pbn__serverSeed = true;
				__pbn__serverSeed = value;
			}
		}
		public bool serverSeedSpecified
		{
			get { return has__pbn__serverSeed; }
		}
		public void ResetserverSeed()
		{
			has__pbn__serverSeed = false;
		}

		private bool has__pbn__teamId;
		private int __pbn__teamId;
		public int teamId
		{
			get { return __pbn__teamId; }
			set
			{
				has__pbn__teamId = true;
				__pbn__teamId = value;
			}
		}
		public bool teamIdSpecified
		{
			get { return has__pbn__teamId; }
		}
		public void ResetteamId()
		{
			has__pbn__teamId = false;
		}

		public DBattleTeam battleTeam { get; set; }
		private int __pbn__battleLogPush = -1;
		public bool battleLogPush
		{
			get { return __pbn__battleLogPush == 1; }
			set { __pbn__battleLogPush = value ? 1 : 0; }
		}
		public bool battleLogPushSpecified
		{
			get { return __pbn__battleLogPush != -1; }
		}
		public void ResetbattleLogPush()
		{
			__pbn__battleLogPush = -1;
		}

		private int __pbn__hasFamily = -1;
		public bool hasFamily
		{
			get { return __pbn__hasFamily == 1; }
			set { __pbn__hasFamily = value ? 1 : 0; }
		}
		public bool hasFamilySpecified
		{
			get { return __pbn__hasFamily != -1; }
		}
		public void ResethasFamily()
		{
			__pbn__hasFamily = -1;
		}

		private bool has__pbn__difficulty;
		private int __pbn__difficulty;
		public int difficulty
		{
			get { return __pbn__difficulty; }
			set
			{
				has__pbn__difficulty = true;
				__pbn__difficulty = value;
			}
		}
		public bool difficultySpecified
		{
			get { return has__pbn__difficulty; }
		}
		public void Resetdifficulty()
		{
			has__pbn__difficulty = false;
		}

		private bool has__pbn__enemySkillRate;
		private double __pbn__enemySkillRate;
		public double enemySkillRate
		{
			get { return __pbn__enemySkillRate; }
			set
			{
				has__pbn__enemySkillRate = true;
				__pbn__enemySkillRate = value;
			}
		}
		public bool enemySkillRateSpecified
		{
			get { return has__pbn__enemySkillRate; }
		}
		public void ResetenemySkillRate()
		{
			has__pbn__enemySkillRate = false;
		}

		private bool has__pbn__ident;
		private int __pbn__ident;
		public int ident
		{
			get { return __pbn__ident; }
			set
			{
				has__pbn__ident = true;
				__pbn__ident = value;
			}
		}
		public bool identSpecified
		{
			get { return has__pbn__ident; }
		}
		public void Resetident()
		{
			has__pbn__ident = false;
		}

		public override int MessageID { get { return 2653; } }
		public override void Encode(CodedOutputStream writer)
		{
			// result
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteBool(result);
			// errorCode
			if (errorCode != default(int))
			{
				writer.WriteTag(2, WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}
			// battleToken
			if (battleToken != "")
			{
				writer.WriteTag(3, WireFormat.WireType.LengthDelimited);
				writer.WriteString(battleToken ?? "");
			}
			// info
			if (info != null)
			{
				writer.WriteTag(5, WireFormat.WireType.LengthDelimited);
				writer.WriteMessage(msrw =>
				{
					if (info != null)
					{
						info.Encode(msrw);
					}
				});
			}
			// seed
			if (seed != default(int))
			{
				writer.WriteTag(6, WireFormat.WireType.Varint);
				writer.WriteInt32(seed);
			}
			// serverSeed
			if (serverSeed != default(int))
			{
				writer.WriteTag(7, WireFormat.WireType.Varint);
				writer.WriteInt32(serverSeed);
			}
			// teamId
			if (teamId != default(int))
			{
				writer.WriteTag(8, WireFormat.WireType.Varint);
				writer.WriteInt32(teamId);
			}
			// battleTeam
			if (battleTeam != null)
			{
				writer.WriteTag(9, WireFormat.WireType.LengthDelimited);
				writer.WriteMessage(msrw =>
				{
					if (battleTeam != null)
					{
						battleTeam.Encode(msrw);
					}
				});
			}
			// battleLogPush
			if (battleLogPush)
			{
				writer.WriteTag(10, WireFormat.WireType.Varint);
				writer.WriteBool(battleLogPush);
			}
			// hasFamily
			if (hasFamily)
			{
				writer.WriteTag(11, WireFormat.WireType.Varint);
				writer.WriteBool(hasFamily);
			}
			// difficulty
			if (difficulty != default(int))
			{
				writer.WriteTag(12, WireFormat.WireType.Varint);
				writer.WriteInt32(difficulty);
			}
			// enemySkillRate
			if (enemySkillRate != default(double))
			{
				writer.WriteTag(13, WireFormat.WireType.Fixed64);
				writer.WriteDouble(enemySkillRate);
			}
			// ident
			if (ident != default(int))
			{
				writer.WriteTag(14, WireFormat.WireType.Varint);
				writer.WriteInt32(ident);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// result
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						result = reader.ReadBool();
						break;
					// errorCode
					case (2 << 3) | (int)WireFormat.WireType.Varint:
						errorCode = reader.ReadInt32();
						break;
					// battleToken
					case (3 << 3) | (int)WireFormat.WireType.LengthDelimited:
						battleToken = reader.ReadString();
						break;
					// info
					case (5 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							info = new DStageLevelActivityBattle();
							info.Decode(msgr);
						});
						break;
					// seed
					case (6 << 3) | (int)WireFormat.WireType.Varint:
						seed = reader.ReadInt32();
						break;
					// serverSeed
					case (7 << 3) | (int)WireFormat.WireType.Varint:
						serverSeed = reader.ReadInt32();
						break;
					// teamId
					case (8 << 3) | (int)WireFormat.WireType.Varint:
						teamId = reader.ReadInt32();
						break;
					// battleTeam
					case (9 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							battleTeam = new DBattleTeam();
							battleTeam.Decode(msgr);
						});
						break;
					// battleLogPush
					case (10 << 3) | (int)WireFormat.WireType.Varint:
						battleLogPush = reader.ReadBool();
						break;
					// hasFamily
					case (11 << 3) | (int)WireFormat.WireType.Varint:
						hasFamily = reader.ReadBool();
						break;
					// difficulty
					case (12 << 3) | (int)WireFormat.WireType.Varint:
						difficulty = reader.ReadInt32();
						break;
					// enemySkillRate
					case (13 << 3) | (int)WireFormat.WireType.Fixed64:
						enemySkillRate = reader.ReadDouble();
						break;
					// ident
					case (14 << 3) | (int)WireFormat.WireType.Varint:
						ident = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class CSWorldBossMainInfo : MessageBase
	{
		public int activitySN { get; set; }

		public override int MessageID { get { return 2654; } }
		public override void Encode(CodedOutputStream writer)
		{
			// activitySN
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt32(activitySN);
		}
		public override void Decode(CodedInputStream reader)
		{
			activitySN = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// activitySN
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						activitySN = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class SCWorldBossMainInfo : MessageBase
	{
		public long globalDamage { get; set; }

		public List<DHeroUseCount> heroUseCount { get; set; } = new List<DHeroUseCount>();

		public int energy { get; set; }

		public override int MessageID { get { return 2655; } }
		public override void Encode(CodedOutputStream writer)
		{
			// globalDamage
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(globalDamage);
			// energy
			writer.WriteTag(2, WireFormat.WireType.Varint);
			writer.WriteInt32(energy);
			// heroUseCount
			for (int i = 0; i < heroUseCount.Count; i++)
			{
				writer.WriteTag(3, WireFormat.WireType.LengthDelimited);
				var itor = heroUseCount[i];
				writer.WriteMessage(msrw =>
				{
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			globalDamage = 0;
			energy = 0;
			heroUseCount.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// globalDamage
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						globalDamage = reader.ReadInt64();
						break;
					// heroUseCount
					case (3 << 3) | (int)WireFormat.WireType.LengthDelimited:
						DHeroUseCount item = null;
						reader.ReadMessage(msgr =>
						{
							item = new DHeroUseCount();
							item.Decode(msgr);
						});
						heroUseCount.Add(item);
						break;
					// energy
					case (2 << 3) | (int)WireFormat.WireType.Varint:
						energy = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class DWorldBossRankPair : MessageBase
	{
		public long rank { get; set; }

		public long score { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			// rank
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(rank);
			// score
			writer.WriteTag(2, WireFormat.WireType.Varint);
			writer.WriteInt64(score);
		}
		public override void Decode(CodedInputStream reader)
		{
			rank = 0;
			score = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// rank
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						rank = reader.ReadInt64();
						break;
					// score
					case (2 << 3) | (int)WireFormat.WireType.Varint:
						score = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class DHeroUseCount : MessageBase
	{
		public int heroId { get; set; }

		public int count { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			// heroId
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt32(heroId);
			// count
			writer.WriteTag(2, WireFormat.WireType.Varint);
			writer.WriteInt32(count);
		}
		public override void Decode(CodedInputStream reader)
		{
			heroId = 0;
			count = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// heroId
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						heroId = reader.ReadInt32();
						break;
					// count
					case (2 << 3) | (int)WireFormat.WireType.Varint:
						count = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class CSGetWorldBossGlobalDamage : MessageBase
	{
		public override int MessageID { get { return 2656; } }
		public override void Encode(CodedOutputStream writer)
		{
		}
		public override void Decode(CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				reader.SkipLastField();
			}
		}
	}
	public class SCGetWorldBossGlobalDamage : MessageBase
	{
		public long bossGlobalDamage { get; set; }

		public override int MessageID { get { return 2657; } }
		public override void Encode(CodedOutputStream writer)
		{
			// bossGlobalDamage
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt64(bossGlobalDamage);
		}
		public override void Decode(CodedInputStream reader)
		{
			bossGlobalDamage = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// bossGlobalDamage
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						bossGlobalDamage = reader.ReadInt64();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class SCWorldBossSettlement : MessageBase
	{
		public int difficulty { get; set; }

		public long score { get; set; }

		public DWorldBossRankPair onceAttack { get; set; }

		public DWorldBossRankPair totalAttack { get; set; }

		public DWorldBossRankPair leagueAttack { get; set; }

		public bool isNewBest { get; set; }

		public override int MessageID { get { return 2658; } }
		public override void Encode(CodedOutputStream writer)
		{
			// difficulty
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt32(difficulty);
			// score
			writer.WriteTag(2, WireFormat.WireType.Varint);
			writer.WriteInt64(score);
			// onceAttack
			writer.WriteTag(3, WireFormat.WireType.LengthDelimited);
			writer.WriteMessage(msrw =>
			{
				if (onceAttack != null)
				{
					onceAttack.Encode(msrw);
				}
			});
			// totalAttack
			writer.WriteTag(4, WireFormat.WireType.LengthDelimited);
			writer.WriteMessage(msrw =>
			{
				if (totalAttack != null)
				{
					totalAttack.Encode(msrw);
				}
			});
			// leagueAttack
			writer.WriteTag(5, WireFormat.WireType.LengthDelimited);
			writer.WriteMessage(msrw =>
			{
				if (leagueAttack != null)
				{
					leagueAttack.Encode(msrw);
				}
			});
			// isNewBest
			writer.WriteTag(6, WireFormat.WireType.Varint);
			writer.WriteBool(isNewBest);
		}
		public override void Decode(CodedInputStream reader)
		{
			difficulty = 0;
			score = 0;
			onceAttack = null;
			totalAttack = null;
			leagueAttack = null;
			isNewBest = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// difficulty
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						difficulty = reader.ReadInt32();
						break;
					// score
					case (2 << 3) | (int)WireFormat.WireType.Varint:
						score = reader.ReadInt64();
						break;
					// onceAttack
					case (3 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							onceAttack = new DWorldBossRankPair();
							onceAttack.Decode(msgr);
						});
						break;
					// totalAttack
					case (4 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							totalAttack = new DWorldBossRankPair();
							totalAttack.Decode(msgr);
						});
						break;
					// leagueAttack
					case (5 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							leagueAttack = new DWorldBossRankPair();
							leagueAttack.Decode(msgr);
						});
						break;
					// isNewBest
					case (6 << 3) | (int)WireFormat.WireType.Varint:
						isNewBest = reader.ReadBool();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class CSWorldBossRankInfo : MessageBase
	{
		public int activitySN { get; set; }

		public override int MessageID { get { return 2659; } }
		public override void Encode(CodedOutputStream writer)
		{
			// activitySN
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt32(activitySN);
		}
		public override void Decode(CodedInputStream reader)
		{
			activitySN = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// activitySN
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						activitySN = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	public class SCWorldBossRankInfo : MessageBase
	{
		public int activitySN { get; set; }

		public DWordBossRank attakRank { get; set; }

		public DWordBossRank attakTotalRank { get; set; }

		public DWordBossLeagueRank leagueRank { get; set; }

		public int onceRewardLevel { get; set; }

		public int totalRewardLevel { get; set; }

		public int leagueRewardLevel { get; set; }

		public override int MessageID { get { return 2660; } }
		public override void Encode(CodedOutputStream writer)
		{
			// activitySN
			writer.WriteTag(1, WireFormat.WireType.Varint);
			writer.WriteInt32(activitySN);
			// attakRank
			writer.WriteTag(2, WireFormat.WireType.LengthDelimited);
			writer.WriteMessage(msrw =>
			{
				if (attakRank != null)
				{
					attakRank.Encode(msrw);
				}
			});
			// attakTotalRank
			writer.WriteTag(3, WireFormat.WireType.LengthDelimited);
			writer.WriteMessage(msrw =>
			{
				if (attakTotalRank != null)
				{
					attakTotalRank.Encode(msrw);
				}
			});
			// leagueRank
			writer.WriteTag(4, WireFormat.WireType.LengthDelimited);
			writer.WriteMessage(msrw =>
			{
				if (leagueRank != null)
				{
					leagueRank.Encode(msrw);
				}
			});
			// onceRewardLevel
			writer.WriteTag(5, WireFormat.WireType.Varint);
			writer.WriteInt32(onceRewardLevel);
			// totalRewardLevel
			writer.WriteTag(6, WireFormat.WireType.Varint);
			writer.WriteInt32(totalRewardLevel);
			// leagueRewardLevel
			writer.WriteTag(7, WireFormat.WireType.Varint);
			writer.WriteInt32(leagueRewardLevel);
		}
		public override void Decode(CodedInputStream reader)
		{
			activitySN = 0;
			attakRank = null;
			attakTotalRank = null;
			leagueRank = null;
			onceRewardLevel = 0;
			totalRewardLevel = 0;
			leagueRewardLevel = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// activitySN
					case (1 << 3) | (int)WireFormat.WireType.Varint:
						activitySN = reader.ReadInt32();
						break;
					// attakRank
					case (2 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							attakRank = new DWordBossRank();
							attakRank.Decode(msgr);
						});
						break;
					// attakTotalRank
					case (3 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							attakTotalRank = new DWordBossRank();
							attakTotalRank.Decode(msgr);
						});
						break;
					// leagueRank
					case (4 << 3) | (int)WireFormat.WireType.LengthDelimited:
						reader.ReadMessage(msgr =>
						{
							leagueRank = new DWordBossLeagueRank();
							leagueRank.Decode(msgr);
						});
						break;
					// onceRewardLevel
					case (5 << 3) | (int)WireFormat.WireType.Varint:
						onceRewardLevel = reader.ReadInt32();
						break;
					// totalRewardLevel
					case (6 << 3) | (int)WireFormat.WireType.Varint:
						totalRewardLevel = reader.ReadInt32();
						break;
					// leagueRewardLevel
					case (7 << 3) | (int)WireFormat.WireType.Varint:
						leagueRewardLevel = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
