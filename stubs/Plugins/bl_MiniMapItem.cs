// Stand-in for the minimap plug-in's item (a renderer): DestroyItem takes the item off the minimap.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool immediate) => Destroy(this);
}
