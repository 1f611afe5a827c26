/*
 * Copies a MatchItem's grid cell, world position, type and enhance values into read-only
 * properties. updateData takes the snapshot, so the properties hold defaults until it runs. Later
 * changes to the item show up only after it is called again.
 */
namespace Hot_Project
{
    using System;
    using UnityEngine;

    public class MatchFightData
    {
        private Vector2Int _gridPos;
        private Vector2 _pos;
        private int _type;
        private int enhanceAtk;
        private int enhanceAtkType;
        private SysModel sysModel;

        public Vector2 pos
        {
            get { return _pos; }
        }

        public Vector2Int gridPos
        {
            get { return _gridPos; }
        }

        public int type
        {
            get { return _type; }
        }

        [Obsolete("显示层的不用了")]
        public int EnhanceAtk
        {
            get { return enhanceAtk; }
        }

        public int EnhanceAtkType
        {
            get { return enhanceAtkType; }
        }

        public void updateData(MatchItem tmp)
        {
            if (sysModel == null)
            {
                sysModel = HotSingleton<SysModel>.Instance;
            }

            int x = tmp.OrderX;
            int y = tmp.OrderY;
            // gridPos uses the nested class, so it is null before the first updateData, and each
            // call builds a new object.
            _gridPos = new Vector2Int(x, y);
            _pos = new Vector2(tmp.WorldPos.x, tmp.WorldPos.y);
            _type = tmp._Type;
            enhanceAtk = tmp.EnhanceAtk;
            enhanceAtkType = tmp.EnhanceAtkType;
        }

        public class Vector2Int
        {
            public int x;
            public int y;

            public Vector2Int(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }
    }
}
