/*
 * On a 2D joint break, unparents the connected body and disables its AiCarPartsBreaker, ignoring
 * any exception.
 */
using UnityEngine;

public class AiJointBreaker : MonoBehaviour
{
    void OnJointBreak2D(Joint2D brokenJoint)
    {
        try
        {
            brokenJoint.connectedBody.transform.parent = null;
            brokenJoint.connectedBody.GetComponent<AiCarPartsBreaker>().enabled = false;
        }
        catch
        { }
    }
}
