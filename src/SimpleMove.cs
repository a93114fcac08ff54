/*
 * Moves an object along a fixed direction at a speed changed each frame by a constant
 * acceleration. Initialize picks a random speed, acceleration, Euler rotation and start position
 * between the min and max fields. It can also reparent the object under a tagged anchor and place
 * it at the picked local position. Update then translates it every frame unless Stop has paused
 * it. Until Initialize runs, MovingDirection is zero and nothing moves.
 */
using UnityEngine;

public class SimpleMove : MonoBehaviour
{
    public float MaxSpeed = 10;
    public float MinSpeed = 1;
    public bool PositionValuesRelativeToParent = false;
    public bool InitializeOnSpawn = false;
    public float MaxAcceleration = 0.0f;
    public float MinAcceleration = 0.0f;
    public Vector3 MinStartPosition;
    public Vector3 MaxStartPosition;
    public Vector3 MinDirectionAngle;
    public Vector3 MaxDirectionAngle;
    public string AnchorTagName;
    public Space MoveSpace = Space.World;

    private bool initialized = false;

    public bool PausedMovement { get; private set; }
    public float Acceleration { get; set; }
    public float Speed { get; set; }
    public Vector3 Direction { get; set; }
    public Vector3 Position { get; private set; }
    public Rigidbody rigid { get; private set; }
    public Vector3 MovingDirection { get; set; }

    // Use this for initialization
    void Start()
    {
        rigid = gameObject.GetComponent<Rigidbody>();

        if(InitializeOnSpawn)
            Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        if (PausedMovement)
            return;

        Speed += Acceleration * Time.deltaTime;
        transform.Translate(MovingDirection * Speed * Time.deltaTime, MoveSpace);
    }

    public void Initialize()
    {
        Speed = UnityEngine.Random.Range(MinSpeed, MaxSpeed);
        Acceleration = UnityEngine.Random.Range(MinAcceleration, MaxAcceleration);
        // Direction and Position each use one random fraction, so each lands on the straight line
        // between min and max, not anywhere in the box. Min (0,0,0), max (10,20,0) and fraction
        // 0.5 give (5,10,0).
        Direction = Vector3.Lerp(MinDirectionAngle, MaxDirectionAngle, UnityEngine.Random.value);
        Position = Vector3.Lerp(MinStartPosition, MaxStartPosition, UnityEngine.Random.value);

        if (!string.IsNullOrEmpty(AnchorTagName))
        {
            GameObject anchor = GameObject.FindWithTag(AnchorTagName);

            if(anchor != null)
            {
                transform.parent = anchor.transform;
            }
        }

        MovingDirection = -Vector3.forward;
        transform.rotation = Quaternion.Euler(Direction);

        if (PositionValuesRelativeToParent && transform.parent)
        {
            transform.localPosition = Position;            
        }
    }

    public void Stop()
    {
        PausedMovement = true;
    }

    public void Resume()
    {
        PausedMovement = false;
    }
}
