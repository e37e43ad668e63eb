using DG.Tweening;
using UnityEngine;

namespace Self
{
    /// <summary>The crater a landed meteor leaves: it opens on the ground under the meteor and scrolls with it.</summary>
    public class Krater : MonoBehaviour
    {
        public void Appear(Transform meteor, float groundY)
        {
            transform.SetParent(meteor.parent);
            transform.position = new Vector3(meteor.position.x, groundY, meteor.position.z);
            transform.localScale = Vector3.zero;
            transform.DOScale(meteor.localScale, 0.3f);
        }
    }
}
