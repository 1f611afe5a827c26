// Stand-in for the Unity engine's materials (UnityEngine): a colour set by property id reads back by that id.

namespace UnityEngine
{
    public partial class Material
    {
        public void SetColor(int nameID, Color value) { props["#id" + nameID] = value; }
    }
}
