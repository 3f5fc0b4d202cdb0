/*
 * Makes the object follow the mouse every frame at the screen depth it had at Start, keeping the
 * grab offset so it does not snap its centre to the cursor, while spinning it about its Y axis.
 */
using UnityEngine;

public class DragItem : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public int DragableInCameraPosition;
    public GrillManager.AllTypes Type;
    public GrillManager.SecondaryType SecondaryType;



    // Use this for initialization
    void Start()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The offset is captured once, so the object keeps its position relative to the cursor
        // from the first frame on.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        // Turns one degree per frame, so the spin speed follows the frame rate.
        transform.Rotate(0f, 1f, 0f);
    }
}
