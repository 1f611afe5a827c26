/*
 * Forwards hero-exchange and gem-summon messages from the server to two shared model singletons:
 * the three exchange-hero ids go to HeroExchangeModel and the three gem-summon ids go to
 * SummonGemsModel. Register and UnRigester bind and unbind the same six id–handler pairs. Each
 * registered handler casts its untyped payload with as and throws InvalidCastException when the
 * result is null, so a wrongly typed or null payload surfaces as an exception instead of being
 * skipped. The gem-summon result also checks the server's error code before the model sees it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Utils;
using Hot_Project;

namespace HotMsg
{
    public class HotSCSummonHandler : IMessageHandler
    {
        /// <summary>
        /// Handler names do not all mirror the model methods they call; for example,
        /// SC_EXCHANGE_HERO_DATA reaches HeroExchangeModel.OnSCGetExchangeHero.
        /// </summary>
        public void Register()
        {
            MsgHandler.RegIL((int)Msg.SC_EXCHANGE_HERO_DATA, OnSCExchangeHeroData);
            MsgHandler.RegIL((int)Msg.SC_EXCHANGE_HERO_INIT_DATA, OnSCExchangeHeroInitData);
            MsgHandler.RegIL((int)Msg.SC_EXCHANGE_HERO_UPDATE, OnSCExchangeHeroUpdate);
            //宝石召唤
            MsgHandler.RegIL((int)Msg.SC_GEM_SUMMON_INIT, OnSCGemSummonInit);
            MsgHandler.RegIL((int)Msg.SC_GEM_SUMMON_UPDATE, OnSCGemSummonUpdate);
            MsgHandler.RegIL((int)Msg.SC_GEM_SUMMON, OnSCGemSummon);
        }

        public void UnRigester()
        {
            MsgHandler.UnRegIL((int)Msg.SC_EXCHANGE_HERO_DATA, OnSCExchangeHeroData);
            MsgHandler.UnRegIL((int)Msg.SC_EXCHANGE_HERO_INIT_DATA, OnSCExchangeHeroInitData);
            MsgHandler.UnRegIL((int)Msg.SC_EXCHANGE_HERO_UPDATE, OnSCExchangeHeroUpdate);
            //宝石召唤
            MsgHandler.UnRegIL((int)Msg.SC_GEM_SUMMON_INIT, OnSCGemSummonInit);
            MsgHandler.UnRegIL((int)Msg.SC_GEM_SUMMON_UPDATE, OnSCGemSummonUpdate);
            MsgHandler.UnRegIL((int)Msg.SC_GEM_SUMMON, OnSCGemSummon);
        }
        private void OnSCSummonInfo(object obj) { }
        private void OnSCSummonHero(object obj) { }
        private void OnSCSummonOpenSignBox(object obj) { }
        private void OnSCSummonInfoNew(object obj) { }
        private void OnSCSummonHeroNew(object obj) { }
        private void OnSCSummonOptionalHero(object obj) { }
        private void OnSCExchangeHeroData(object obj)
        {
            SCExchangeHeroData sCExchangeHeroData = obj as SCExchangeHeroData;
            // as returns null both for a null payload and for one of another type, and both cases
            // raise the same InvalidCastException with no message text.
            if (sCExchangeHeroData == null)
            {
                throw new System.InvalidCastException();
            }
            HotSingleton<HeroExchangeModel>.Instance.OnSCGetExchangeHero(sCExchangeHeroData);
        }
        private void OnSCExchangeHeroInitData(object obj)
        {
            SCExchangeHeroInitData sCExchangeHeroInitData = obj as SCExchangeHeroInitData;
            if (sCExchangeHeroInitData == null)
            {
                throw new System.InvalidCastException();
            }
            HotSingleton<HeroExchangeModel>.Instance.OnSCHeroExchangeInitData(sCExchangeHeroInitData);
        }
        private void OnSCExchangeHeroUpdate(object obj)
        {
            SCExchangeHeroUpdate sCExchangeHeroUpdate = obj as SCExchangeHeroUpdate;
            if (sCExchangeHeroUpdate == null)
            {
                throw new System.InvalidCastException();
            }
            // The update is passed to the model as it arrived, with no error code checked on the
            // exchange path.
            HotSingleton<HeroExchangeModel>.Instance.OnSCHeroExchangeUpdateData(sCExchangeHeroUpdate);
        }
        private void OnSCGemSummonInit(object obj)
        {
            SCGemSummonInit sCGemSummonInit = obj as SCGemSummonInit;
            if (sCGemSummonInit == null)
            {
                throw new System.InvalidCastException();
            }
            HotSingleton<SummonGemsModel>.Instance.OnSCGemSummonInit(sCGemSummonInit);
        }
        private void OnSCGemSummonUpdate(object obj)
        {
            SCGemSummonUpdate sCGemSummonUpdate = obj as SCGemSummonUpdate;
            if (sCGemSummonUpdate == null)
            {
                throw new System.InvalidCastException();
            }
            HotSingleton<SummonGemsModel>.Instance.OnSCGemSummonUpdate(sCGemSummonUpdate);
        }
        private void OnSCGemSummon(object obj)
        {
            SCGemSummon sCGemSummon = obj as SCGemSummon;
            if (sCGemSummon == null)
            {
                throw new System.InvalidCastException();
            }
            // A nonzero errorCode, for example 3, is logged as "OnSCGemSummon errorCode: 3" and
            // the method returns, so SummonGemsModel receives only results whose errorCode is 0.
            if (sCGemSummon.errorCode != 0)
            {
                HotLogUtil.LogError($"OnSCGemSummon errorCode: {sCGemSummon.errorCode}");
                return;
            }
            HotSingleton<SummonGemsModel>.Instance.OnSCGemSummon(sCGemSummon);
        }
    }
}
