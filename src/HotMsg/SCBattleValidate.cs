/*
 * Battle validation message that bundles a battle's identity, result and team with mode-specific
 * detail records (PvE, PvP, boss, quest, tower) and client-side metrics. Encode always writes
 * fields 1 to 6 and writes fields 7 onward only when they hold a non-default value. Decode resets
 * the six always-written fields, then reads tags until zero, replaces each nested record with a
 * fresh instance as it appears and skips unknown tags. Optional scalars carry presence state: the
 * plain ones through a bool flag, and the two booleans through an int holding -1, 0 or 1.
 */
using Google.Protobuf;

namespace HotMsg
{
    // 战斗验证
    public class SCBattleValidate : MessageBase
    {
        public override int MessageID { get { return 1680; } }
        /// <summary>
        /// 战斗类型:1,pve;2,pvp;3,世界Boss;4,讨伐Boss; 5,讨伐Boss调整;6,任务Boss;7,Pve 堕神;8,无尽塔
        /// </summary>
        public int battleType { get; set; }
        /// <summary>
        /// 玩家Id
        /// </summary>
        public long humanId { get; set; }
        /// <summary>
        /// 验证是否有效
        /// </summary>
        public string token { get; set; }
        /// <summary>
        /// 战斗结果
        /// </summary>
        public DBattleResult result { get; set; }
        /// <summary>
        /// 队伍类型
        /// </summary>
        public int teamId { get; set; }
        /// <summary>
        /// 阵型(暂时只有编号，预留以后服务器验证需求)
        /// </summary>
        public DBattleTeam battleTeam { get; set; }
        /// <summary>
        /// 验证当前的模拟战斗的有效性
        /// </summary>
        private bool has__pbn__validParams;
        private string __pbn__validParams;
        public string validParams
        {
            get => __pbn__validParams ?? "";
            set
            {
                has__pbn__validParams = true;
                __pbn__validParams = value;
            }
        }
        public bool validParamsSpecified => has__pbn__validParams;

        public void ResetvalidParams()
        {
            has__pbn__validParams = false;
        }

        /// <summary>
        /// Encode writes each of these records whenever it is non-null, independently of
        /// battleType.
        /// </summary>
        public DBattlePveInfo pveInfo { get; set; }
        public DBattlePvpInfo pvpInfo { get; set; }
        public DBattleBossInfo bossInfo { get; set; }
        public DBattleQuestInfo questInfo { get; set; }
        /// <summary>
        /// Tri-state store: -1 means never set, 0 means false and 1 means true. The getter maps -1
        /// to false, so battleLogPushSpecified is the only way to tell unset apart from false.
        /// </summary>
        private int __pbn__battleLogPush = -1;
        public bool battleLogPush
        {
            get { return __pbn__battleLogPush == 1; }
            set { __pbn__battleLogPush = value ? 1 : 0; }
        }
        public bool battleLogPushSpecified => __pbn__battleLogPush != -1;

        /// <summary>
        /// Returns the field to the unset state. After that the property reads false and Encode
        /// omits it.
        /// </summary>
        public void ResetbattleLogPush()
        {
            __pbn__battleLogPush = -1;
        }

        private bool has__pbn__clientUseTime;
        private long __pbn__clientUseTime;
        public long clientUseTime
        {
          get => __pbn__clientUseTime;
          set
          {
              has__pbn__clientUseTime = true;
              __pbn__clientUseTime = value;
          }
        }
        public bool clientUseTimeSpecified => has__pbn__clientUseTime;

        public void ResetclientUseTime()
        {
            has__pbn__clientUseTime = false;
        }

        /// <summary>
        /// Presence flag for clientResult, set by any assignment. Encode ignores it and writes the
        /// value only when it is nonzero.
        /// </summary>
        private bool has__pbn__clientResult;
        private int __pbn__clientResult;
        public int clientResult
        {
          get => __pbn__clientResult;
          set
          {
              has__pbn__clientResult = true;
              __pbn__clientResult = value;
          }
        }
        public bool clientResultSpecified => has__pbn__clientResult;

