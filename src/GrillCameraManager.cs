/*
 * Moves the main camera between a grill view and a side-orders view. SwitchCameraPosition sets the
 * target, has the current tray check that section and plays a click. Update then eases the camera
 * toward the target every frame.
 */
using UnityEngine;

public class GrillCameraManager : MonoBehaviour
{

    private GrillManager GM;
    public Transform MainCamera;
    public Transform CameraPosition_Grill;
    public Transform CameraPosition_SideOrders;
    public GameObject Button_GoToSideOrders;
    public GameObject Button_GoToGrill;
    private Transform CurrentCameraTarget;
    /// <summary>
    /// 1 means grill and 2 means side orders; other IDs change this value but keep the previous
    /// target.
    /// </summary>
    public int CameraPosition = 1;


    // Use this for initialization
    void Start()
    {
        GM = GetComponent<GrillManager>();
        // Sets the first target in Start, before Update needs it.
        SwitchCameraPosition(1);
    }

    public void SwitchCameraPosition(int ID)
    {
        CameraPosition = ID;
        if (ID == 1)
        {
            CurrentCameraTarget = CameraPosition_Grill;
            if (GM.CurrentTray != null)
                GM.CurrentTray.CheckMainCourse();
        }
        if (ID == 2)
        {
            CurrentCameraTarget = CameraPosition_SideOrders;
            if (GM.CurrentTray != null)
                GM.CurrentTray.CheckSideOrders();
        }
        GM.AM.Play_Click();
    }


	
	// Update is called once per frame
	void Update ()
    {
        // Lerping by deltaTime covers a share of the remaining distance each frame (about a
        // sixtieth at 60 fps). This gives an easing that slows as it nears the target.
        MainCamera.position = Vector3.Lerp(MainCamera.position, CurrentCameraTarget.position, Time.deltaTime);
        MainCamera.eulerAngles = Vector3.Lerp(MainCamera.eulerAngles, CurrentCameraTarget.eulerAngles, Time.deltaTime);
    }
}
