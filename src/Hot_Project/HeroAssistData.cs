/*
 * Holds a hero's attack, defence and hit point numbers plus skill ids.
 */
using System.Collections.Generic;

namespace Hot_Project
{
    //英雄攻击数值
    public class HeroAssistData
    {
        public int atk;
        public int def;
        public int hp;
        public List<int> skillIds;
    }
}
