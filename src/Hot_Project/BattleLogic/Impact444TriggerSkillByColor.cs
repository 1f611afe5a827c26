/*
 * Picks one of three skills from how many board cells match a color, and casts it at once from the
 * caster. Cells whose type equals data1 are counted. A count below data2 gives skill data4, a
 * count from data2 up to but not including data3 gives data5, and a count of data3 or more gives
 * data6. For example, with data2 = 3 and data3 = 6, counts of 2, 4 and 7 give data4, data5 and
 * data6.
 */
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
	public class Impact444TriggerSkillByColor : ImpactFuncInterface
	{
		public static object Execute(AbstractBattleUnit mine, AbstractBattleUnit t,BattleLogicModel model,ConfImpact confImpact,int skillLv)
		{
			if(mine==null||model==null||confImpact==null)
			{
				return null;
			}
			if(mine.isDead()||mine.Hp<=0)
			{
				return null;
			}
			
			List<BattleGridItem> battleGridItemList=model.getGridsModel().cellArr;
			int colorGridCount=0;
			for(int i=0;i<battleGridItemList.Count;i++)
			{
				if(battleGridItemList[i].type==confImpact.data1)
				{
					colorGridCount++;
				}
			}
			int skillId=confImpact.data4;
			if(colorGridCount>=confImpact.data2&&colorGridCount<confImpact.data3)
			{
				skillId=confImpact.data5;
			}
			else if(colorGridCount>=confImpact.data3)
			{
				skillId=confImpact.data6;
			}
			ConfSkill confSkill=ConfSkill.Get(skillId);
			
			if(confSkill==null)
			{
				return null;
			}
			// The skill is built at level skillLv with the caster's opposing side passed first as
			// targets, then its effect is applied to t; an unknown skill id returns null.
			BattleSkill battleSkill=new BattleSkill(model,confSkill,mine,skillLv,false);
			if(mine.isMonster())
			{
				battleSkill.SetTarget<BattleHero,BattleMonster>(mine,model.getAllHeros(),model.getEnemies(),mine.isMonster());
			}
			else
			{
				battleSkill.SetTarget<BattleMonster,BattleHero>(mine,model.getEnemies(),model.getAllHeros(),mine.isMonster());
			}
			battleSkill.DoEffect(t);
			return new Impact261AnimParam{skillEffect=battleSkill.doEffectParam};
		}
	}
}
