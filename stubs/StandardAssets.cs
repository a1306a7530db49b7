// A stand-in for the two Unity Standard Assets packages that the scripts use, not the packages:
// the effects and the controller only hold the settings that the scripts change.
using UnityEngine;

namespace UnityStandardAssets.CinematicEffects
{
    public class Bloom : MonoBehaviour { }

    public class LensAberrations : MonoBehaviour
    {
        public ChromaticAberrationSettings chromaticAberration;
        public VignetteSettings vignette;

        public struct ChromaticAberrationSettings
        {
            public bool enabled;

            public override string ToString() => "enabled " + enabled;
        }

        public struct VignetteSettings
        {
            public float intensity;

            public override string ToString() => "intensity " + intensity;
        }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }
}
