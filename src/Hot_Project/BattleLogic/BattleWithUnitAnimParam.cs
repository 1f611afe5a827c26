// ReSharper disable All

namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// One hit on one unit: the damage values, the impact config, the target snapshot, the hurt
	/// animation params and, in hurtIcon, the hit effect name.
	/// </summary>
	public class HurtDataAnimParam : BaseAnimParam
	{
		public int damage;
		public int playDamage;
		public ConfImpact confImpact;
		public BattleUnitSnapshot hurtTarget;
		
		public BattleUnitHurtAnimParam BattleUnitHurtAnimParam;
		// 受击特效
		public string hurtIcon;
	}
	
	/// <summary>
	/// Recover counterpart of HurtDataAnimParam, with a single recover amount.
	/// </summary>
	public class RecoverDataAnimParam: BaseAnimParam
	{
		public int recover;
		public ConfImpact confImpact;
		public BattleUnitSnapshot target;
		public BattleUnitRecoverAnimParam BattleUnitRecoverAnimParam;
	}
	
	// 修改怒气
	public class AddPowerDataAnimParam : BaseAnimParam
	{
		public int power;
		public ConfImpact confImpact;
		public BattleUnitSnapshot target;
		public BattleUnitAddPowerAnimParam BattleUnitAddPowerAnimParam;
	}
	
	// 复活
	public class ReviveDataAnimParam : BaseAnimParam
	{
		public BattleUnitSnapshot target;
		public ConfImpact confImpact;
		public int reviveHp;
		public bool canCanRevive;
	}

	/// <summary>
	/// sameTimeShow is created with the object, so it is non-null unless reassigned.
	/// </summary>
	public class SpecialDemonMinionDeadAnimParam : BaseAnimParam
	{
		public AnimParam4SameTimeShow sameTimeShow=new AnimParam4SameTimeShow();
	}
}
