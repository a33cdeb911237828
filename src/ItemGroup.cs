/*
 * MonoBehaviour exposing a Unity-serialized GameObject list that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class ItemGroup : MonoBehaviour
{
    public List<GameObject> childList = new List<GameObject>();
}
