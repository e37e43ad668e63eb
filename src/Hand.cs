using DG.Tweening;
using UnityEngine;

namespace OBTAVEL_Prototype
{
    /// <summary>Tutorial pointer: a hand that appears and keeps showing the drag the player has to make.</summary>
    public class Hand : MonoBehaviour
    {
        public float moveTime = 1.5f;

        public void Show(Vector3 position)
        {
            StopMove();
            transform.position = position;
            gameObject.SetActive(true);
        }

        // Callers pass the drag's end first: the hand goes from 'start' to 'target' over and over.
        public void Move(Vector3 target, Vector3 start)
        {
            StopMove();
            transform.position = start;
            transform.DOMove(target, moveTime).SetLoops(-1, LoopType.Restart);
        }

        public void StopMove()
        {
            transform.DOKill();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
