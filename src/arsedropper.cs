/*
 * Debug helper for testing a level. Awake requires an object named OilLeakPool carrying a
 * DynamicPool, activates the GUI and FPS objects, pushes the debug flags into the Car and GameInit
 * singletons, and can mark CarInfo's motor dead. Update then reacts to keys by adding to
 * CarInfo.metersTravelled and PlayerProgression.PacketCount, and to mouse clicks by placing
 * objects at the cursor. The click branches form one else-if chain, so at most one object appears
 * per frame and arse dropping takes precedence over oil and toolbox on a left click.
 */
using UnityEngine;


public class arsedropper : MonoBehaviour {
    Ray ray;
    RaycastHit hit;

    public bool CAR_DEBUG=true;
    public bool LEVEL_DEBUG=true;

    public bool DropSomeArses;
    public GameObject arseprefab;
    public bool DropOil;
    public GameObject oilballprefab;
    /// <summary>
    /// Filled in Awake from the OilLeakPool object; oil drops reuse its objects instead of
    /// instantiating.
    /// </summary>
    DynamicPool OilPool;
    [Space(4)]
    public bool DropToolBox;
    public GameObject toolboxprefab;


    [Space(4)]
    public GameObject GUI;
    public GameObject FPS;
    public GameObject FPS2;
    public GameObject DELAY;

    public bool MotorOFF;

    // Use this for initialization
    void Awake() {
        // Throws if no active object is named OilLeakPool, since GetComponent is called on the
        // Find result.
        OilPool = GameObject.Find("OilLeakPool").GetComponent<DynamicPool>();

        // GameObject.Find only sees active objects, so GUI must be assigned or active, otherwise
        // SetActive below throws.
        if (GUI==null){
            GUI= GameObject.Find("GUI");
        }
        GUI.SetActive(true);

        // FPS objects are only activated when found here by path; an inspector-assigned one is
        // left as it is.
        if(FPS==null){
            FPS = GameObject.Find("GUI/FPS");
            if(FPS){
                FPS.SetActive(true);
            }
        }

        if(FPS2==null){
            FPS2 = GameObject.Find("GUI/FPS2");
            if(FPS2){
                FPS2.SetActive(true);
            }
        }

        // Car.instance is only touched when an object tagged Player exists.
        if(CAR_DEBUG && GameObject.FindGameObjectWithTag("Player")){
            Car.instance.CAR_DEBUG=true;
        }

        if(LEVEL_DEBUG){
            GameInit.instance.LEVEL_DEBUG=true;
        }

        // Only ever switches the motor off; clearing MotorOFF does not turn it back on.
        if (MotorOFF){
            CarInfo.MotorAlive = false;
        }
    }

    // Update is called once per frame
    void Update() {

        // Keys 1, 2 and 5 add 100, 200 and 500 meters respectively on key release.
        if (Input.GetKeyUp(KeyCode.Alpha1)) {
            CarInfo.metersTravelled+=100;
            Debug.Log("MATKAAN LISÄTTY 100 = " +(CarInfo.metersTravelled));
        }

        if (Input.GetKeyUp(KeyCode.Alpha2)) {
            CarInfo.metersTravelled+=200;
            Debug.Log("MATKAAN LISÄTTY 200 = " +(CarInfo.metersTravelled));
        }

        if (Input.GetKeyUp(KeyCode.Alpha5)) {
            CarInfo.metersTravelled+=500;
            Debug.Log("MATKAAN LISÄTTY 500 = "+(CarInfo.metersTravelled));
        }

        // Key G adds five packets on each release.
        if(Input.GetKeyUp(KeyCode.G)){
            PlayerProgression.PacketCount+=5;
            Debug.Log("HUIJASIT PAKETTEJA "+PlayerProgression.PacketCount);
        }

        // Left click drops one prefab pushed right with an impulse of 550; right click drops one
        // at three times scale.
        if (DropSomeArses && Input.GetMouseButtonDown(0)) {

            GameObject tmp = Instantiate(arseprefab, new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0), Quaternion.identity);
            tmp.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 550, ForceMode2D.Impulse);
        } else if (DropSomeArses && Input.GetMouseButtonDown(1)) {

            GameObject tmp = Instantiate(arseprefab, new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0), Quaternion.identity);
            tmp.transform.localScale = tmp.transform.localScale * 3;
            tmp.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 550, ForceMode2D.Impulse);
        } else if (DropOil && Input.GetMouseButtonDown(0)) {

            // Takes the pool's next object and only moves it to the cursor at z 0.
            GameObject tmp = OilPool.nextThing;
            tmp.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);

        } else if (DropToolBox && Input.GetMouseButtonDown(0)) {

            GameObject tmp = Instantiate(toolboxprefab, new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0), Quaternion.identity);

        }
    }
}
