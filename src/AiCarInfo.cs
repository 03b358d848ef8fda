using UnityEngine;

public class AiCarInfo : MonoBehaviour
{
    public bool isRearAir;       //The back wheel has passed from a mountain or something
    public bool isFrontAir;  //The front wheel has passed from a mountain or something
    public bool isBodyAir;        //The center of the body has passed from a mountain or something
    public bool isAir;           //Is hte main body of anthe car in the air

    public bool isScreeching;

    void Update()
    {
        // The car counts as airborne only when both wheels and the body are all off the ground.
        if (isRearAir && isFrontAir && isBodyAir)
        {
            isAir = true;
        }
        else
        {
            isAir = false;
        }
    }
}
