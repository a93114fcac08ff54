/*
 * Scales each configured thruster transform toward a larger size, a smaller size or its starting
 * size depending on the sign of the attached Rigidbody's z velocity, and cycles a material tint
 * between two colours. Start records each target's starting scale and caches the Rigidbody, which
 * Update then reads every frame. Scale moves at most scaleSpeed units per second, so size changes
 * are gradual rather than instant.
 */
using UnityEngine;

public class AnimateThrusters : MonoBehaviour
{
    [System.Serializable]
    public class Flicker{
        public Material mat;
        public Color minColor;
        public Color maxColor;
        /// <summary>
        /// Multiplies time before PingPong, so a value of 2 sweeps from minColor to maxColor in
        /// half a second and back in the next half.
        /// </summary>
        public float  flickerFactor;
    }

    [System.Serializable]
    public class Thruster{
        public Transform target;
        public Flicker flickerEffect;
        public Vector3 minScale;
        public Vector3 maxScale;
        public float scaleSpeed;
        [HideInInspector]
        public Vector3 origScale;
    }

    public Thruster[] Thrusters;
    private Rigidbody rigid;



    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < Thrusters.Length; i++)
        {
            if (Thrusters[i].target)
                Thrusters[i].origScale = Thrusters[i].target.localScale;
        }

        rigid = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Thrusters.Length; i++)
        {
            if (Thrusters[i].target)
            {
                // A z velocity within plus or minus 0.1 counts as idle and eases the thruster back
                // to the scale recorded in Start.
                if (rigid.velocity.z > 0.1f)
                {
                    Thrusters[i].target.localScale = Vector3.MoveTowards(Thrusters[i].target.localScale, Thrusters[i].maxScale, Time.deltaTime * Thrusters[i].scaleSpeed);
                }
                else if (rigid.velocity.z < -0.1f)
                {
                    Thrusters[i].target.localScale = Vector3.MoveTowards(Thrusters[i].target.localScale, Thrusters[i].minScale, Time.deltaTime * Thrusters[i].scaleSpeed);
                }
                else
                {
                    Thrusters[i].target.localScale = Vector3.MoveTowards(Thrusters[i].target.localScale, Thrusters[i].origScale, Time.deltaTime * Thrusters[i].scaleSpeed);
                }
            }

            // The tint runs even when target is empty; PingPong over a length of 1 yields a blend
            // factor that climbs from 0 to 1 and falls back.
            if (Thrusters[i].flickerEffect.mat != null)
            {
                Thrusters[i].flickerEffect.mat.SetColor("_TintColor", Color.Lerp(Thrusters[i].flickerEffect.minColor, Thrusters[i].flickerEffect.maxColor, Mathf.PingPong(Time.time * Thrusters[i].flickerEffect.flickerFactor, 1)));
            }
        }
    }
}
