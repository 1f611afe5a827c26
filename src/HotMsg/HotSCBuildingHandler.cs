/*
 * Binds 45 building-related server message codes to handler methods through MsgHandler, and
 * removes the same bindings again on teardown. Register and UnRigester name the same code and
 * method pairs in the same order. The class has no fields, so all binding state lives inside
 * MsgHandler. Each handler receives its payload as object. UnRigester only undoes what an earlier
 * Register call added.
 */
using Hot_Project;
using Utils;

namespace HotMsg
{
    public class HotSCBuildingHandler : IMessageHandler
    {
        /// <summary>
        /// Each RegIL call pairs a numeric code with a method group, which C# turns into a new
        /// delegate on every call; the code alone decides which incoming message reaches which
        /// method.
        /// </summary>
        public void Register()
        {
            // Codes run mostly upward from 5001 to 5083 with gaps, and any code missing from this
            // list, such as 5003, reaches no method of this class.
            MsgHandler.RegIL( 5001, OnSCBuildingInfoStart );
            MsgHandler.RegIL( 5002, OnSCBuildingInfoEnd );
            MsgHandler.RegIL( 5004, OnSCBuyBuildingResult );
            MsgHandler.RegIL( 5006, OnSCUpgradeBuildingResult );
            MsgHandler.RegIL( 5009, OnSCRemoveBuildingWorker );
            MsgHandler.RegIL( 5011, OnSCBuildingCurrencyChanged );
            MsgHandler.RegIL( 5012, OnSCCommonBuilding );
            MsgHandler.RegIL( 5013, OnSCBuildingQueue );
            MsgHandler.RegIL( 5014, OnSCBuildingWorker );
            MsgHandler.RegIL( 5016, OnSCBuildingRelocate );
            MsgHandler.RegIL( 5017, OnSCBuildingCraft );
            MsgHandler.RegIL( 5021, OnSCCancelCraftResearchResult );
            MsgHandler.RegIL( 5022, OnSCCraftResearchComplete );
            MsgHandler.RegIL( 5025, OnSCCraftAddItem );
            MsgHandler.RegIL( 5028, OnSCCraftCancelBuild );
            MsgHandler.RegIL( 5029, OnSCBuildingTrain );
            MsgHandler.RegIL( 5033, OnSCCancelTrainResearchResult );
            MsgHandler.RegIL( 5034, OnSCTrainResearchComplete );
            MsgHandler.RegIL( 5037, OnSCTrainAddHero );
            MsgHandler.RegIL( 5040, OnSCTrainCancelBuild );
            MsgHandler.RegIL( 5041, OnSCBuildingTimer );
            MsgHandler.RegIL( 5042, OnSCBuildingResource );
            MsgHandler.RegIL( 5043, OnSCBuildingWatchTower );
            MsgHandler.RegIL( 5044, OnSCCompleteBuildingWorker );
            MsgHandler.RegIL( 5045, OnSCTrainDrawHero );
            MsgHandler.RegIL( 5046, OnSCCraftDrawItem );
            MsgHandler.RegIL( 5048, OnSCTrainDrawResearchItem );
            MsgHandler.RegIL( 5050, OnSCCraftDrawResearchItem );
            MsgHandler.RegIL( 5051, OnSCBuildingFurnace );
            MsgHandler.RegIL( 5055, OnSCCancelFurnaceResearchResult );
            MsgHandler.RegIL( 5056, OnSCFurnaceResearchComplete );
            MsgHandler.RegIL( 5059, OnSCFurnaceAddEquipment );
            MsgHandler.RegIL( 5062, OnSCFurnaceCancelBuild );
            MsgHandler.RegIL( 5063, OnSCFurnaceDrawEquipment );
            MsgHandler.RegIL( 5065, OnSCFurnaceDrawResearchItem );
            MsgHandler.RegIL( 5066, OnSCBackupBuildingInit );
            MsgHandler.RegIL( 5067, OnSCBackupBuildingUpdate );
            MsgHandler.RegIL( 5069, OnSCConvertBuildingResult );
            MsgHandler.RegIL( 5071, OnSCBuildingSmelter );
            // 5077 is bound ahead of 5075 here and in UnRigester alike, so the two lists still
            // match entry for entry.
            MsgHandler.RegIL( 5077, OnSCSmelterDrawItem );
            MsgHandler.RegIL( 5075, OnSCSmlterAlkashardsComp );
            MsgHandler.RegIL( 5078, OnSCSmlterChangeCount );
            MsgHandler.RegIL( 5080, OnSCSmlterAlkashardsCompOpt );
            MsgHandler.RegIL( 5081, OnSCSmelterBuildingTimer );
            MsgHandler.RegIL( 5083, OnSCBuyExtraAlkashards );
        }

