/*
 * Moves this object to the target's current world position instantly.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public void TeleportToObj(Transform targetObj)
    {
        transform.position = targetObj.position;
    }
}
