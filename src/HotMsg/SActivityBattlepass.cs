/*
 * Declares the battlepass message types and their properties; the Decode and Encode for each type
 * live in the same partial classes. Classes whose names start with SC or CS override MessageID
 * with a fixed number, while the D-prefixed types, used here as nested fields, define none. Some
 * properties track presence: the setter stores the value and raises a has__pbn__ flag, the
 * matching ...Specified getter reads that flag, and the Reset method clears it. Lists are created
 * at construction, so Decode and callers can add to them without null checks.
 */
#pragma warning disable CS0169, CS1591, CS8618, CS8625

using System.Collections.Generic;

namespace HotMsg {
	public partial class SCActivityBattlepassInit : MessageBase {
		public int sn { get; set; }
		public long startTime { get; set; }
		public long endTime { get; set; }
		/// <summary>
		/// A null value means the nested message is left out on encode.
		/// </summary>
		public DActivityBattlepass? battlepass { get; set; }
		public DActivityBattlepassConf? battlepassConf { get; set; }
		public override int MessageID { get { return 2714; } }
	}
	
	public partial class SCActivityBattlepassUpdate : MessageBase {
		public DActivityBattlepass? battlepass { get; set; }
		/// <summary>
		/// The @ only escapes the spelling; the property name is add.
		/// </summary>
		public List<DActivityBattlepassQuestInfo> @add { get; set; } = new List<DActivityBattlepassQuestInfo> ();
		public List<DActivityBattlepassQuestInfo> mod { get; set; } = new List<DActivityBattlepassQuestInfo> ();
		/// <summary>
		/// These are plain ints rather than messages, so they are sent packed under field 4.
		/// </summary>
		public List<int> del { get; set; } = new List<int> ();
		public List<DActivityBattlepassQuestConf> questConfs { get; set; } = new List<DActivityBattlepassQuestConf> ();
		public override int MessageID { get { return 2715; } }
	}
	
	public partial class SCActivityBattlepassQuestUpdate : MessageBase {
		public int questSn { get; set; }
		public int process { get; set; }
		public override int MessageID { get { return 2716; } }
	}
	
	public partial class CSActivityBattlepassGainQuestReward : MessageBase {
		public int questSn { get; set; }
		public override int MessageID { get { return 2717; } }
	}
	
	public partial class SCActivityBattlepassGainQuestReward : MessageBase {
		public int ret { get; set; }
		public override int MessageID { get { return 2718; } }
	}
	
	public partial class CSActivityBattlepassGainStoreExp : MessageBase {
		public override int MessageID { get { return 2719; } }
	}
	
	public partial class SCActivityBattlepassGainStoreExp : MessageBase {
		public int ret { get; set; }
		public override int MessageID { get { return 2720; } }
	}
	
	public partial class CSActivityBattlepassGainLevelReward : MessageBase {
		public int level { get; set; }
		public override int MessageID { get { return 2721; } }
	}
	
	public partial class SCActivityBattlepassGainLevelReward : MessageBase {
		public int ret { get; set; }
		/// <summary>
		/// Setting flag, even to 0, marks it as specified, but Encode still omits a value of 0.
		/// </summary>
		public int flag {
			get { return this.__pbn__flag; }
			set { this.has__pbn__flag = true; this.__pbn__flag = value; }
		}
		
		public bool flagSpecified { get { return this.has__pbn__flag; } }
		
		/// <summary>
		/// Resetflag clears only the presence flag and keeps the stored value. For example, flag =
		/// 7 followed by Resetflag() leaves flagSpecified false while flag still returns 7.
		/// </summary>
		public void Resetflag () { this.has__pbn__flag = false; }
		private bool has__pbn__flag;
		private int __pbn__flag;
		public DDropInfo? dropInfo { get; set; }
		public int level {
			get { return this.__pbn__level; }
			set { this.has__pbn__level = true; this.__pbn__level = value; }
		}
		
		public bool levelSpecified { get { return this.has__pbn__level; } }
		
		public void Resetlevel () { this.has__pbn__level = false; }
		private bool has__pbn__level;
		private int __pbn__level;
		public override int MessageID { get { return 2722; } }
	}
	
	public partial class CSActivityBattlepassBuyLevelExp : MessageBase {
		public override int MessageID { get { return 2723; } }
	}
	
	public partial class SCActivityBattlepassBuyLevelExp : MessageBase {
		public int ret { get; set; }
		public override int MessageID { get { return 2724; } }
	}
	
