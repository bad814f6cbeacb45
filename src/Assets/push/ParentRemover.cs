/*
 * Each frame detaches this object's children to the scene root and gives each its own Rigidbody2D.
 */
using UnityEngine;

public class ParentRemover : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Detaching shifts later indices down, so one frame may skip some children; later frames
        // release them.
        for (int i = 0; i < transform.childCount; ++i)
        {
            var child = transform.GetChild(i);
            child.parent = null;
            child.gameObject.AddComponent<Rigidbody2D>();
        }
    }
}
