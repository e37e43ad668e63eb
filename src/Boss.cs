using UnityEngine;

namespace Self
{
    /// <summary>The lava boss of the meteor playground (MetorController.LavaBoss); only the type is used.</summary>
    public class Boss : MonoBehaviour
    {
    }
}
