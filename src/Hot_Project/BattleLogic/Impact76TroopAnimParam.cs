/*
 * Client side of Impact76Troop. It syncs the displayed unit from the snapshot and shows the
 * localized des_impact_bypass text over it using the recover skin.
 */
using System.Collections;
namespace Hot_Project.BattleLogic
{
    public class Impact76TroopAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        
        public override IEnumerator ExecuteAnim()
        {
            var specialUnit = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (specialUnit == null)
                yield break;
            
            specialUnit.SyncWithLogic(Mine);
            string bypassText = LanguageManager.Instance.GetLanguageText("des_impact_bypass");
            specialUnit.GetUI().showHurtText(bypassText, DamageUI.recoverSkin, false);
        }
    }
}
