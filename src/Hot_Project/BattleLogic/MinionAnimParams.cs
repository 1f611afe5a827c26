/*
 * Replay records for a pumpkin bomb and for a special gem, sharing one shape: the skill cast to
 * animate, the acting unit's id and the point in the round when it fired.
 */
namespace Hot_Project.BattleLogic
{
    //南瓜播放逻辑的参数
    public class PumpkinBombExplodeAnimParam : BaseAnimParam
    {
        public Impact218CastSkillAnimParam castSkillAnim;
        
        //<color=#51b623>战士！</color>我用生命召唤<color=#75250b>南瓜炸弹！！！</color>
        public int unitId;
        
        //1: 开始回合前
        //2：结束回合
        public int triggerType;
    }
    
    
    //糖果播放逻辑的参数
    public class SpecialGemPlayAnimParam : BaseAnimParam
    {
        public ImpactSpecialGemCastSkillAnimParam castSkillAnim;
        
        //<color=#51b623>战士！</color>我用生命召唤<color=#75250b>南瓜炸弹！！！</color>
        public int unitId;
        
        //1: 开始回合前
        //2：结束回合
        public int triggerType;
    }
}
