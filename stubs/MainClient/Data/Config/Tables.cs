// Stand-in for the main client's config tables: the fields the code reads, over rows put in
// through Add (see ConfTable).
using System;
using System.Collections.Generic;

public partial class ConfActiveCoordinate : ConfTable<ConfActiveCoordinate>
{
    public float posX, posY;
}

public partial class ConfActiveInfo : ConfTable<ConfActiveInfo>
{
    public int activeMainType, activeType, assistID, attackQuestData, battleData, battleSkill,
        battleSkill2, battleSkill3, battleSkill4, battlefield, counterElement, difficult,
        enemyPower, energy, enterBattleData, enterQuestData, failedQuestData, firstEnterBattleData,
        firstKillWaveData, killWaveData, levelConvertPiece, levelSameColorPiece, manaCast, manaMax,
        needLevel, nextSn, rewardID, score, showID, showNumber, showType, specialAttackId, stage,
        stageSE, teamId, unlock, victoryQuestData, winQuestData;
    public int[] bossList, choseBuff, enemyList;
    public string basicIcon, name, unlockTime;
    public string[] extraIcon;
}

public partial class ConfActiveList : ConfTable<ConfActiveList>
{
    public int storyEnd, storyStart;
    public string backColor, btnImage, effect, icon, iconBg, iconFrame, name;
}

public partial class ConfActiveRefresh : ConfTable<ConfActiveRefresh>
{
    public int activeMainType, activeType, coordinateID, difficultType, hardActiveId, monthShowSn,
        normalActiveId, rarityLevel;
}

public partial class ConfAllianceActivitiesPersonal : ConfTable<ConfAllianceActivitiesPersonal>
{
    public int personalPoint, rewardId;
}

public partial class ConfAllianceActivitiesRank : ConfTable<ConfAllianceActivitiesRank>
{
    public int rewardId;
    public string rankName, rankicon;
}

public partial class ConfAllianceActivitiesStage : ConfTable<ConfAllianceActivitiesStage>
{
    public int alliancePoint, divisionLimit;
    public int[] rewardId;
}

public partial class ConfAllianceActivitiesTask : ConfTable<ConfAllianceActivitiesTask>
{
    public int taskParam1, taskParam2, taskPoint, taskType;
    public string explain, explainTitle, taskDesc, taskIcon, taskName, taskSide;
}

public partial class ConfAllianceBoss : ConfTable<ConfAllianceBoss>
{
    public int LevelDataId;
}

public partial class ConfAllianceFlag : ConfTable<ConfAllianceFlag>
{
    public int value;
    public string image;
}

public partial class ConfAllianceJurisdiction : ConfTable<ConfAllianceJurisdiction, string>
{
    public string sn;

    protected override string Key { get { return sn; } }

    public int PermissionID;
}

public partial class ConfAllianceLanguage : ConfTable<ConfAllianceLanguage>
{
    public string flag, language;
}

public partial class ConfAllianceNotice : ConfTable<ConfAllianceNotice, string>
{
    public string sn;

    protected override string Key { get { return sn; } }

    public string notice;
}

public partial class ConfAllianceRank : ConfTable<ConfAllianceRank>
{
    public int Permission;
    public string name;
}

public partial class ConfAllianceWarEnergy : ConfTable<ConfAllianceWarEnergy>
{
    public int recovery;
}

public partial class ConfAllianceWarSkill : ConfTable<ConfAllianceWarSkill>
{
    public int triggertype;
    public string ruleDesc2, skillImage;
}

public partial class ConfArtifacts : ConfTable<ConfArtifacts>
{
    public int atk, atkUpLv, defUpLv, defence, exp, hp, hpUpLv, level, maxEvolve, maxLevel,
        relation, skill1, skill2, skill3, skill4, star;
    public string artifactImageEffect, icon, itemIcon, name, smallIcon;
}

public partial class ConfArtifactsEvolve : ConfTable<ConfArtifactsEvolve>
{
    public int artifactsCost, needAetherOres;
}

public partial class ConfArtifactsUpLevel : ConfTable<ConfArtifactsUpLevel>
{
    public int upgradeExp;
}

public partial class ConfAssistAttribute : ConfTable<ConfAssistAttribute>
{
    public int assistAttribute, assistSkill, skillCondition, skillType;
    public string assistDesc, assistTitle, skillDesc;
}

