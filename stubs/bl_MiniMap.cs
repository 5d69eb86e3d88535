// Stand-in for the bl_MiniMap asset (outside Asset Store code): the object that the map follows.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
