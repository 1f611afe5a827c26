using System;
using Hot_Project;
using HotMsg;
using TMPro;
using Utils;
using Xunit;

// The hero evolution window, opened on a hero the hero update added.
[Collection("Start")]
public class HeroEvolutionTests {
    public HeroEvolutionTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // Both consume cards show the hero being evolved (level plus break levels).
    [Fact]
    public void EvolutionShowsTheHeroOnItsConsumeCards() {
        HotHost.Call("InitMessageManager");
        try {
            ConfHero.Add(new ConfHero { sn = 10079, icon = "hero", relation = 3, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfRelation.Add(new ConfRelation { sn = 3, cardTextLight = "#FFFFFF", relationData = new float[5] });
            ConfGameResource.Add(new ConfGameResource { sn = 9801, resType = "Food" });
            ConfItem.Add(new ConfItem { sn = 9802, icon = "dust" });
            ConfItem.Add(new ConfItem { sn = 9803, icon = "soul" });
            var update = new SCHeroUpdate();
            update.add.Add(new DHero { id = 7005, confId = 10079, level = 20, breakHeroLevel = 1 });
            MsgHandler.Dispatch(1502, update);
            var hero = HeroModel.Instance.GetDataByKey(7005);
            hero.ConfHeroEvolveNext = new ConfHeroEvolve { mainHeroNum = 1, otherHeroNum = 1, resourceType = 9801, costItem = 9802, specialItem = 9803 };
            WindowManager.ShowWindow(5700, new Window_HeroEvolutionScript.Param { HeroData = hero, OpenHeroInfoType = OpenHeroInfoType.HeroDepotPresent });

            var consume = ((UIView)WindowManager.GetWindow(5700)).ViewRoot.transform.Find("Image_Bgbb/Rect_HeroInfo/Rect_Consume");
            foreach (var card in new[] { "Rect_Main/HeroItem", "Rect_Assistant/HeroItem" })
                Assert.Equal("21", consume.Find(card).GetComponent<MonoSkin>().GetComponentInMonoSkin<TextMeshProUGUI>("Text_HeroLevel").text);
        } finally {
            WindowManager.HideWindow(5700);
            var del = new SCHeroUpdate();
            del.del.Add(7005);
            MsgHandler.Dispatch(1502, del);
            HotHost.Call("ReleaseAll");
        }
    }
}
