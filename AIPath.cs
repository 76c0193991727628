/*
 * Draws the waypoint route in the Scene view, rebuilding the list from this object and its child
 * transforms on every gizmo pass and joining consecutive entries with lines in rayColor.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIPath")]
public class AIPath : MonoBehaviour
{
    public UnityScript.Lang.Array path = new UnityScript.Lang.Array();
    public Color rayColor = Color.white;

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = rayColor;
        UnityEngine.Object[] componentsInChildren = transform.GetComponentsInChildren(typeof(Transform));
        path.Clear();
        foreach (Transform path_item in componentsInChildren)
        {
            path.Add(path_item);
        }
        // The component list starts with this transform, and it is appended again here, so the
        // last line runs from the final child back to this object's position.
        foreach (Transform go in componentsInChildren)
        {
            if (go == transform)
            {
                path.Add(go);
            }
        }
        for (int i = 0; i < path.length; i++)
        {
            Transform currentPoint = path[i] as Transform;
            Vector3 worldPos = currentPoint.position;
            if (i > 0)
            {
                Transform prevPoint = path[i - 1] as Transform;
                Vector3 previousPos = prevPoint.position;
                Gizmos.DrawLine(previousPos, worldPos);
            }
        }
    }

    public virtual void Main()
    {
    }
}