public partial class ConfAudio : ConfTable<ConfAudio>
{
    public string fileName;
}

public partial class ConfBalanceActive : ConfTable<ConfBalanceActive>
{
    public int heroRestrictions;
    public string endTime, frameColor, skillDesc, skillIcon, skillName, skillRule, startTime,
        tipsSkill, tipsTitle;
    public string[] charColor;
}

public partial class ConfBalanceBonus : ConfTable<ConfBalanceBonus>
{
    public int boxEffect, value;
    public int[] rewardId;
}

public partial class ConfBalanceDefence : ConfTable<ConfBalanceDefence>
{
    public int defenceScore, winRate;
    public string defenceLevel;
}

public partial class ConfBalanceRank : ConfTable<ConfBalanceRank>
{
    public int boxEffect, rewardShownum;
    public int[] rewardId, tipsNum;
    public string boxImage, name, tipsDesc1, tipsDesc2, tipsDesc3;
    public string[] tipsTitle;
}

public partial class ConfBattleMap : ConfTable<ConfBattleMap>
{
    public string groundMap, skyColor, skyMap, squareColor;
}

public partial class ConfBattlepassNewQuest : ConfTable<ConfBattlepassNewQuest>
{
    public int paid1Package, paid2Package, taskType;
    public int[] data1, freeReward, paid1Reward, paid2Reward;
    public string desc, icon, name;
}

public partial class ConfBreakThroughCondition : ConfTable<ConfBreakThroughCondition>
{
    public int data1, data2, data3, data4, data5, data6, type;
    public string conditionTask;
}

public partial class ConfBreakThroughTask : ConfTable<ConfBreakThroughTask>
{
    public int levelId;
    public int[] conditions, countDisplay, taskDisplay;
    public string breakTaskicon, explain;
}

public partial class ConfBuffUp : ConfTable<ConfBuffUp>
{
    public int buff1, buff10, buff2, buff3, buff4, buff5, buff6, buff7, buff8, buff9;
}

public partial class ConfBuilding : ConfTable<ConfBuilding>
{
    public int buildingClass;
    public string name;
}

public partial class ConfChampionship : ConfTable<ConfChampionship>
{
    public bool isStageReward;
    public int cityLevel, rankGroup, rankWorldGroup, reward_points, scoreLimit;
    public int[] rewardStageDropID, rewardStageReqScore, taskID;
    public string Ranking_List_desc, taskIcon, title, titleColor1, uiActive_icon, uiActive_name, uiBackground,
        uiIntroduction_tips, uiOperation_tips, uiSpineid, uiSpineid_x, uiSpineid_y;
    public string[] rewardStageIcon;
}

public partial class ConfChampionshipRank : ConfTable<ConfChampionshipRank>
{
    public int dropID, rankMax, rankMin, rewardGrop;
}

public partial class ConfChampionshipRewardPoint : ConfTable<ConfChampionshipRewardPoint>
{
    public int dropid, group, point;
}

public partial class ConfChampionshipTask : ConfTable<ConfChampionshipTask>
{
    public int require, score;
    public string typeDes, typeIcon;
}

public partial class ConfChapterList : ConfTable<ConfChapterList>
{
    public string chapterNumber;
}

public partial class ConfClass : ConfTable<ConfClass>
{
    public int classItemId;
    public string description, icon, name;
}

public partial class ConfConstants : ConfTable<ConfConstants, string>
{
    public string sn;

    protected override string Key { get { return sn; } }

    public string value;
}

public partial class ConfCraftFormula : ConfTable<ConfCraftFormula>
{
}

public partial class ConfDisenchantLoot : ConfTable<ConfDisenchantLoot>
{
    public int disenchantCount, requireFoodCount, requireIronCount;
}

public partial class ConfDrops : ConfTable<ConfDrops>
{
    public int aetherOreMax, exp, farmerMax, foodMax, gemMax, ironMax, item1DropID;
    public int[] avatarDrop, item1Num, itemNum, sureHero, sureHeroNum, sureItem, sureTroop,
        sureTroopNum;
}

public partial class ConfElement : ConfTable<ConfElement>
{
}

public partial class ConfEmoji : ConfTable<ConfEmoji>
{
    public string imageTxt, spriteCode;
}

public partial class ConfExchangeHero : ConfTable<ConfExchangeHero>
{
    public int exchangeID, groupID;
    public string endTime, startTime;
}

