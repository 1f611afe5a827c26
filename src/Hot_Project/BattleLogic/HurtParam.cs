/*
 * Carries damage into Hurt; callers read realDamage and playAnimDamage back from the same object
 * afterwards.
 */
namespace Hot_Project.BattleLogic{
public class HurtParam {
	public int damage;
	public int realDamage;
	public int playAnimDamage;
	public HurtSource hurtSource;
	public bool isSpecialSkill = false;

	public bool isMinionAttack = false;

	public bool isHypnotistAttack = false; 			//催眠标记

	public bool isFirstWorldBoss = true;

	public bool enableMinionShield = true;

}
}
