/*
 * Registers screens with ScreenManager; InitController maps each screen ID to a screen type and
 * resource path through the generic RegistScreen helper.
 */
using UnityEngine;
using System;

namespace Hot_Project
{
    internal class HotScreenController
    {
        /// <summary>
        /// Đăng ký screen
        /// </summary>
        static void RegistScreen<T>(int screenId, string resourceId = null, AlignType align = AlignType.Screen) where T : IScreen
        {
            Type type = typeof(T);
            // The same resource ID fills two arguments, and the screen type's full name goes in
            // the last one.
            ScreenManager.RegistScreen<T>(screenId, resourceId, resourceId, align, true, type.FullName);
        }

        public static void InitController()
        {
            HotLogUtil.Log("HotScreenController InitController");
            RegistScreen<ScreenBattle>(ScreenID.Battle, "Battle/Screen_Battle");
            RegistScreen<Screen_QuestMapScript>(ScreenID.QuestMap, "QuestMap/Screen_QuestMap");
        }
    }
}