	public partial class DActivityBattlepass : MessageBase {
		/// <summary>
		/// Same presence pattern as the other scalars. The backing field starts at 0 with
		/// has__pbn__payFlag false, so a new instance reads 0 and is not specified.
		/// </summary>
		public int payFlag {
			get { return this.__pbn__payFlag; }
			set { this.has__pbn__payFlag = true; this.__pbn__payFlag = value; }
		}
		
		public bool payFlagSpecified { get { return this.has__pbn__payFlag; } }
		
		public void ResetpayFlag () { this.has__pbn__payFlag = false; }
		private bool has__pbn__payFlag;
		private int __pbn__payFlag;
		public int level {
			get { return this.__pbn__level; }
			set { this.has__pbn__level = true; this.__pbn__level = value; }
		}
		
		public bool levelSpecified { get { return this.has__pbn__level; } }
		
		public void Resetlevel () { this.has__pbn__level = false; }
		private bool has__pbn__level;
		private int __pbn__level;
		public int exp {
			get { return this.__pbn__exp; }
			set { this.has__pbn__exp = true; this.__pbn__exp = value; }
		}
		
		public bool expSpecified { get { return this.has__pbn__exp; } }
		
		public void Resetexp () { this.has__pbn__exp = false; }
		private bool has__pbn__exp;
		private int __pbn__exp;
		public int storeExp {
			get { return this.__pbn__storeExp; }
			set { this.has__pbn__storeExp = true; this.__pbn__storeExp = value; }
		}
		
		public bool storeExpSpecified { get { return this.has__pbn__storeExp; } }
		
		public void ResetstoreExp () { this.has__pbn__storeExp = false; }
		private bool has__pbn__storeExp;
		private int __pbn__storeExp;
		public List<DActivityBattlepassRewardInfo> rewardInfo { get; set; } = new List<DActivityBattlepassRewardInfo> ();
		public List<DActivityBattlepassQuestInfo> questInfo { get; set; } = new List<DActivityBattlepassQuestInfo> ();
		public int spillExp {
			get { return this.__pbn__spillExp; }
			set { this.has__pbn__spillExp = true; this.__pbn__spillExp = value; }
		}
		
		public bool spillExpSpecified { get { return this.has__pbn__spillExp; } }
		
		public void ResetspillExp () { this.has__pbn__spillExp = false; }
		private bool has__pbn__spillExp;
		private int __pbn__spillExp;
		/// <summary>
		/// giftAllBuy packs presence and value into one int: -1 means unset, 0 means false and 1
		/// means true. The getter treats -1 as false.
		/// </summary>
		public bool giftAllBuy {
			get { return this.__pbn__giftAllBuy == 1; }
			set { this.__pbn__giftAllBuy = value ? 1 : 0; }
		}
		
		/// <summary>
		/// For example, a new instance reads giftAllBuy as false with giftAllBuySpecified false.
		/// Setting it to false stores 0 and makes it specified.
		/// </summary>
		public bool giftAllBuySpecified { get { return this.__pbn__giftAllBuy != -1; } }
		
		public void ResetgiftAllBuy () { this.__pbn__giftAllBuy = -1; }
		/// <summary>
		/// The field starts at -1, so a new instance is unset.
		/// </summary>
		private int __pbn__giftAllBuy = -1;
	}
	
	public partial class DActivityBattlepassRewardInfo : MessageBase {
		public int level { get; set; }
		public int flag { get; set; }
	}
	
	public partial class DActivityBattlepassQuestInfo : MessageBase {
		public int questSn { get; set; }
		public int process { get; set; }
		public int flag { get; set; }
	}
	
	public partial class DActivityBattlepassConf : MessageBase {
		public int battlepassSn { get; set; }
		/// <summary>
		/// tempConf may be null. Encode still writes tag 18 for it.
		/// </summary>
		public DActivityBattlepassTemplateConf? tempConf { get; set; }
		public List<DActivityBattlepassQuestConf> questConfs { get; set; } = new List<DActivityBattlepassQuestConf> ();
		public List<DActivityBattlepassLevelConf> levelConfs { get; set; } = new List<DActivityBattlepassLevelConf> ();
	}
	
	public partial class DActivityBattlepassTemplateConf : MessageBase {
		/// <summary>
		/// These strings are not initialised at construction, so they are null until set or
		/// decoded. Encode writes a null as an empty string.
		/// </summary>
		public string name { get; set; }
		public string subname { get; set; }
		public string icon { get; set; }
	}
}
