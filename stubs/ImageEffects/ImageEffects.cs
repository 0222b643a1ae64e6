// Stand-in for Unity's standard-asset image effects (UnityStandardAssets.ImageEffects and
// .CinematicEffects): camera components that render nothing here and keep the settings the
// game's scripts set.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour { }

    public class Antialiasing : MonoBehaviour { }

    public class DepthOfField : MonoBehaviour
    {
        public float focalSize;
    }

    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float intensity;
    }
}

namespace UnityStandardAssets.CinematicEffects
{
    public class AmbientOcclusion : MonoBehaviour { }
}
