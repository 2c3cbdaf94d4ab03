/*
 * Draws a red wire box in the editor showing this block's width and the main camera's full view
 * height.
 */
using UnityEngine;

public class HESceneryBlock : MonoBehaviour
{
    public float width = 8.8f;

    void OnDrawGizmos()
    {
        Vector3 anchorCubeSize = new Vector3(width, 2.0f * Camera.main.orthographicSize, 1.0f);
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, anchorCubeSize);
    }
}
