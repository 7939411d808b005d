/*
 * An empty component whose only member is a Main that does nothing.
 */
using UnityEngine;
[System.Serializable]
public class adMob : MonoBehaviour {
    public virtual void Main (){}
}
