/*
 * Copies waves of exploded BattleGridItem objects into VanishGridItem values, keeping each wave's
 * order. Any superBoomedList on an item moves into superBoomListMap under that item's new
 * VanishGridItem. Both collections are built entirely in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hot_Project.BattleLogic
{
    public class VanishBoomSubEvent : VanishSubEvent
    {
        
        /// <summary>
        /// 每次爆炸收集的池子
        /// </summary>
        public List<List<VanishGridItem>> boomBoCiArr;
        /// <summary>
        /// 每个引爆宝石关联的宝石数据
        /// </summary>
        public Dictionary<VanishGridItem, List<VanishGridItem>> superBoomListMap;

        /// <summary>
        /// For example, waves of three items and one item give boomBoCiArr two lists, with counts 3
        /// and 1. If the first item of wave one had a superBoomedList of two, the map gains one
        /// entry holding two copies.
        /// </summary>
        public VanishBoomSubEvent(List<List<BattleGridItem>> boomBoCiArr):base(VanishSubEventType.Boom)
        {
            this.boomBoCiArr = new List<List<VanishGridItem>>(boomBoCiArr.Count);
            superBoomListMap = new Dictionary<VanishGridItem, List<VanishGridItem>>();

            for (int i = 0; i < boomBoCiArr.Count; i++)
            {
                List<BattleGridItem> boomBoci = boomBoCiArr[i];
                List<VanishGridItem> list = new List<VanishGridItem>(boomBoci.Count);

                for (int j = 0; j < boomBoci.Count; j++)
                {
                    BattleGridItem data = boomBoci[j];
                    VanishGridItem gridItem = new VanishGridItem(boomBoci[j]);

                    if (data.superBoomedList != null)
                    {
                        List<VanishGridItem> boomedList = new List<VanishGridItem>(data.superBoomedList.Count);
                        for (int k = 0; k < data.superBoomedList.Count; k++)
                        {
                            boomedList.Add(new VanishGridItem(data.superBoomedList[k]));
                        }

                        // The key is the new VanishGridItem, which has no Equals override, so
                        // lookups need this same instance.
                        superBoomListMap[gridItem] = boomedList;
                        // The source list is dropped after copying, so converting the same
                        // BattleGridItem again adds no map entry.
                        data.superBoomedList = null;
                    }
                    
                    list.Add(gridItem);
                }
                this.boomBoCiArr.Add(list);
            }

          
        }

    }

}
