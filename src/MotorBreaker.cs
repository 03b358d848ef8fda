using UnityEngine;

/// <summary>
/// Sets the leaking motor oil on fire; from then on leaked oil burns and released tires catch fire.
/// </summary>
public class MotorBreaker : MonoBehaviour
{
    private static MotorBreaker _instance;

    public static MotorBreaker instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MotorBreaker>();
            }
            return _instance;
        }
    }

    public bool Fireing;

    /// <summary>
    /// Only oil that leaks can burn, so nothing happens before the OilLeaker has started.
    /// </summary>
    public void IgniteFire()
    {
        if (Fireing || !OilLeaker.instance.Leaking)
        {
            return;
        }

        Fireing = true;
        OilLeaker.instance.FireOnOff = true;
        Car.instance.CarParticleManager.PlayOilFire(true);
    }
}
