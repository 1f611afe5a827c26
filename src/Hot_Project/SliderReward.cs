/*
 * Pairs an icon name with a drop id for one reward slot. It resolves the sprite from the item icon
 * set and the bonus list from locally stored drop data. Each getter logs an error and returns null
 * when its lookup fails, and DropInfo does the same when the bonus list is empty.
 */
using System.Collections.Generic;
using msg;
using UnityEngine;

namespace Hot_Project
{
    public class SliderReward
    {
        public string iconName;
        public int dropId;
        public Sprite Icon
        {
            get
            {
                if (ReplaceAssetManager.LoadSprite(IconType.IconItem, iconName))
                {
                    return ReplaceAssetManager.LoadSprite(IconType.IconItem, iconName);
                }
                LogUtil.LogError("锦标赛活动图片没在Item图集里  名称==" + iconName);
                return null;
            }
        }
        public List<DBonus> DropInfo
        {
            get
            {
                if (HotGiftModel.GetDropInfoFromLocal(dropId) != null && HotGiftModel.GetDropInfoFromLocal(dropId).bonus.Count > 0)
                {
                    return HotGiftModel.GetDropInfoFromLocal(dropId).bonus;
                }
                LogUtil.LogError(string.Format("結點積分掉落客戶端讀不到 是不是配錯了  dropid==={0}", dropId));
                return null;
            }
        }
    }
}
