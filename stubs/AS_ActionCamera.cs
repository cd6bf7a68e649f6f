// Stand-in for the camera asset's AS_ActionCamera: CustomContoller only declares a field of it.
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour
{
}
