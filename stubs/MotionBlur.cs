// Stand-in for the camera's motion-blur image effect: a Behaviour that is enabled and disabled.
public class MotionBlur : UnityEngine.MonoBehaviour
{
}
