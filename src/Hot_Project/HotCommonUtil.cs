/*
 * Static helpers for the hot-update UI. They cover PlayerPrefs-backed choices (chat type and list
 * sort orders), pooled particle effects placed beside avatar images, alliance system messages
 * built from JSON, and chat text cleanup (line breaks, emoji codes, filtered words). They also
 * read limits and timings from config tables and wrap a few network, SDK and dialog calls. The
 * effect setters place their effect as a sibling of the given Image, not as its child. Each setter
 * first removes the siblings named "avatarEffect", which is the name ClearAvatarEffect searches
 * for before it returns objects to the pool. The class holds no instance state; the only shared
 * state is the PlayerPrefs keys in its static fields and the config tables read through their
 * static accessors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;
using msg;
using UnityEngine.UI;
using SuperScrollView;

namespace Hot_Project
{
    /// <summary>
    /// Every member is static, so the class is used without creating an instance.
    /// </summary>
    public class HotCommonUtil
    {
        /// <summary>
        /// PlayerPrefs key for the hero sort choice, stored as the enum's name string by
        /// SetHeroListSortType and read back by GetHeroListSortType.
        /// </summary>
        static string saveHeroListTypeName = "SaveHeroListType";
        /// <summary>
        /// PlayerPrefs key for the troop sort choice, stored as the enum's name string by
        /// SetTroopListSortType.
        /// </summary>
        static string saveTroopListTypeName = "SaveTroopListType";
        /// <summary>
        /// PlayerPrefs key holding the last chosen chat type as an int.
        /// </summary>
        static string PreChatType = "chat_type";

        /// <summary>
        /// Reads the stored chat type, which defaults to 1 when nothing was saved. It returns 1 for
        /// any player without a league, whatever was saved, and leaves the saved value unchanged.
        /// </summary>
        public static int GetPreChatType()
        {
            int type = PlayerPrefs.GetInt(PreChatType, 1);
            if (!Singleton<AllianceModel>.Instance.HasLeague)
            {
                type = 1;
            }
            return type;
        }

        /// <summary>
        /// Stores the value without any range check; the league override happens only when the
        /// value is read in GetPreChatType.
        /// </summary>
        public static void SetPreChatType(int type)
        {
            PlayerPrefs.SetInt(PreChatType, type);
        }

        /// <summary>
        /// Fallback multiplier used by SetHeroFrameEffect when its defaultvalue argument is zero or
        /// negative.
        /// </summary>
        static float defaultScale = 15f;
        /// <summary>
        /// Walks the ConfRaidRank rows from last to first and returns the 1-based position of the
        /// first row whose min is at or below medalNum, so the rows must be in ascending min order.
        /// Example: with mins 0, 100 and 300 and medalNum 150, the 300 row fails, the 100 row
        /// matches at i = 1, and the level is 3 - 1 = 2. Below every min, or with an empty table,
        /// the result stays 1.
        /// </summary>
        public static int CalculateMedalLv(int medalNum)
        {
            int lv = 1;
            List<ConfRaidRank> list = ConfRaidRank.array;
            for (int i = 0; i < list.Count; i++)
            {
                if (medalNum >= list[list.Count - 1 - i].min)
                {
                    return lv = list.Count - i;
                }
            }
            return lv;
        }

        /// <summary>
        /// Cuts oldStr to its first maxLength characters and appends endWith only when a cut
        /// happened. Null or empty input comes back unchanged before maxLength is checked;
        /// otherwise a maxLength below 1 throws. Example: "abcdef", 4, "..." gives "abcd...";
        /// "abc", 4, "..." gives "abc". The suffix makes a cut result longer than maxLength.
        /// </summary>
        public static string StringTruncat(string oldStr, int maxLength, string endWith)
        {
            if (string.IsNullOrEmpty(oldStr))
            {
                return oldStr;
            }
            if (maxLength < 1)
            {
                throw new Exception("string length must > [0] ");
            }

            if (oldStr.Length > maxLength)
            {
                string fixStr = oldStr.Substring(0, maxLength);
                if (string.IsNullOrEmpty(endWith))
                {
                    return fixStr;
                }
                else
                {
                    return fixStr + endWith;
                }
            }
            return oldStr;
        }

        /// <summary>
        /// Removes any "avatarEffect" sibling, undoing its particle scale first, then takes
        /// effectName from the pool on the given layer, parents it and multiplies its particles by
        /// scale. Unlike the int SetAvatarEffect, this does not set position, sorting order or
        /// active state after parenting.
        /// </summary>
        public static void SetHeroEffect(Image bgRoot, string effectName, int layer, float scale)
        {
            ClearAvatarEffect(bgRoot, true);
            GameObject effObj = PoolInstantiater.GetPoolObject(effectName, Vector3.zero, true, true, (int)1, true, layer, (List<UnityEngine.Object>)null);
            // A null pool result is treated as a missing effect: a warning is logged and nothing
            // is attached.
            if (effObj == null)
            {
                HotLogUtil.LogWarning(effectName + " not fount,please check the table confHeadPhotoEffect");
                return;
            }
            effObj.name = "avatarEffect";
            // This effect is parented next to bgRoot under the same parent, so ClearAvatarEffect
            // finds it by the "avatarEffect" name.
            effObj.transform.SetParent(bgRoot.transform.parent, false);
            // The particle values are multiplied rather than set. For this reason
            // ClearAvatarEffect with resetScale true divides them back out before the object
            // returns to the pool.
            ScaleParticleSystem(effObj, scale);
        }

        /// <summary>
        /// Shows the alliance confirm window with one OK button, which runs the OK callback.
        /// </summary>
        public static void ShowAllianceTwiceNotarizeOneOK(
           string title, string desc, string OKId = "UI_Window_HeroLevelUpResult_04",
           Action OK = null)
        {
            // The title and desc strings pass straight into the window parameters. OKId defaults
            // to the same language key used for OK buttons in ReSdkLogin and ShowMineErrorTip.
            WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param()
            {
                TitleID = title,
                InfoID = desc,
                OKID = OKId,
                NotarizeAc = OK,
                OpenType = OpenAllianceTwiceNotarizeType.OneOKButton,
            }, null);
        }

        /// <summary>
        /// Extracts the effect id packed inside avatarInfo and passes it to the int overload. A
        /// null bgRoot logs an error and returns null before anything else is read.
        /// </summary>
        public static GameObject SetAvatarEffect(Image bgRoot, long avatarInfo, int layer, float scale)
        {
            if (bgRoot == null)
            {
                HotLogUtil.LogError("avatar effect parent cannot be null");
                return null;
            }

            // Shifting left by 32 and then arithmetically right by 56 keeps bits 24 to 31 of the
            // long, sign-extended from bit 31. Example: 0x05000000 gives 5, while 0x80000000 gives
            // -128.
            int effectId = (int)(avatarInfo << 32 >> 56);

            // When the HotApplicationModel switch is on, the id becomes 0, which the int overload
            // treats as no effect, so it only clears.
            if (HotSingleton<HotApplicationModel>.Instance.HeroEvolutionEffectSwitch)
            {
                effectId = 0;
            }
            return SetAvatarEffect(bgRoot, effectId, layer, scale);
        }

        /// <summary>
        /// Always clears any existing "avatarEffect" sibling first, then returns null for id 0, for
        /// an id with no ConfHeadPhotoEffect row, or for an empty effect name. Passing 0 is
        /// therefore the way to just remove the effect. On success the returned object sits beside
        /// bgRoot, centered, sorted above bgRoot's canvas, scaled and active.
        /// </summary>
        public static GameObject SetAvatarEffect(Image bgRoot, int effectId, int layer, float scale)
        {
            // resetScale is false here, so the removed effect goes back to the pool with whatever
            // particle scale it carried.
            ClearAvatarEffect(bgRoot);

            if (effectId == 0)
            {
                return null;
            }

            ConfHeadPhotoEffect effConf = ConfHeadPhotoEffect.Get(effectId);
            string effName = string.Empty;
            if (effConf != null)
            {
                effName = effConf.effectName;
            }
            if (string.IsNullOrEmpty(effName))
            {
                return null;
            }
            GameObject effObj = PoolInstantiater.GetPoolObject(effName, Vector3.zero, true, true, (int)1, true, layer, (List<UnityEngine.Object>)null);
            if (effObj == null)
            {
                LogUtil.LogWarning(effName + " not fount,please check the table confHeadPhotoEffect");
                return null;
            }
            // Widens the clip bounds on the effect's particle materials before it is placed.
            ClearParticleRange(effObj);
            effObj.name = "avatarEffect";
            effObj.transform.SetParent(bgRoot.transform.parent, false);
            effObj.transform.localPosition = Vector3.zero;
            var effTemp = UnityUtil.TouchComponent<EffectObject>(effObj);
            // With no canvas, the UI sorting-layer enum value is used. Otherwise the value is one
            // above the canvas sortingOrder, so a canvas at 10 gives 11 and the particles draw
            // over the image.
            int sortLayer = 0;
            if (bgRoot.canvas == null)
            {
                sortLayer = (int)SortingLayerEnum.UI;
            }
            else
            {
                sortLayer = bgRoot.canvas.sortingOrder + 1;
            }
            effTemp.setParticleSystemSortingLayerByActor2(sortLayer);
            // Only the root transform is scaled here; the particle module values are left as the
            // pool supplied them.
            effObj.transform.localScale = Vector3.one * scale;
            effObj.SetActive(true);
            return effObj;
        }

        /// <summary>
        /// Sets the four clip bounds to -100 and 100 on the material of every particle system below
        /// the object, inactive ones included, but only where the material has a _MinX property.
        /// Only _MinX is checked before all four values are written. Reading Renderer.material
        /// gives each renderer its own material instance, so a shared material asset is not
        /// changed.
        /// </summary>
        public static void ClearParticleRange(GameObject gameObject)
        {
            var minX = -100f;
            var minY = -100f;
            var maxX = 100f;
            var maxY = 100f;
            var partilcles = gameObject.GetComponentsInChildren<ParticleSystem>(true);

            foreach (var particle in partilcles)
            {
                var mat = particle.GetComponent<Renderer>().material;
                if (mat.HasProperty("_MinX"))
                {
                    mat.SetFloat("_MinX", minX);
                    mat.SetFloat("_MaxX", maxX);
                    mat.SetFloat("_MinY", minY);
                    mat.SetFloat("_MaxY", maxY);
                }
            }
        }

        /// <summary>
        /// Places a pooled effect named "HeroFrameEffect" beside bgRoot, 8 units above its center
        /// and sorted above its canvas the same way as SetAvatarEffect. It then scales the effect's
        /// first child and that child's direct children by scale times defaultvalue. Because of its
        /// name, ClearAvatarEffect does not remove it. Example: scale 2 with defaultvalue 0 falls
        /// back to 15, so those children get scale 30.
        /// </summary>
        public static void SetHeroFrameEffect(Image bgRoot, string effectName, int layer, float scale, float defaultvalue = 0f)
        {
            if (defaultvalue <= 0)
            {
                defaultvalue = defaultScale;
            }
            // This clears "avatarEffect" siblings with their scale undone; it does not look for an
            // earlier "HeroFrameEffect".
            ClearAvatarEffect(bgRoot, true);
            GameObject effObj = PoolInstantiater.GetPoolObject(effectName, Vector3.zero, true, true, (int)1, true, layer, (List<UnityEngine.Object>)null);
            if (effObj == null)
            {
                LogUtil.LogWarning(effectName + " not fount,please check the table confHeadPhotoEffect");
                return;
            }
            effObj.name = "HeroFrameEffect";
            effObj.transform.SetParent(bgRoot.transform.parent, false);
            effObj.transform.localPosition = Vector3.up * 8f;
            effObj.transform.localScale = Vector3.one;
            var effTemp = UnityUtil.TouchComponent<EffectObject>(effObj);
            int sortLayer = 0;
            if (bgRoot.canvas == null)
            {
                sortLayer = (int)SortingLayerEnum.UI;
            }
            else
            {
                sortLayer = bgRoot.canvas.sortingOrder + 1;
            }
            effTemp.setParticleSystemSortingLayerByActor2(sortLayer);
            // SetScale assigns values rather than multiplying them, so the final child scale is
            // scale * defaultvalue whatever the pooled object carried before.
            SetScale(effObj.transform, 1f);
            SetScale(effObj.transform, scale * defaultvalue);
            effObj.SetActive(true);
        }

        /// <summary>
        /// Assigns one uniform scale to the first child of trans and to each direct child of that
        /// first child; trans itself and deeper descendants keep their scale. trans must have at
        /// least one child, or GetChild(0) throws.
        /// </summary>
        private static void SetScale(Transform trans, float scale)
        {
            var childCount = trans.GetChild(0).childCount;
            trans.GetChild(0).localScale = Vector3.one * scale;
            for (int i = 0; i < childCount; i++)
            {
                trans.GetChild(0).GetChild(i).localScale = Vector3.one * scale;
            }
        }

        /// <summary>
        /// For every ParticleSystem under gameObj, inactive ones included, multiplies the constant
        /// part of start size, start speed and start rotation, per axis when the 3D option is on,
        /// plus the object's local scale. Only the constant field of each MinMaxCurve changes, so
        /// curve modes keep their shape. Calling with s and then 1/s brings the constants back, up
        /// to float rounding.
        /// </summary>
        public static void ScaleParticleSystem(GameObject gameObj, float scale)
        {
            bool is3AttriM = false;
            int i = 0;
            ParticleSystem[] coms = gameObj.GetComponentsInChildren<ParticleSystem>(true);
            for (int length = coms.Length; i < length; i++)
            {
                ParticleSystem com = coms[i];
                if (!(com == null))
                {
                    is3AttriM = true;
                    var mainModule = com.main;
                    // Each MainModule curve is a struct copy, so each changed copy is assigned
                    // back to the module to take effect.
                    if (mainModule.startSize3D)
                    {
                        var size3DX = mainModule.startSizeX;
                        size3DX.constant *= scale;
                        mainModule.startSizeX = size3DX;

                        var size3DY = mainModule.startSizeY;
                        size3DY.constant *= scale;
                        mainModule.startSizeY = size3DY;

                        var size3DZ = mainModule.startSizeZ;
                        size3DZ.constant *= scale;
                        mainModule.startSizeZ = size3DZ;
                    }
                    else
                    {
                        var size3M = mainModule.startSize;
                        size3M.constant *= scale;
                        mainModule.startSize = size3M;
                    }

                    // Start speed is scaled in every case, whatever the size and rotation modes
                    // are.
                    var speedM = mainModule.startSpeed;
                    speedM.constant *= scale;
                    mainModule.startSpeed = speedM;

                    if (mainModule.startRotation3D)
                    {
                        var startRotationX = mainModule.startRotationX;
                        startRotationX.constant *= scale;
                        mainModule.startRotationX = startRotationX;

                        var startRotationY = mainModule.startRotationY;
                        startRotationY.constant *= scale;
                        mainModule.startRotationY = startRotationY;

                        var startRotationZ = mainModule.startRotationZ;
                        startRotationZ.constant *= scale;
                        mainModule.startRotationZ = startRotationZ;
                    }
                    else
                    {
                        var rotationM = mainModule.startRotation;
                        rotationM.constant *= scale;
                        mainModule.startRotation = rotationM;
                    }
                    // Each particle object's own transform scale is multiplied as well as its
                    // module values.
                    com.transform.localScale *= scale;
                }
            }
        }

        /// <summary>
        /// Returns every sibling of bgRoot named "avatarEffect" to the pool. Unity's bool check
        /// skips a null or destroyed bgRoot. The loop counts down from the last child, so an
        /// unspawn that detaches a child does not shift the indexes still to be visited.
        /// </summary>
        public static void ClearAvatarEffect(Image bgRoot, bool resetScale = false)
        {
            if (bgRoot)
            {
                for (int i = bgRoot.transform.parent.childCount - 1; i >= 0; i--)
                {
                    var child = bgRoot.transform.parent.GetChild(i);
                    if (child.name.Equals("avatarEffect"))
                    {
                        if (resetScale)
                        {
                            // The first child's x scale is taken as the factor applied earlier,
                            // and its inverse is passed on; an x scale of 2 becomes a factor of
                            // 0.5. This reads GetChild(0), so the effect must have a child.
                            ScaleParticleSystem(child.gameObject, 1f / child.GetChild(0).localScale.x);
                        }
                        PoolInstantiater.UnSpawn(true, child.gameObject, null, false);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a CSClearRedPoint request carrying type and hands it to Functions.Net.Send; no
        /// reply is awaited here.
        /// </summary>
        public static void ClearRedPoint(int type)
        {
            msg.CSClearRedPoint req = new msg.CSClearRedPoint();
            req.type = type;
            Functions.Net.Send(req, false);
        }

        /// <summary>
        /// Parses jsonstr, reads its "type" and optional "params" array, and builds localized text
        /// from the ConfAllianceNotice row for that type. For TitanAttacker and WarAttacker, one
        /// ranked name-and-damage line per param is appended after the notice text. Any other type
        /// passes up to three params as format arguments. Empty input gives "", and JSON that
        /// LitJson cannot parse throws.
        /// </summary>
        public static string CreateAllianceChatSysMsg(string jsonstr, bool br = false)
        {
            string content = "";
            if (string.IsNullOrEmpty(jsonstr))
            {
                return content;
            }
            List<string> datas = new List<string>();
            JsonData jsonsys = JsonMapper.ToObject(jsonstr);
            string systype = jsonsys["type"].ToString();
            if (jsonsys.Keys.Contains("params"))
            {
                // The two attacker types keep each element as JSON text so it can be parsed again
                // for its name and damage fields. Other types use ToString, which gives the plain
                // value for string elements.
                for (int i = 0; i < jsonsys["params"].Count; i++)
                {
                    if (systype == "TitanAttacker")
                    {
                        datas.Add(jsonsys["params"][i].ToJson());
                    }
                    else if (systype == "WarAttacker")
                    {
                        datas.Add(jsonsys["params"][i].ToJson());
                    }
                    else
                    {
                        datas.Add(jsonsys["params"][i].ToString());
                    }
                }
            }
            // With br false, the attacker lines are joined to the notice with no separator.
            string lg = "<br>";
            if (!br)
            {
                lg = "";
            }
            if (systype == "TitanAttacker")
            {
                HotLogUtil.Log("---------------");
                if (ConfAllianceNotice.Get(systype) != null)
                {
                    content = LanguageManager.Instance.GetLanguageText(ConfAllianceNotice.Get(systype).notice);
                    for (int i = 0; i < datas.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(datas[i]))
                        {
                            JsonData jsondata = JsonMapper.ToObject(datas[i]);
                            string userName = jsondata["name"].ToString();
                            string damage = jsondata["damage"].ToString();
                            // The rank is the 1-based index into params, and size and style tags
                            // are stripped from the name. Example: params
                            // [{"name":"A","damage":500}] adds one line formatted with 1, "A" and
                            // "500".
                            content += lg + LanguageManager.Instance.GetLanguageText(
                                "alliance_notice_damage_007",
                                i + 1, FilterFontSizeTag(userName), damage);
                        }
                    }
                }
            }
            else if (systype == "WarAttacker")
            {
                if (ConfAllianceNotice.Get(systype) != null)
                {
                    content = LanguageManager.Instance.GetLanguageText(ConfAllianceNotice.Get(systype).notice);
                    for (int i = 0; i < datas.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(datas[i]))
                        {
                            JsonData jsondata = JsonMapper.ToObject(datas[i]);
                            // Empty objects are skipped, but they still use up a rank because the
                            // rank comes from i. Example: with params [{}, {...}] the real entry
                            // is shown as rank 2.
                            if (jsondata.Count > 0)
                            {
                                string userName = jsondata["name"].ToString();
                                string damage = jsondata["damage"].ToString();
                                content += lg + LanguageManager.Instance.GetLanguageText(
                                    "alliance_notice_damage_007",
                                    i + 1, FilterFontSizeTag(userName), damage);
                            }
                        }

                    }
                }
            }
            else
            {
                // For the general branch, an unknown type returns "" before any param is touched.
                if (ConfAllianceNotice.Get(systype) == null)
                {
                    return content;
                }
                for (int i = 0; i < datas.Count; i++)
                {
                    // Each param is cleaned of size and style markup before it becomes a format
                    // argument.
                    datas[i] = FilterFontSizeTag(datas[i]);
                }
                // Only 0 to 3 params are handled; with four or more no branch matches and content
                // stays "".
                if (datas.Count == 0)
                {
                    content = LanguageManager.Instance.GetLanguageText(ConfAllianceNotice.Get(systype).notice);
                }
                else if (datas.Count == 1)
                {
                    content = LanguageManager.Instance.GetLanguageText(ConfAllianceNotice.Get(systype).notice, datas[0]);
                }
                else if (datas.Count == 2)
                {
                    content = LanguageManager.Instance.GetLanguageText(ConfAllianceNotice.Get(systype).notice, datas[0], datas[1]);
                }
                else if (datas.Count == 3)
                {
                    content = LanguageManager.Instance.GetLanguageText(ConfAllianceNotice.Get(systype).notice, datas[0], datas[1], datas[2]);
                }
            }

            return content;

        }

        /// <summary>
        /// Returns the drop animation time for 3, 4 or 5 star items from the matching ConfConstants
        /// row, parsed with the project's fixed number style and culture. A missing row leaves the
        /// 0.5 default, any other star value gives 0, and a row value that cannot be parsed throws.
        /// </summary>
        public static float GetDropAniTime(int star)
        {
            float time = 0.5f;
            if (star == (int)ItemStarType.StarType_3)
            {
                if (ConfConstants.Get("DROP_ITEM_TIME_3_STAR") != null)
                {
                    time = float.Parse(ConfConstants.Get("DROP_ITEM_TIME_3_STAR").value, GlobalConstants.styleF, GlobalConstants.cultureF);
                }
            }
            else if (star == (int)ItemStarType.StarType_4)
            {
                if (ConfConstants.Get("DROP_ITEM_TIME_4_STAR") != null)
                {
                    time = float.Parse(ConfConstants.Get("DROP_ITEM_TIME_4_STAR").value, GlobalConstants.styleF, GlobalConstants.cultureF);
                }
            }
            else if (star == (int)ItemStarType.StarType_5)
            {
                if (ConfConstants.Get("DROP_ITEM_TIME_5_STAR") != null)
                {
                    time = float.Parse(ConfConstants.Get("DROP_ITEM_TIME_5_STAR").value, GlobalConstants.styleF, GlobalConstants.cultureF);
                }
            }
            else
            {
                time = 0f;
            }
            return time;
        }

        /// <summary>
        /// Star 3 and star 4 get their own sound ids; every other value, including 5 and unknown
        /// stars, falls through to the last id.
        /// </summary>
        public static int GetItemStarSound(int star)
        {
            if (star == (int)ItemStarType.StarType_3)
            {
                return 2014;
            }
            else if (star == (int)ItemStarType.StarType_4)
            {
                return 2015;
            }
            else
            {
                return 2016;
            }
        }

        /// <summary>
        /// Shows a one-button dialog with the sign-in error texts. Its callback hides the dialog
        /// and then calls SDK login again, so login restarts only after the player confirms.
        /// </summary>
        public static void ReSdkLogin()
        {
            string title = LanguageManager.Instance.GetLanguageText("reconnect_message_sign_error");
            string info = LanguageManager.Instance.GetLanguageText("reconnect_message_sign_error_desc");
            string ok = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
            TipManager.Instance.Dialog(title, info, ok, () =>
            {
                TipManager.Instance.HideDialog();
                SDKManager.Instance.Login();

            }, false);
        }

        /// <summary>
        /// Replaces every occurrence of each ConfFilterWord entry with an equal-length run of
        /// asterisks, applying the words in table order to the text already masked. Example:
        /// filtering "bad" in "so bad" gives "so ***". Null or empty input returns "".
        /// </summary>
        public static string SentiWordsCheck(string content)
        {
            string newContent = "";
            if (string.IsNullOrEmpty(content))
            {
                return newContent;
            }
            newContent = content;            
            foreach (var item in ConfFilterWord.array)
            {
                if (newContent.Contains(item.word) && !string.IsNullOrEmpty(item.word))
                {
                    // The length counts UTF-16 chars, so a character outside the basic plane
                    // becomes two asterisks.
                    int wordLength = item.word.ToCharArray().Length;
                    string replace = "";
                    for (int i = 0; i < wordLength; i++)
                    {
                        replace += "*";
                    }
                    newContent = newContent.Replace(item.word, replace);
                }
            }
            return newContent;
        }
        /// <summary>
        /// Normalizes chat text. Each run of line breaks becomes one &lt;br&gt;, other whitespace
        /// runs become one space, emoji text codes become sprite codes, and the result is trimmed
        /// and masked by SentiWordsCheck. Line breaks must become &lt;br&gt; before \s+ runs, or
        /// they would be collapsed into spaces. Example: "hi\r\n\r\nyou  there" becomes
        /// "hi&lt;br&gt;you there".
        /// </summary>
        public static string RegexContent(string value)
        {
            string t = "";
            t = Regex.Replace(value, @"(\r\n)+", "<br>");
            t = Regex.Replace(t, @"\n+", "<br>");
            t = Regex.Replace(t, @"\r+", "<br>");
            t = Regex.Replace(t, @"\s+", " ");

            // Emoji codes are swapped after whitespace is collapsed, so a code is matched against
            // the already normalized text.
            foreach (var item in ConfEmoji.array)
            {
                if (t.Contains(item.imageTxt))
                {
                    t = t.Replace(item.imageTxt, item.spriteCode);
                }
            }
            // Input made only of line breaks collapses to a single <br>, which is cleared here so
            // that no empty line is sent.
            if (t == "<br>")
            {
                t = "";
            }
            t = t.Trim();
            return SentiWordsCheck(t);
        }

        /// <summary>
        /// 设置上阵英雄排序类型
        /// </summary>
        /// <param name="type"></param>
        public static void SetHeroListSortType(HeroListSortType type)
        {
            // Stores the enum name; any value other than Element or Name is saved as Power, so the
            // getter can always map the string back.
            if (type == HeroListSortType.Element)
            {
                PlayerPrefs.SetString(saveHeroListTypeName, HeroListSortType.Element.ToString());
            }
            else if (type == HeroListSortType.Name)
            {
                PlayerPrefs.SetString(saveHeroListTypeName, HeroListSortType.Name.ToString());
            }
            else
            {
                PlayerPrefs.SetString(saveHeroListTypeName, HeroListSortType.Power.ToString());
            }
        }

        /// <summary>
        /// 获取上阵英雄排序类型
        /// </summary>
        /// <returns></returns>
        public static HeroListSortType GetHeroListSortType()
        {
            // GetString returns "" for a missing key, so an unset or unknown value reads as Power.
            var typeStr = PlayerPrefs.GetString(saveHeroListTypeName);
            if (typeStr == "Element")
            {
                return HeroListSortType.Element;
            }
            else if (typeStr == "Name")
            {
                return HeroListSortType.Name;
            }
            return HeroListSortType.Power;
        }

        /// <summary>
        /// 设置雇佣兵排序类型
        /// </summary>
        /// <param name="type"></param>
        public static void SetTroopListSortType(TroopListSortType type)
        {
            // Anything other than Element is stored as Rarity, matching the getter's fallback.
            if (type == TroopListSortType.Element)
            {
                PlayerPrefs.SetString(saveTroopListTypeName, TroopListSortType.Element.ToString());

            }
            else
            {
                PlayerPrefs.SetString(saveTroopListTypeName, TroopListSortType.Rarity.ToString());
            }
        }

        /// <summary>
        /// 获取雇佣兵排序类型
        /// </summary>
        /// <returns></returns>
        public static TroopListSortType GetTroopListSortType()
        {
            var typeStr = PlayerPrefs.GetString(saveTroopListTypeName);
            if (typeStr == "Element")
            {
                return TroopListSortType.Element;
            }

            return TroopListSortType.Rarity;
        }

        /// <summary>
        /// 设置神器排序类型
        /// </summary>
        /// <param name="type"></param>
        public static void SetArtifactSortType(string saveArtifactListTypeName, ArtifactSortType type)
        {
            // Same scheme as the hero sort, but the caller supplies the PlayerPrefs key, so
            // separate artifact lists keep separate choices.
            if (type == ArtifactSortType.Element)
            {
                PlayerPrefs.SetString(saveArtifactListTypeName, ArtifactSortType.Element.ToString());
            }
            else if (type == ArtifactSortType.Name)
            {
                PlayerPrefs.SetString(saveArtifactListTypeName, ArtifactSortType.Name.ToString());
            }
            else
            {
                PlayerPrefs.SetString(saveArtifactListTypeName, ArtifactSortType.Power.ToString());
            }
        }

        /// <summary>
        /// 获取神器排序类型
        /// </summary>
        /// <returns></returns>
        public static ArtifactSortType GetArtifactSortType(string saveArtifactListTypeName)
        {
            // Must be given the same key that was passed to SetArtifactSortType; an unset key or
            // unknown string reads as Power.
            var typeStr = PlayerPrefs.GetString(saveArtifactListTypeName);
            if (typeStr == "Element")
            {
                return ArtifactSortType.Element;
            }
            else if (typeStr == "Name")
            {
                return ArtifactSortType.Name;
            }
            return ArtifactSortType.Power;
        }

        /// <summary>
        /// 获取超长列表视口坐标范围控制值
        /// </summary>
        /// <returns></returns>
        public static LoopListViewInitParam GetSuperListViewInitParam()
        {
            LoopListViewInitParam initParam = new LoopListViewInitParam();
            // Both ends of the list use the same pair of values, with each recycle distance 100
            // larger than the matching new-item distance.
            initParam.mDistanceForRecycle0 = 400f;
            initParam.mDistanceForNew0 = 300f;
            initParam.mDistanceForRecycle1 = 400f;
            initParam.mDistanceForNew1 = 300f;
            return initParam;
        }

        /// <summary>
        /// 格式化排名
        /// </summary>
        /// <param name="rank"></param>
        public static string SetGlobalRankFormat(int rank)
        {
            // Rank 0 shows as "-"; any other value, negatives included, is printed as a number
            // inside the raids_rank_panel_desc_004 text.
            string rankStr = "-";
            if (rank != 0)
            {
                rankStr = rank.ToString();
            }

            rankStr = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_004", rankStr);
            return rankStr;
        }
        /// <summary>
        /// 通过html格式获取颜色
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Color GetColorFromHtml(string value)
        {
            Color color = Color.white;
            // Accepts the HTML color forms that ColorUtility understands, such as "#RRGGBB",
            // "#RRGGBBAA" or named colors.
            ColorUtility.TryParseHtmlString(value, out color);
            return color;
        }

        public static string GettOSStreamingAssetsPath()
        {
            return Application.streamingAssetsPath;
        }

        public static string GettOSPersistentDataPath()
        {
            return Application.persistentDataPath;
        }

        public static string GetOSDataPath()
        {
            return Application.dataPath;
        }

        public static string GetOSFilePath(string filePath)
        {
            // Returns filePath unchanged.
            return filePath;
        }

        public static int CreateRandSeed()
        {
            // Hashes the text of a fresh GUID, giving a seed that differs from call to call
            // without using the clock.
            return Guid.NewGuid().ToString().GetHashCode();
        }

        /// <summary>
        /// Builds an order number from the local time text, a random number in 1000 to 9999 and a
        /// random number in 10 to 98. Both random numbers come from generators seeded from one GUID
        /// hash (seed and seed - 1). The two appended parts therefore always add exactly four and
        /// then two digits after the time text.
        /// </summary>
        public static string CreateOrderNo()
        {
            string strTime = DateTime.Now.ToString("yyMMddHHmmssms");
            var seed = CreateRandSeed();
            int result = new System.Random(seed).Next(1000, 10000);
            string strResult = strTime + result.ToString();

            result = new System.Random(seed - 1).Next(10, 99);
            strResult = strResult + result.ToString();
            return strResult;
        }
        /// <summary>
        /// 从SDK获取语言
        /// </summary>
        /// <returns></returns>
        public static string GetLanguageFromSDK()
        {
            // Maps the SDK language code through ConfLanguageMapping to its serverId. It falls
            // back to "en" when the SDK returns nothing or the code has no row.
            string sdkLanguage = SDKManager.Instance.GetLanguage();
            string sLanguage = "en";
            if (!string.IsNullOrEmpty(sdkLanguage) && ConfLanguageMapping.Get(sdkLanguage) != null)
            {
                sLanguage = ConfLanguageMapping.Get(sdkLanguage).serverId;
            }

            return sLanguage;
        }
        /// <summary>
        /// 获取安全区
        /// </summary>
        /// <returns></returns>
        public static Vector2 GetSafeAreaValue()
        {
            // Stays (0, 0) unless the SDK reports IsDriftScreen. In that case the SafeArea text is
            // split on '&', and its first two parts become x and y. float.Parse here has no
            // culture argument, so the device culture decides the decimal separator.
            var area = new Vector2(0, 0);
            if (SDKManager.Instance.IsDriftScreen)
            {
                string[] strs = SDKManager.Instance.SafeArea().Split('&');
                area = new Vector2(float.Parse(strs[0]), float.Parse(strs[1]));
            }
            return area;
        }

        /// <summary>
        /// 根据版本号获取版本值
        /// </summary>
        /// <param name="version"></param>
        public static long GetClientVersion(string version)
        {
            // Zero-pads each dotted part to three digits and joins the parts into one number, so
            // versions with the same number of parts compare numerically. Example: "1.2.30"
            // becomes "001002030", which is 1002030. A non-numeric part throws FormatException.
            var sb = new StringBuilder();
            var pullInfo = version.Split('.');
            foreach (var i in pullInfo)
            {
                sb.Append(string.Format("{0:D3}", int.Parse(i)));
            }
            return long.Parse(sb.ToString());
        }

        /// <summary>
        /// 根据队伍英雄id算出队伍战力
        /// </summary>
        /// <param name="matchHeroes"></param>
        /// <returns></returns>
        public static int GetTeamPowerByHeros(List<DMatchHero> matchHeroes)
        {
            // Builds a HeroData from each match entry and adds its FightNum. It also adds the
            // carried troop's TeamPower when there is a troop and troopSn is above 5, and the
            // carried artifact's Power when there is one. A null list gives 0.
            var power = 0;

            if (matchHeroes == null)
            {
                return 0;
            }

            foreach (var team in matchHeroes)
            {
                HeroData hero = new HeroData();
                hero.InitData(team.hero, team.troopSn, team.troopLevel, team.troopGrade, team.equipmentSn, team.equipmentLevel, team.equipmentRank);
                power += hero.FightNum;
                if (hero.carryTroop != null && team.troopSn > 5)
                {
                    power += hero.carryTroop.TeamPower;
                }
                if (hero.carryArtifact != null)
                {
                    power += hero.carryArtifact.Power;
                }
            }

            return power;
        }

        /// <summary>
        /// 采矿错误码
        /// </summary>
        /// <param name="errorCode"></param>
        public static void ShowMineErrorTip(int errorCode)
        {
            // Turns a mine error code into feedback. Codes 101 and 102 show a dialog whose OK and
            // close both hide it and the mine operate window, send the hide notification and
            // reload the current mine list page. Code 203 shows nothing, and 204, 205 and 207 show
            // short error tips. Codes 201, 202, 206, 210 and any unlisted code fall through to the
            // shared dialog; for an unlisted code its message is empty.
            string tip = "";
            if (errorCode == 101 || errorCode == 102)
            {
                // 挖完了（联盟被删除&矿里没东西）
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_entrance_title"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_msghint_mine_deleted"),
                    OpenType = OpenTwiceNotarizeType.OneOKButton,
                    OKID = "UI_Window_HeroLevelUpResult_04",
                    OK = () =>
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        WindowManager.HideWindow(WindowID.Window_Minewar_Operate);
                        NotificationManager.Instance.Notify("ApplicationCMD_HIDE_MINE_OPERATE");
                        Singleton<MineBattleModel>.Instance.RequestMineInfo(Singleton<MineBattleModel>.Instance.mineListCurPage, false, true, false);
                    },
                    CloseAc = () =>
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        WindowManager.HideWindow(WindowID.Window_Minewar_Operate);
                        NotificationManager.Instance.Notify("ApplicationCMD_HIDE_MINE_OPERATE");
                        Singleton<MineBattleModel>.Instance.RequestMineInfo(Singleton<MineBattleModel>.Instance.mineListCurPage, false, true, false);
                    }
                }, null);
                return;

            }
            else if (errorCode == 201)
            {
                tip = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_msg_locked");
            }
            else if (errorCode == 202)
            {
                tip = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_msghint_myself");
            }
            else if (errorCode == 203)
            {
                return;
            }
            else if (errorCode == 204)
            {
                TipManager.Instance.ShowErrorTip("UI_Windows_Minewar_msghint_empty_hero");
                return;
            }
            else if (errorCode == 205)
            {
                TipManager.Instance.ShowErrorTip("UI_Windows_Minewar_msghint_defender_changed");
                return;
            }
            else if (errorCode == 206)
            {
                tip = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_msghint_protected");
            }
            else if (errorCode == 207)
            {
                TipManager.Instance.ShowErrorTip("UI_Windows_Minewar_msghint_myself");
                return;
            }
            else if (errorCode == 210)
            {
                //防守英雄改变
                tip = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_msghint_defender_changed");
            }
            // In the shared dialog, OK and close run the same steps, and neither of them reloads
            // the mine list.
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
            {
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_entrance_title"),
                InfoID = tip,
                OpenType = OpenTwiceNotarizeType.OneOKButton,
                OKID = "UI_Window_HeroLevelUpResult_04",
                OK = () =>
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    WindowManager.HideWindow(WindowID.Window_Minewar_Operate);
                    NotificationManager.Instance.Notify("ApplicationCMD_HIDE_MINE_OPERATE");
                },
                CloseAc = () =>
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    WindowManager.HideWindow(WindowID.Window_Minewar_Operate);
                    NotificationManager.Instance.Notify("ApplicationCMD_HIDE_MINE_OPERATE");
                }
            }, null);
        }

        /// <summary>
        /// 清除英雄背景光圈
        /// </summary>
        /// <param name="bgRoot"></param>
        /// <param name="resetScale">是否重置缩放比例</param>
        public static void ClearHeroItemEffect(Image bgRoot, bool resetScale = false)
        {
            // Returns every child of bgRoot's parent to the pool, with no name filter, after
            // setting each one's particle values to 1. It counts down from the last child for the
            // same reason as ClearAvatarEffect.
            if (bgRoot)
            {
                for (int i = bgRoot.transform.parent.childCount - 1; i >= 0; i--)
                {
                    var child = bgRoot.transform.parent.GetChild(i);
                    SetScaleParticleSystem(child.gameObject, 1);
                    PoolInstantiater.UnSpawn(true, child.gameObject, null, false);
                }
            }
        }

        /// <summary>
        /// Unlike ScaleParticleSystem, this assigns rather than multiplies. The start size, start
        /// speed and start rotation constants, and the local scale, all become exactly scale.
        /// Example: with scale 1, a start speed of 5 becomes 1.
        /// </summary>
        public static void SetScaleParticleSystem(GameObject gameObj, float scale)
        {
            ParticleSystem[] coms = gameObj.GetComponentsInChildren<ParticleSystem>(true);
            for (int length = coms.Length, i = 0; i < length; i++)
            {
                ParticleSystem com = coms[i];
                if (!(com == null))
                {
                    var mainModule = com.main;
                    if (mainModule.startSize3D)
                    {
                        var size3DX = mainModule.startSizeX;
                        size3DX.constant = scale;
                        mainModule.startSizeX = size3DX;

                        var size3DY = mainModule.startSizeY;
                        size3DY.constant = scale;
                        mainModule.startSizeY = size3DY;

                        var size3DZ = mainModule.startSizeZ;
                        size3DZ.constant = scale;
                        mainModule.startSizeZ = size3DZ;
                    }
                    else
                    {
                        var size3M = mainModule.startSize;
                        size3M.constant = scale;
                        mainModule.startSize = size3M;
                    }

                    var speedM = mainModule.startSpeed;
                    speedM.constant = scale;
                    mainModule.startSpeed = speedM;

                    if (mainModule.startRotation3D)
                    {
                        var startRotationX = mainModule.startRotationX;
                        startRotationX.constant = scale;
                        mainModule.startRotationX = startRotationX;

                        var startRotationY = mainModule.startRotationY;
                        startRotationY.constant = scale;
                        mainModule.startRotationY = startRotationY;

                        var startRotationZ = mainModule.startRotationZ;
                        startRotationZ.constant = scale;
                        mainModule.startRotationZ = startRotationZ;
                    }
                    else
                    {
                        var rotationM = mainModule.startRotation;
                        rotationM.constant = scale;
                        mainModule.startRotation = rotationM;
                    }

                    com.transform.localScale = Vector3.one * scale;
                }
            }
        }

        /// <summary>
        /// 获取视频广告结束时间(包括冷却时间/次数限制)
        /// </summary>
        /// <returns></returns>
        public static int GetRewardVideoEndTime()
        {
            // Returns the seconds left until the next reward video. That is the last watch time
            // (milliseconds divided by 1000) plus the interval, or the TimeHelper.GetCurDay24
            // value divided the same way once today's count reaches the limit, minus the current
            // timestamp. Example: last watch 1,000,000 ms with interval 300 gives 1300, and at
            // timestamp 1200 the result is 100. Zero or less means no wait remains.
            int time = (int)(PlayerModel.Instance.lastVideoAdverTime * 0.001) +
                       PlayerModel.Instance.rewardVideoIntervalTime;
            if (PlayerModel.Instance.rewardVideoNumDay >= PlayerModel.Instance.rewardVideoDailyLimit)
            {
                time = (int)(TimeHelper.GetCurDay24() * 0.001);
            }
            return time - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
        }

        /// <summary>
        /// 获取体力最大值
        /// </summary>
        /// <returns></returns>
        public static int GetMaxBTEnergy()
        {
            // Defaults to 10 when TOWER_ENERGY_MAX_NUM has no row; a row value that is not an
            // integer throws.
            int maxEnergy = 10;
            var constData = ConfConstants.Get("TOWER_ENERGY_MAX_NUM");
            if (constData != null)
            {
                maxEnergy = int.Parse(constData.value);
            }
            return maxEnergy;
        }

        /// <summary>
        /// 进化次数上线
        /// </summary>
        /// <param name="star"></param>
        /// <returns></returns>
        public static int GetMaxEvolve(int star)
        {
            // Only stars 4 and 5 have limit rows; any other star, or a missing row, gives 0.
            int maxEvolve = 0;
            ConfConstants evolveData = null;
            switch (star)
            {
                case 4:
                    evolveData = ConfConstants.Get("HERO_EVOLVE_MAX_NUM_4");
                    break;
                case 5:
                    evolveData = ConfConstants.Get("HERO_EVOLVE_MAX_NUM_5");
                    break;
            }
            if (evolveData != null)
            {
                maxEvolve = int.Parse(evolveData.value);
            }
            return maxEvolve;
        }

        /// <summary>
        /// Optionally turns each &lt;br&gt; into a space, then rewrites text carrying
        /// &lt;size=...&gt; or &lt;style=...&gt; tags to the captured text after the opening tag,
        /// and trims the result. Null or empty input is returned as is. The dot in these patterns
        /// does not match a newline, so each line is handled on its own.
        /// </summary>
        public static string FilterFontSizeTag(string content, bool filterBr = false)
        {
            if (string.IsNullOrEmpty(content))
            {
                return content;
            }
            string filtered = content;
            if (filterBr)
            {
                filtered = Regex.Replace(filtered, @"<br>", @" ");
            }
            filtered = Regex.Replace(filtered, @"<size=(.?)+\d+(.?)+>(.+)(</size>)?", "$3");
            filtered = Regex.Replace(filtered, @"<style=([\e\W\w]?)+>(.+)(</style>)?", "$2");
            return filtered.Trim();
        }

        /// <summary>
        /// Returns null for a null array. Otherwise it returns a new list sized to the array, in
        /// the same order and holding the same element references.
        /// </summary>
        public static List<T> ArrayToNewList<T>(T[] arr)
        {
            if (arr == null)
            {
                return null;
            }
            List<T> list = new List<T>(arr.Length);
            for (int i = 0; i < arr.Length; i++)
            {
                list.Add(arr[i]);
            }
            return list;
        }

        /// <summary>
        /// 获取月份
        /// </summary>
        /// <returns></returns>
        public static int GetCurMonth(long timeimeStamp)
        {
            // Returns the current UTC month, from 1 to 12.
            return DateTime.UtcNow.Month;
        }

        /// <summary>
        /// 返回是本年度的第几周
        /// </summary>
        /// <returns></returns>
        public static int GetWeekOfYear()    //返回是本年度的第几周
        {
            //求第几周，以周日为第一天，周六最后一天
            DateTime dt = DateTime.UtcNow;
            int getYear = dt.Year;
            //时间，获得周日为一周中第几天；
            int Today = Convert.ToInt32(dt.DayOfWeek);
            //减去这个天数，得到本周的周日；
            int weeknow = -1 * Today;

            //得到周日是第几天；
            int getday = dt.AddDays(weeknow).DayOfYear;
            int getSunYear = Convert.ToInt32(dt.AddDays(weeknow).Year);

            // The week number is the day-of-year of this week's Sunday divided by 7 and rounded
            // up, plus one. Example: for a day whose Sunday is day 7, 7 / 7 = 1 with no remainder,
            // so the result is 2. If that Sunday falls in the previous year, the result is 1.
            if (getYear == getSunYear)
            {
                int getweek = getday / 7;
                if (getday % 7 != 0)
                {
                    getweek++;
                }
                getweek++;
                return getweek;
            }
            return 1;

        }

        /// <summary>
        /// 获取无限之塔体力最大值
        /// </summary>
        /// <returns></returns>
        public static int GetMaxInfiniteEnergy()
        {
            // Works like GetMaxBTEnergy, using INFINITE_TOWER_ENERGY_MAX_NUM and a default of 5; a
            // non-integer row value throws.
            int maxEnergy = 5;
            var constData = ConfConstants.Get("INFINITE_TOWER_ENERGY_MAX_NUM");
            if (constData != null)
            {
                maxEnergy = int.Parse(constData.value);
            }
            return maxEnergy;
        }

    }

}
