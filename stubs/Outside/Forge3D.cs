// Stand-in for Forge3D's F3DLightning (a lightning beam effect, which is a renderer): it keeps the
// beam length and the impact and muzzle transforms that the lasers set; nothing is drawn.
using UnityEngine;

namespace Forge3D
{
    public class F3DLightning : MonoBehaviour
    {
        public float MaxBeamLength;
        public Transform rayImpact;
        public Transform rayMuzzle;
    }
}
