using System.Collections.Generic;

namespace Hot_Project
{
    internal class HotConfFact
    {
        private static bool reloadStarted = false;

        public static List<string> totalList = 
        new List<string>
        {
        "HotArray",
        "HotArtifactSkill",
        "HotBoxTask",
        "HotBullet",
        "HotCombos",
        "HotEffect",
        "HotInitialBlock",
        "HotMinion",
        "HotMythicTitanActive",
        "HotMythicTitanRank",
        "HotSingleSeasonReward",
        "HotSpecialBlock",
        "HotTimesBuff",
        "HotTitanDifficulties",
        "HotTournamentActive",};

        public static void Register()
        {
            HotConfArray.Init();
            HotConfArtifactSkill.Init();
            HotConfBoxTask.Init();
            HotConfBullet.Init();
            HotConfCombos.Init();
            HotConfEffect.Init();
            HotConfInitialBlock.Init();
            HotConfMinion.Init();
            HotConfMythicTitanActive.Init();
            HotConfMythicTitanRank.Init();
            HotConfSingleSeasonReward.Init();
            HotConfSpecialBlock.Init();
            HotConfTimesBuff.Init();
            HotConfTitanDifficulties.Init();
            HotConfTournamentActive.Init();
        }

        public static bool ResLoaded()
        {
            if (!HotConfArray.resLoaded)
            {
                return false;
            }
            if (!HotConfArtifactSkill.resLoaded)
            {
                return false;
            }
            if (!HotConfBoxTask.resLoaded)
            {
                return false;
            }
            if (!HotConfBullet.resLoaded)
            {
                return false;
            }
            if (!HotConfCombos.resLoaded)
            {
                return false;
            }
            if (!HotConfEffect.resLoaded)
            {
                return false;
            }
            if (!HotConfInitialBlock.resLoaded)
            {
                return false;
            }
            if (!HotConfMinion.resLoaded)
            {
                return false;
            }
            if (!HotConfMythicTitanActive.resLoaded)
            {
                return false;
            }
            if (!HotConfMythicTitanRank.resLoaded)
            {
                return false;
            }
            if (!HotConfSingleSeasonReward.resLoaded)
            {
                return false;
            }
            if (!HotConfSpecialBlock.resLoaded)
            {
                return false;
            }
            if (!HotConfTimesBuff.resLoaded)
            {
                return false;
            }
            if (!HotConfTitanDifficulties.resLoaded)
            {
                return false;
            }
            if (!HotConfTournamentActive.resLoaded)
            {
                return false;
            }
            return true;
        }

        public static void ReloadConfig()
        {
            HotConfArray.Clear();
            HotConfArray.Init();
            
            HotConfArtifactSkill.Clear();
            HotConfArtifactSkill.Init();
            
            HotConfBoxTask.Clear();
            HotConfBoxTask.Init();
            
            HotConfBullet.Clear();
            HotConfBullet.Init();
            
            HotConfCombos.Clear();
            HotConfCombos.Init();
            
            HotConfEffect.Clear();
            HotConfEffect.Init();
            
            HotConfInitialBlock.Clear();
            HotConfInitialBlock.Init();
            
            HotConfMinion.Clear();
            HotConfMinion.Init();
            
            HotConfMythicTitanActive.Clear();
            HotConfMythicTitanActive.Init();
            
            HotConfMythicTitanRank.Clear();
            HotConfMythicTitanRank.Init();
            
            HotConfSingleSeasonReward.Clear();
            HotConfSingleSeasonReward.Init();
            
            HotConfSpecialBlock.Clear();
            HotConfSpecialBlock.Init();
            
            HotConfTimesBuff.Clear();
            HotConfTimesBuff.Init();
            
            HotConfTitanDifficulties.Clear();
            HotConfTitanDifficulties.Init();
            
            HotConfTournamentActive.Clear();
            HotConfTournamentActive.Init();

            reloadStarted = true;
        }

        public static bool IsReloadCompleted()
        {
            if (reloadStarted && ResLoaded())
            {
                reloadStarted = false;
                return true;
            }
            return false;
        }
    }
}
