/*
 * Drives a customer forward along its local Z until its world z passes StopAtZ. There it stops,
 * registers itself as GrillManager's current customer and asks for a tray. After StartMoving
 * re-enables it, it drives on, and past z 12 it deactivates and clears its order flag for reuse.
 */
using UnityEngine;

public class DriveTroughCustomers : MonoBehaviour
{

    public float StopAtZ;
    public float Speed = 2f;
    public bool HasOrder;
    private GrillManager GM;


    // Use this for initialization
    void Start()
    {
        GM = FindObjectOfType<GrillManager>();
    }

    // Update is called once per frame
    void Update()
    {

        transform.Translate(0f, 0f, Speed * Time.deltaTime);

        // HasOrder stays true after StartMoving, so a resumed customer is not stopped a second
        // time.
        if (transform.position.z > StopAtZ && !HasOrder)
            StopMoving();

        if (transform.position.z > 12f)
        {
            gameObject.SetActive(false);
            Reset();
        }

    }

    public void StopMoving()
    {
        HasOrder = true;
        // Disabling the component halts Update, so the customer stays put until StartMoving.
        this.enabled = false;
        GM.CurrentCustomer = this;
        GM.SpawnTray();
    }

    public void StartMoving()
    {
        this.enabled = true;
    }

    public void Reset()
    {
        HasOrder = false;
    }
}
