/*
 * Moves the player's Rigidbody toward touch input on a horizontal plane through its start
 * position, using the speed and roll of the profile's thruster upgrade. GetInput turns the first
 * touch into a direction. With control method 0 it points from the ship to the touched point;
 * otherwise it follows the drag since the touch began, scaled by RelativeX2Increase. Move tilts
 * the ship by its sideways velocity, sets its velocity, and clamps its position inside
 * MovementLimit around BoundaryRelativeTo.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [System.Serializable]
    public class Upgrade{
        public float Speed = 500.0f;
		public float Roll = 10.0f;
    }
	public bool TestMobileMovementWithMouse;
    public Upgrade[] Upgrades;

    public Transform BoundaryRelativeTo;
    public Boundary MovementLimit; 

    public WeaponSystem WeaponSystem;
    private Rigidbody rigid;
    
    private int curUpgrade;

    private bool Clicked;

    private Plane DownPlane;
    private Vector3 startPos;
    private Vector3 offset;
    public float RelativeX2Increase = .1f;

    public float Speed { get; set; }
    public float Roll { get; set; }

    // Start is called before the first frame update
    void Start()
    {

        DownPlane = new Plane(Vector3.up, transform.position);

        // ThrustersUpgrade indexes Upgrades directly, so the array needs an entry for every
        // upgrade level a profile can hold.
        curUpgrade = GameSettings.GetCurrentActiveProfile().ThrustersUpgrade;
        Speed = Upgrades[curUpgrade].Speed;
        Roll = Upgrades[curUpgrade].Roll;
        rigid = gameObject.GetComponent<Rigidbody>();
    }

    //Update is called at a set interval.Used for Physics calculations.
    void FixedUpdate()
    {
        if(this.WeaponSystem!=null)
            this.WeaponSystem.transform.position = transform.position;

        Move(GetInput());
    }

    Vector3 GetInput(){
        if (Input.touchCount == 0)
            return Vector3.zero;

        if (GameSettings.ControlMethod == 0)
        {
            return GetPointOnAPlane(Input.touches[0].position) - transform.position;
        }
        else{
            if(Input.GetTouch(0).phase == TouchPhase.Began)
            {
                startPos = Input.touches[0].position;
                offset = transform.localPosition;
                Clicked = true;
            }
            else if(Input.GetTouch(0).phase == TouchPhase.Moved && Clicked)
            {
                // The target is the offset from touch start plus the scaled drag. For example, a
                // 10-unit drag with RelativeX2Increase 0.1 aims 1 unit from where the ship stood
                // when the touch began.
                return (GetPointOnAPlane(Input.touches[0].position) - GetPointOnAPlane(startPos)) * RelativeX2Increase + offset - transform.localPosition;
            }
            else if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Clicked = false;
            }
        }
        return Vector3.zero;
    }

    Vector3 GetPointOnAPlane(Vector3 mousePos)
    {
        Ray ray = Camera.main.ScreenPointToRay(mousePos);
        float distance;

        if (DownPlane.Raycast(ray, out distance))
        {
            return ray.GetPoint(distance);
        }
        // A ray that misses the plane returns the world origin rather than a hit point.
        return Vector3.zero;
    }

    

    void Move(Vector3 dir){
        //naklon ladje levo-desno
        rigid.rotation = Quaternion.Euler(0.0f, 0.0f, rigid.velocity.x * -Roll);

        // Shorter directions keep their length, so the ship slows as it nears its target; longer
        // ones are capped at unit length.
        if (dir.magnitude >= 1)
            dir.Normalize();
        rigid.velocity = dir * Speed * Time.deltaTime;

        //omejevanje ladje da zrayne v igri ne gre
        rigid.position = new Vector3
            (
            Mathf.Clamp(transform.position.x, BoundaryRelativeTo.position.x + MovementLimit.xMin, BoundaryRelativeTo.position.x + MovementLimit.xMax),
            rigid.position.y,
            Mathf.Clamp(transform.position.z, BoundaryRelativeTo.position.z + MovementLimit.zMin, BoundaryRelativeTo.position.z + MovementLimit.zMax)
            );
    }

    void OnTriggerEnter(Collider other)
    {
        this.WeaponSystem.TriggerEnter(other);//chanllenges check for pickups
    }
}
