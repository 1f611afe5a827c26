/*
 * Context objects that hold the arguments for a MsgCallback until the presentation finishes. Each
 * Init stores the callback and target through the base Init along with its own extra values, and
 * executeCallBack passes them on in a fixed order, so Init must run before executeCallBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	/// <summary>
	/// 普通攻击需要回调接口
	/// </summary>
	public class CommonAttackContext : CallBackContext
	{
		/// <summary>
		/// 暴击目标
		/// </summary>
		private List<BattleEnemy> enemys;

		/// <summary>
		/// 行动最后暴击
		/// </summary>
		private bool isEnd;

		/// <summary>
		/// 剩余分身数量
		/// </summary>
		private int num;
		private Action callBackSkill;

		public void Init(MsgCallback callBack, object callBackObj, List<BattleEnemy> enemys, bool isEnd, int num, Action callBackSkill)
		{
			base.Init(callBack, callBackObj);
			this.enemys = enemys;
			this.isEnd = isEnd;
			this.num = num;
			this.callBackSkill = callBackSkill;
		}

		public override void executeCallBack()//表现后执行
		{
			// The callback receives the target object, the enemies, isEnd, num and callBackSkill
			// in this order and must unpack them in the same order.
			callBack(callBackObj, enemys, isEnd, num, callBackSkill);
		}
	}

	//通用攻击结束
	public class EnemyCommonAttackContext : CallBackContext
	{
		private List<BattleEnemy> attackEnemys;

		public void Init(MsgCallback callBack, object callBackObj, List<BattleEnemy> enemys)
		{
			base.Init(callBack, callBackObj);
			this.attackEnemys = enemys;
		}

		public override void executeCallBack()//表现后执行
		{
			// Passes only the target object and the attacked enemy list.
			callBack(callBackObj, attackEnemys);
		}
	}


	//敌人死亡执行
	public class EnemyDeadContext : CallBackContext
	{


		private int num;//剩余分身数量



		public void Init(MsgCallback callBack, object callBackObj, int num)
		{
			base.Init(callBack, callBackObj);
			this.num = num;
		}

		public override void executeCallBack()//表现后执行
		{
			// Passes the target object and the stored count.
			callBack(callBackObj, num);


		}
	}

}