public partial class ConfExchangeHeroGroups : ConfTable<ConfExchangeHeroGroups>
{
    public int groupID, heroID;
}

public partial class ConfFamily : ConfTable<ConfFamily>
{
    public static int Ghost;
    public int passiveSkillId1, passiveSkillType;
    public string bonus1, bonus2, bonusDes2, icon, name;
}

public partial class ConfFilterWord : ConfTable<ConfFilterWord>
{
    public string word;
}

public partial class ConfGameFunction : ConfTable<ConfGameFunction, string>
{
    public string sn;

    protected override string Key { get { return sn; } }

    public int needLevel;
}

public partial class ConfGameResource : ConfTable<ConfGameResource>
{
    public int tipsId;
    public string name, resIcon, resType;
}

public partial class ConfGiftBag : ConfTable<ConfGiftBag>
{
}

public partial class ConfHeadPhoto : ConfTable<ConfHeadPhoto>
{
    public int type;
    public string name;
}

public partial class ConfHeadPhotoEffect : ConfTable<ConfHeadPhotoEffect>
{
    public string effectName;
}

public partial class ConfHero : ConfTable<ConfHero>
{
    public float PosX, PosY, cardSize, size, summonCardSize, summonPosX, summonPosY;
    public int atk, atkBreak, atkSkill, atkUpLv, atkUpLvBreak, atkUpgrade, casterMinion, defBreak,
        defUpLv, defUpLvBreak, defUpgrade, defence, exp, family, heroClass, heroInherited, hp,
        hpBreak, hpUpLv, hpUpLvBreak, hpUpgrade, manaPool, manaStack, maxTitle, passiveSkill,
        passiveSkillMaxLv, realm, relation, resist, skillMaxLv, specialSkill, speed, star, teamCost;
    public int[] heroTaskid, titleLv;
    public string card, heroTitle, icon, model, name, version;
    public string Name() { return ""; }
}

public partial class ConfHeroBag : ConfTable<ConfHeroBag>
{
    public int costGem;
}

public partial class ConfHeroBreakLevel : ConfTable<ConfHeroBreakLevel>
{
    public float breakcolorAdd;
    public int breakcardFood, breaksupplyExp, breakupgradeExp;
    public int[] upMaterial, upMaterialNum;
}

public partial class ConfHeroBreakOpen : ConfTable<ConfHeroBreakOpen>
{
    public string openTime;
}

public partial class ConfHeroEvolve : ConfTable<ConfHeroEvolve>
{
    public int buff1, buff2, buff3, buff4, costItem, costItemNum, mainHeroNum, otherHeroNum,
        resourceCost, resourceType, specialItem, specialItemNum;
    public string battleEffect, evolveBgImage, frameImage, heroCardEffect, raidHeadIconEffect;
}

public partial class ConfHeroUpLevel : ConfTable<ConfHeroUpLevel>
{
    public float colorAdd;
    public int cardFood, supplyExp, upgradeExp;
}

public partial class ConfHeroUpgrade : ConfTable<ConfHeroUpgrade>
{
    public int upgradeLevel;
}

public partial class ConfHuman : ConfTable<ConfHuman>
{
    public int teamCost;
}

public partial class ConfHumanAttribute : ConfTable<ConfHumanAttribute>
{
    public int display, p1;
}

public partial class ConfImpact : ConfTable<ConfImpact>
{
    public float[] waveTime;
    public int Praytype, Pursuit, buffAdd, buffGroup, buffGroup2, buffGroupOrder, buffPer,
        buffPerSkill, buffPerSkillID, buffTime, buffType, buffType2, bulletGap, data1, data2,
        data3, data4, data5, data6, delayEffect, delayEffect2, delayTime, hide, hideGroup, hitNum,
        impactType, resistGroup, successRate, type, waveNum;
    public int[] buffTimeResetCondition, bulletID, cutTime, hitEffect, hitTime, num, rate,
        talentRate;
    public string buffIcon, buffIcon2, buffIcon3, buffTip, buffTip2, buffTip3, impactDes, note;
}

public partial class ConfItem : ConfTable<ConfItem>
{
    public int carryNum, order, skill, star, type, useType;
    public int[] p1;
    public string des, effectDes, effectImage, icon, name, tips;
}

