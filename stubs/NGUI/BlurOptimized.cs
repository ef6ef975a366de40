// Stand-in for the standard assets' blur image effect: a script that is switched on and off;
// no image is blurred here.
namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour { }
}