        /// <summary>
        /// Delegates built from the same method on the same instance compare equal in C#, so the
        /// fresh delegates made here can match the ones handed to RegIL.
        /// </summary>
        public void UnRigester()
        {
            // A code added to Register needs its own line here too, or UnRegIL is never called for
            // that binding.
            MsgHandler.UnRegIL( 5001, OnSCBuildingInfoStart );
            MsgHandler.UnRegIL( 5002, OnSCBuildingInfoEnd );
            MsgHandler.UnRegIL( 5004, OnSCBuyBuildingResult );
            MsgHandler.UnRegIL( 5006, OnSCUpgradeBuildingResult );
            MsgHandler.UnRegIL( 5009, OnSCRemoveBuildingWorker );
            MsgHandler.UnRegIL( 5011, OnSCBuildingCurrencyChanged );
            MsgHandler.UnRegIL( 5012, OnSCCommonBuilding );
            MsgHandler.UnRegIL( 5013, OnSCBuildingQueue );
            MsgHandler.UnRegIL( 5014, OnSCBuildingWorker );
            MsgHandler.UnRegIL( 5016, OnSCBuildingRelocate );
            MsgHandler.UnRegIL( 5017, OnSCBuildingCraft );
            MsgHandler.UnRegIL( 5021, OnSCCancelCraftResearchResult );
            MsgHandler.UnRegIL( 5022, OnSCCraftResearchComplete );
            MsgHandler.UnRegIL( 5025, OnSCCraftAddItem );
            MsgHandler.UnRegIL( 5028, OnSCCraftCancelBuild );
            MsgHandler.UnRegIL( 5029, OnSCBuildingTrain );
            MsgHandler.UnRegIL( 5033, OnSCCancelTrainResearchResult );
            MsgHandler.UnRegIL( 5034, OnSCTrainResearchComplete );
            MsgHandler.UnRegIL( 5037, OnSCTrainAddHero );
            MsgHandler.UnRegIL( 5040, OnSCTrainCancelBuild );
            MsgHandler.UnRegIL( 5041, OnSCBuildingTimer );
            MsgHandler.UnRegIL( 5042, OnSCBuildingResource );
            MsgHandler.UnRegIL( 5043, OnSCBuildingWatchTower );
            MsgHandler.UnRegIL( 5044, OnSCCompleteBuildingWorker );
            MsgHandler.UnRegIL( 5045, OnSCTrainDrawHero );
            MsgHandler.UnRegIL( 5046, OnSCCraftDrawItem );
            MsgHandler.UnRegIL( 5048, OnSCTrainDrawResearchItem );
            MsgHandler.UnRegIL( 5050, OnSCCraftDrawResearchItem );
            MsgHandler.UnRegIL( 5051, OnSCBuildingFurnace );
            MsgHandler.UnRegIL( 5055, OnSCCancelFurnaceResearchResult );
            MsgHandler.UnRegIL( 5056, OnSCFurnaceResearchComplete );
            MsgHandler.UnRegIL( 5059, OnSCFurnaceAddEquipment );
            MsgHandler.UnRegIL( 5062, OnSCFurnaceCancelBuild );
            MsgHandler.UnRegIL( 5063, OnSCFurnaceDrawEquipment );
            MsgHandler.UnRegIL( 5065, OnSCFurnaceDrawResearchItem );
            MsgHandler.UnRegIL( 5066, OnSCBackupBuildingInit );
            MsgHandler.UnRegIL( 5067, OnSCBackupBuildingUpdate );
            MsgHandler.UnRegIL( 5069, OnSCConvertBuildingResult );
            MsgHandler.UnRegIL( 5071, OnSCBuildingSmelter );
            MsgHandler.UnRegIL( 5077, OnSCSmelterDrawItem );
            MsgHandler.UnRegIL( 5075, OnSCSmlterAlkashardsComp );
            MsgHandler.UnRegIL( 5078, OnSCSmlterChangeCount );
            MsgHandler.UnRegIL( 5080, OnSCSmlterAlkashardsCompOpt );
            MsgHandler.UnRegIL( 5081, OnSCSmelterBuildingTimer );
            MsgHandler.UnRegIL( 5083, OnSCBuyExtraAlkashards );
        }

