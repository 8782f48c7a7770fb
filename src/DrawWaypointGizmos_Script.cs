/*
 * Draws a sphere of radius 1 in the editor at the position of this object and of every Transform
 * beneath it.
 */
using UnityEngine;

[System.Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour {
    public  DrawWaypointGizmos_Script() {
    }

    public void OnDrawGizmos() {
        Component[] components = gameObject.GetComponentsInChildren(typeof(Transform));
        for (int i = 0; i < components.Length; i++) {
            Gizmos.DrawSphere(((Transform)components[i]).position, 1f);
        }
    }
}