public partial class ConfItemDrop : ConfTable<ConfItemDrop>
{
    public int[] itemID, rateNum;
}

public partial class ConfLanguageMapping : ConfTable<ConfLanguageMapping, string>
{
    public string sn;

    protected override string Key { get { return sn; } }

    public string serverId;
}

public partial class ConfLevelData : ConfTable<ConfLevelData>
{
    public int battleNum, boss1, endArray, specialMonsterWeight;
    public int[] enemyList1, enemyList2, enemyList3, enemyList4, enemyListEnd, monsterArray;
}

public partial class ConfLevelInfo : ConfTable<ConfLevelInfo>
{
    public int Step_limit, attackMissionData, battleData, battleSkill, battleSkill2, battleSkill3,
        battleSkill4EnergyFull, battlefield, chapter, endDrama, energy, energyMax, energyPer,
        enterBattleData, enterMissionData, failedMissionData, firstEnterBattleData,
        firstKillWaveData, isFormal, killWaveData, manaCast, manaMax, superElement,
        victoryMissionData, winMissionData;
    public int[] breakTaskHerosn, breakTasksn, element, elementBoard, heroTeam;
    public string name;
}

public partial class ConfMail : ConfTable<ConfMail, string>
{
    public string sn;

    protected override string Key { get { return sn; } }

    public int[] dropID, dropNumber, dropType;
}

public partial class ConfMineActiveShow : ConfTable<ConfMineActiveShow>
{
    public string bannerColor, bannerDesc, bannerTitle, bannerTxt, bgColor, bgImage, buffIcon,
        desc, frameColor, nameColor, tipsTitle;
}

public partial class ConfMineTemplate : ConfTable<ConfMineTemplate>
{
    public int level;
    public string icon, name;
}

public partial class ConfMonster : ConfTable<ConfMonster>
{
    public int atk, atkSkill, boss, defSkill, defence, family, hitPoint, hp, manaPool, manaStack,
        realm, relation, resistSkill, size, skillLv, specialSkill, star, talentLv, talentSkill,
        weekPiont;
    public string icon, model, name;
    public string Name() { return ""; }
}

public partial class ConfMonthHero : ConfTable<ConfMonthHero>
{
    public int heroId;
}

public partial class ConfMonthShow : ConfTable<ConfMonthShow>
{
    public int storyEnd, storyStart;
    public string backColor, icon, iconBg, name, nameColor1, nameColor2, nameColor3;
}

public partial class ConfRaidRank : ConfTable<ConfRaidRank>
{
    public int battlefield, min;
    public string bg, boxImage, icon, name, nameColor1, nameColor2;
}

public partial class ConfRaidRerollCost : ConfTable<ConfRaidRerollCost>
{
    public int rerollCost;
}

public partial class ConfRealm : ConfTable<ConfRealm>
{
    public int active, activeSkill;
    public string bonus, icon, name;
}

public partial class ConfRechargePackage : ConfTable<ConfRechargePackage>
{
    public int sellType;
}

public partial class ConfRelation : ConfTable<ConfRelation>
{
    public float[] relationData;
    public string artifactBgImage, artifactFrameImage, artifactGlowColor, avatarBg, cardBgColor,
        cardFrameColor, cardFrameImage, cardTextLight, heroCardClassBgFrame, heroCardRelation,
        heroCardTeamCostBgColor, troopFrameColor, troopFrameImage;
}

public partial class ConfSell : ConfTable<ConfSell>
{
    public enum SellStatus
    {
        STATUS_FREE = 1, STATUS_RECHARGE, STATUS_VOUCHERPAY,
    }

    public float bgHumanPosX, bgHumanPosY, bgHumanScaleX, bgHumanScaleY, onlySize, rewardSpacingX,
        rewardSpacingY;
    public float[] dalyDecorateImageX, dalyDecorateImageY;
    public int bgHumanId, discount, dropId, dynamicPosition, group, layout, limitNum, limitType,
        mainIconSizeX, mainIconSizeY, onlyExtension, onlyLine, position, priority, pushTime,
        rewardLayout, subtype, subtype2, type;
    public int[] dalyDecorateImageScale;
    public string bgEffect, bgEffectColor, bgEffectColor2, bgHumanAnimation, bgImage, bgImageColor,
        bgImageFrame, bgImageFrame2, bgImageFrameColor2, dalyAddImageColor, dalyAreaBgColor,
        dalyBgColor, dalyEffectName, dalyExImage, dalyNormalImage, dalyOpenImage, dalyRewardTitle,
        dalyRewardTitleColor1, dalyRewardTitleColor2, dalySRewardTitle, dalySRewardTitleColor1,
        dalySRewardTitleColor2, desc, descColor, descColor2, discountDesc, mainIcon, mainIconDesc,
        name, nameBgImageColor, nameColor1, nameColor2, nameColor3, nameColor4, nameColor5,
        rewardTitleBg, rewardTitleColor, ribbonDesc, stockColor, value1, value2, value3;
    public string[] dalyDecorateImage, itemDesc, itemDesc2, itemImage;
}

