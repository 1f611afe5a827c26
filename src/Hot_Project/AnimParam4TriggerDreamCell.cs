/*
 * Waits for the item with unitId to exist and be a dream cell, polling once per frame for up to 10
 * seconds of scaled Time.time. Once the item qualifies, the optional skillDoEffect starts as its
 * own coroutine and the item is changed back to normal. On timeout, neither action happens.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project
{
    public class AnimParam4TriggerDreamCell : AnimParamBase
    {
        public int unitId;
        
        public AnimParamBase skillDoEffect;
        
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var item = HotSingleton<SysModel>.Instance.getItem(unitId);
            float startTime = Time.time; // 记录开始执行的时间

            // 等待直到找到目标物品或者操作超时
            while ((item == null || !item.IsDreamCell))
            {
                if (Time.time - startTime >= 10f) // 当前时间减去开始时间，如果大于等于10秒，则操作超时
                {
                    yield break; // 如果操作超时，退出函数
                }

                yield return null; // 等待下一帧继续执行
                item = HotSingleton<SysModel>.Instance.getItem(unitId);
            }
            
            if (item != null && item.IsDreamCell)
            {
                if (skillDoEffect != null)
                {
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(skillDoEffect.ExecuteAnim());
                }

                item.ChangeBackNormal();
            }
        }
    }
}