        /// <summary>
        /// Bound to code 5001. Any handling added here gets the payload as object and must cast it
        /// first, as the beginner quest handlers in HotSCGameFuncHandler do with as and a null
        /// check.
        /// </summary>
        void OnSCBuildingInfoStart(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5002.
        /// </summary>
        void OnSCBuildingInfoEnd(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5004.
        /// </summary>
        void OnSCBuyBuildingResult(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5006.
        /// </summary>
        void OnSCUpgradeBuildingResult(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5009.
        /// </summary>
        void OnSCRemoveBuildingWorker(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5011.
        /// </summary>
        void OnSCBuildingCurrencyChanged(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5012.
        /// </summary>
        void OnSCCommonBuilding(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5013.
        /// </summary>
        void OnSCBuildingQueue(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5014.
        /// </summary>
        void OnSCBuildingWorker(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5016.
        /// </summary>
        void OnSCBuildingRelocate(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5017.
        /// </summary>
        void OnSCBuildingCraft(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5021.
        /// </summary>
        void OnSCCancelCraftResearchResult(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5022.
        /// </summary>
        void OnSCCraftResearchComplete(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5025.
        /// </summary>
        void OnSCCraftAddItem(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5028.
        /// </summary>
        void OnSCCraftCancelBuild(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5029.
        /// </summary>
        void OnSCBuildingTrain(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5033.
        /// </summary>
        void OnSCCancelTrainResearchResult(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5034.
        /// </summary>
        void OnSCTrainResearchComplete(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5037.
        /// </summary>
        void OnSCTrainAddHero(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5040.
        /// </summary>
        void OnSCTrainCancelBuild(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5041.
        /// </summary>
        void OnSCBuildingTimer(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5042.
        /// </summary>
        void OnSCBuildingResource(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5043.
        /// </summary>
        void OnSCBuildingWatchTower(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5044.
        /// </summary>
        void OnSCCompleteBuildingWorker(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5045.
        /// </summary>
        void OnSCTrainDrawHero(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5046.
        /// </summary>
        void OnSCCraftDrawItem(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5048.
        /// </summary>
        void OnSCTrainDrawResearchItem(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5050.
        /// </summary>
        void OnSCCraftDrawResearchItem(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5051.
        /// </summary>
        void OnSCBuildingFurnace(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5055.
        /// </summary>
        void OnSCCancelFurnaceResearchResult(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5056.
        /// </summary>
        void OnSCFurnaceResearchComplete(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5059.
        /// </summary>
        void OnSCFurnaceAddEquipment(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5062.
        /// </summary>
        void OnSCFurnaceCancelBuild(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5063.
        /// </summary>
        void OnSCFurnaceDrawEquipment(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5065.
        /// </summary>
        void OnSCFurnaceDrawResearchItem(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5066.
        /// </summary>
        void OnSCBackupBuildingInit(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5067.
        /// </summary>
        void OnSCBackupBuildingUpdate(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5069.
        /// </summary>
        void OnSCConvertBuildingResult(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5071.
        /// </summary>
        void OnSCBuildingSmelter(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5077, which Register binds before 5075.
        /// </summary>
        void OnSCSmelterDrawItem(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5075.
        /// </summary>
        void OnSCSmlterAlkashardsComp(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5078.
        /// </summary>
        void OnSCSmlterChangeCount(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5080.
        /// </summary>
        void OnSCSmlterAlkashardsCompOpt(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5081.
        /// </summary>
        void OnSCSmelterBuildingTimer(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5083.
        /// </summary>
        void OnSCBuyExtraAlkashards(object obj)
        {

        }

        void OnSCUnlockBlockInfo(object obj)
        {

        }
    }
}
