/*
 * Static font skin names for battle numbers: one for each kind of value, as the trailing comments
 * mark, plus three skins named by colour.
 */
namespace Hot_Project.BattleLogic {
public class DamageUI {

    /// <summary>
    /// The fields are static and writable, so a change anywhere affects every later reader.
    /// </summary>
    public static string commonSkin = "putong_fnt";                 // 普通伤害
    public static string strickSkin = "baoji_fnt";                  // 暴击伤害
    public static string strengthSkin = "zengqiang_fnt";            // 增强伤害
    public static string weakSkin = "xueruo_fnt";                   // 减弱伤害
    public static string recoverSkin = "huixue_fnt";                // 回血显示
    public static string xueliangrSkin = "xueliang_fnt";            // 血量显示
    public static string missSkin = "purple_fnt";                   // 闪避伤害


    public static string ReadSkin = "Red_fnt";  // 红
    public static string BlueSkin = "Blue_fnt";   // 蓝
    public static string LightGreen = "lightgreen_fnt";  // 浅绿

}
}
