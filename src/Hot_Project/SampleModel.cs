/*
 * A minimal singleton model: one ranking list field and a ranking handler whose body ignores its
 * message.
 */
using System.Collections.Generic;
using HotMsg;
using UnityEngine;

namespace Hot_Project
{
    //Sample模块的开始
    public class SampleModel : HotSingleton<SampleModel>
    {

        public List<HotMsg.DHumanRankingInfo> globalRankList = new List<HotMsg.DHumanRankingInfo>();


        public void SCGainRanking(HotMsg.SCGainRanking obj)
        {

        }
    }
}
