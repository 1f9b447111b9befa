/// <summary>
/// An empty MonoBehaviour; it adds a component type with no behavior.
/// </summary>
public class CameraFollowTrigger : UnityEngine.MonoBehaviour
{
}
