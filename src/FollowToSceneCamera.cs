/*
 * Each frame moves this object to camera_tf's world position, and does nothing until one is set.
 */
using UnityEngine;

public class FollowToSceneCamera : MonoBehaviour 
{
    public Transform camera_tf;

    void Update () 
    {
        if(camera_tf == null)
        {
            return;
        }
        transform.position = camera_tf.position;
	}
}
