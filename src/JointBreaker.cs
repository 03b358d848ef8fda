using UnityEngine;

/// <summary>
/// Moves or releases the wheel joint of the tire with the given tag (front_tire / rear_tire).
/// </summary>
public class JointBreaker : MonoBehaviour
{
    private static JointBreaker _instance;

    public static JointBreaker instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<JointBreaker>();
            }
            return _instance;
        }
    }

    WheelJoint2D GetJoint(string tireTag)
    {
        foreach (WheelJoint2D joint in GetComponents<WheelJoint2D>())
        {
            if (joint.connectedBody != null && joint.connectedBody.CompareTag(tireTag))
            {
                return joint;
            }
        }
        return null;
    }

    public void TranslateJointAnchor(Vector2 anchor, string tireTag)
    {
        WheelJoint2D joint = GetJoint(tireTag);
        if (joint != null)
        {
            joint.anchor = anchor;
        }
    }

    /// <summary>
    /// The released wheel no longer drives the car; with both wheels gone the motor is dead.
    /// </summary>
    public void DisableJoint(string tireTag)
    {
        WheelJoint2D joint = GetJoint(tireTag);
        if (joint != null)
        {
            joint.enabled = false;
        }

        if (tireTag == "front_tire")
        {
            CarInfo.FrontTireAlive = false;
        }
        else if (tireTag == "rear_tire")
        {
            CarInfo.RearTireAlive = false;
        }
        CarInfo.CheckIsMotorAlive();
    }
}