        public void ResetclientResult()
        {
            has__pbn__clientResult = false;
        }

        private bool has__pbn__enemySkillRate;
        private double __pbn__enemySkillRate;
        public double enemySkillRate
        {
          get => __pbn__enemySkillRate;
          set
          {
              has__pbn__enemySkillRate = true;
              __pbn__enemySkillRate = value;
          }
        }
        public bool enemySkillRateSpecified => has__pbn__enemySkillRate;

        public void ResetenemySkillRate()
        {
            has__pbn__enemySkillRate = false;
        }

        /// <summary>
        /// Same -1/0/1 scheme as __pbn__battleLogPush, read by hasFamilySpecified and reset by
        /// ResethasFamily.
        /// </summary>
        private int __pbn__hasFamily = -1;
        public bool hasFamily
        {
            get { return __pbn__hasFamily == 1; }
            set { __pbn__hasFamily = value ? 1 : 0; }
        }
        public bool hasFamilySpecified => __pbn__hasFamily != -1;

        public void ResethasFamily()
        {
            __pbn__hasFamily = -1;
        }

        private bool has__pbn__boModel;
        private int __pbn__boModel;
        public int boModel
        {
          get => __pbn__boModel;
          set
          {
              has__pbn__boModel = true;
              __pbn__boModel = value;
          }
        }
        public bool boModelSpecified => has__pbn__boModel;

        public void ResetboModel()
        {
            has__pbn__boModel = false;
        }

        public DBattleInfiniteTowerInfo towerInfo { get; set; }