public partial class ConfSkill : ConfTable<ConfSkill>
{
    public float screenEffectPos;
    public int bulletTime, cardJump, gatherEffect, gatherEffectCard, screenEffect, screenEffect2,
        screenEffect3, screenTime, screenTimeLast, skillEffect, skillFailure, skillType;
    public int[] impactEnemy, impactEnemy2, impactEnemy3, impactFriend, impactFriend2,
        impactFriend3, targetEnemy, targetEnemy2, targetEnemy3, targetFriend, targetFriend2,
        targetFriend3;
    public string des, icon, name;
    public string[] skillDes;
}

public partial class ConfSpecialAttack : ConfTable<ConfSpecialAttack>
{
    public int type1, type2, type3, type4;
    public int[] par1, par2, par3, par4;
    public string specialTeamName, specialTeamTitle, tipsColor, tipsTeam;
}

public partial class ConfSummonGems : ConfTable<ConfSummonGems>
{
    public int condition, count, groupId;
}

public partial class ConfSummonGemsGoods : ConfTable<ConfSummonGemsGoods>
{
    public int group, item, quantity, type;
}

public partial class ConfSummonGroups : ConfTable<ConfSummonGroups>
{
    public int diamond10Cost, diamond30Cost, diamondCost, dropId, featureHeroNum, getGiftNum,
        monthRateValue, mutex, priority, recommendHero, secretRateValue, sign,
        tokenCnt, tokenSn, troopGroupId;
    public int[] featureHeroId, hideHeroId, otherFeatureHeroId;
    public string atlantisTitleBg, bgImage, cardBg, monthRateDesc, monthRateTitle, name,
        rateTipsDesc, rateTipsTitle, rateTipsValue, recommendBg, recommendDesc,
        recommendDescCaption, recommendFrame, recommendTitle, resultLanguage, secretRateDesc,
        secretRateTitle, tip;
}

public partial class ConfTalent : ConfTable<ConfTalent>
{
    public int passiveSkillId, passiveSkillLevel, statType, statValue;
}

public partial class ConfTalentGrid : ConfTable<ConfTalentGrid>
{
    public int relatedTalentId;
}

public partial class ConfTaskScore : ConfTable<ConfTaskScore>
{
    public int score, star, taskType;
}

public partial class ConfTournamentDefence : ConfTable<ConfTournamentDefence>
{
    public int defenceScore, winRate;
    public string defenceLevel;
}

public partial class ConfTournamentRank : ConfTable<ConfTournamentRank>
{
    public string name;
}

public partial class ConfTrainningFormula : ConfTable<ConfTrainningFormula>
{
    public int produce1Resource, produce1ResourceNum, produce2Resource, produce2ResourceNum,
        researchCost, researchResource;
    public int[] produceCostItem, produceCostItemNum;
    public long produceCostTime, researchCostTime;
    public string trainningDesc, trainningIcon, trainningName;
}

public partial class ConfTroops : ConfTable<ConfTroops>
{
    public int buff1, buff2, buff3, buffUpID, evolveUpID, mainHeroClass, maxLevel, minorHeroClass,
        relation, skillID, star, talentSkill, unlockLevel;
    public string card, name, typeIcon;
}

public partial class ConfTroopsEvolve : ConfTable<ConfTroopsEvolve>
{
    public int atkUP, critUP, defUP, evolveLevel, healthUP, hpUP, manaUP, penetrateUP;
}

public partial class ConfUiHelp : ConfTable<ConfUiHelp>
{
    public string content, title;
}

public partial class ConfYearHero : ConfTable<ConfYearHero>
{
    public int heroId;
    public string topDesc;
}