        /// <summary>
        /// Fields 1 to 6 are sent unconditionally, so a zero battleType or teamId and an empty
        /// token still appear on the wire.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(battleType);
            writer.WriteTag(16);
            writer.WriteInt64(humanId);
            writer.WriteTag(26);
            writer.WriteString(token ?? "");
            writer.WriteTag(34);
            // Written even when result is null: the tag goes out and the callback encodes nothing.
            // Decode then turns tag 34 into a new, empty DBattleResult rather than null.
            // battleTeam behaves the same way at tag 50.
            writer.WriteMessage(msrw => { result?.Encode(msrw); });
            writer.WriteTag(40);
            writer.WriteInt32(teamId);
            writer.WriteTag(50);
            writer.WriteMessage(msrw => { battleTeam?.Encode(msrw); });
            // validParams reads as "" when its backing field is null, so this test skips both null
            // and empty strings.
            if (validParams != "")
            {
                writer.WriteTag(58);
                writer.WriteString(validParams ?? "");
            }
            if (pveInfo != null)
            {
                writer.WriteTag(66);
                writer.WriteMessage(msrw => { pveInfo?.Encode(msrw); });
            }
            if (pvpInfo != null)
            {
                writer.WriteTag(74);
                writer.WriteMessage(msrw => { pvpInfo?.Encode(msrw); });
            }
            if (bossInfo != null)
            {
                writer.WriteTag(82);
                writer.WriteMessage(msrw => { bossInfo?.Encode(msrw); });
            }
            if (questInfo != null)
            {
                writer.WriteTag(90);
                writer.WriteMessage(msrw => { questInfo?.Encode(msrw); });
            }
            // Only true is written. False and unset both leave field 12 (tag 96) out, so a decoder
            // sees the field only when it was true.
            if (battleLogPush)
            {
                writer.WriteTag(96);
                writer.WriteBool(battleLogPush);
            }
            // clientUseTime is a 64-bit varint under field 13 (tag 104), and a value of 0 is
            // treated as absent.
            if (clientUseTime != 0L)
            {
                writer.WriteTag(104);
                writer.WriteInt64(clientUseTime);
            }
            if (clientResult != 0)
            {
                writer.WriteTag(112);
                writer.WriteInt32(clientResult);
            }
            // Tag 121 is field 15 with wire type 1, a fixed 64-bit value: (15 << 3) | 1 = 121.
            if (enemySkillRate != 0)
            {
                writer.WriteTag(121);
                writer.WriteDouble(enemySkillRate);
            }
            if (hasFamily)
            {
                // Field 16 is the first field number whose tag, (16 << 3) | 0 = 128, no longer
                // fits in one varint byte, so WriteTag emits two bytes here.
                writer.WriteTag(128);
                writer.WriteBool(hasFamily);
            }
            // boModel uses tag 136 (field 17 as a varint), which is likewise a two-byte tag.
            if (boModel != 0)
            {
                writer.WriteTag(136);
                writer.WriteInt32(boModel);
            }
            if (towerInfo != null)
            {
                // Tag 146 is field 18, length-delimited: (18 << 3) | 2 = 146.
                writer.WriteTag(146);
                writer.WriteMessage(msrw => { towerInfo?.Encode(msrw); });
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Only fields 1 to 6 are reset. On a reused instance, the nested records, the flagged
            // scalars and the tri-state booleans keep earlier values when the stream omits them.
            battleType = 0;
            humanId = 0L;
            token = "";
            result = null;
            teamId = 0;
            battleTeam = null;
            uint tag;
            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    // The default case comes first, but case order does not matter in a switch.
                    // Any tag not listed is skipped, including a known field number that arrives
                    // with an unexpected wire type.
                    default:
                        reader.SkipLastField();
                        break;
                    case 8U:
                        battleType = reader.ReadInt32();
                        break;
                    case 16U:
                        humanId = reader.ReadInt64();
                        break;
                    case 26U:
                        token = reader.ReadString();
                        break;
                    case 34U:
                        // Each nested tag builds a new object inside the read callback, so a
                        // repeated tag replaces the earlier record instead of merging into it.
                        reader.ReadMessage(msgr =>
                        {
                            result = new DBattleResult();
                            result.Decode(msgr);
                        });
                        break;
                    case 40U:
                        teamId = reader.ReadInt32();
                        break;
                    case 50U:
                        reader.ReadMessage(msgr =>
                        {
                            battleTeam = new DBattleTeam();
                            battleTeam.Decode(msgr);
                        });
                        break;
                    case 58U:
                        validParams = reader.ReadString();
                        break;
                    case 66U:
                        reader.ReadMessage(msgr =>
                        {
                            pveInfo = new DBattlePveInfo();
                            pveInfo.Decode(msgr);
                        });
                        break;
                    case 74U:
                        reader.ReadMessage(msgr =>
                        {
                            pvpInfo = new DBattlePvpInfo();
                            pvpInfo.Decode(msgr);
                        });
                        break;
                    case 82U:
                        reader.ReadMessage(msgr =>
                        {
                            bossInfo = new DBattleBossInfo();
                            bossInfo.Decode(msgr);
                        });
                        break;
                    case 90U:
                        reader.ReadMessage(msgr =>
                        {
                            questInfo = new DBattleQuestInfo();
                            questInfo.Decode(msgr);
                        });
                        break;
                    case 96U:
                        // ReadBool sets the int store to 0 or 1, so a decoded false also marks the
                        // field as specified.
                        battleLogPush = reader.ReadBool();
                        break;
                    case 104U:
                        clientUseTime = reader.ReadInt64();
                        break;
                    case 112U:
                        clientResult = reader.ReadInt32();
                        break;
                    case 121U:
                        enemySkillRate = reader.ReadDouble();
                        break;
                    case 128U:
                        hasFamily = reader.ReadBool();
                        break;
                    case 136U:
                        boModel = reader.ReadInt32();
                        break;
                    case 146U:
                        reader.ReadMessage(msgr =>
                        {
                            towerInfo = new DBattleInfiniteTowerInfo();
                            towerInfo.Decode(msgr);
                        });
                        break;
                }
            }
        }
    }

}
