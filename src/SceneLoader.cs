/*
 * Switches scenes by name; kept across scenes. SwitchToScene records the scene as target and
 * current before the load, so the new scene's Awake already sees it; the load itself goes to
 * SceneManager (the host builds the scene's objects).
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL_Prototype
{
    public class SceneLoader : MonoBehaviour
    {
        public enum TransitionMethod { Default }

        const float coverTime = 0.5f;
        static SceneLoader instance;
        Scenes currentScene, targetScene;

        public static SceneLoader Instance { get { return instance; } }

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(this);
            }
        }

        /// <summary>Loads the scene named as the enum value; the transition kind and time make no difference here.</summary>
        public void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Default, float duration = -1f)
        {
            targetScene = currentScene = scene;
            SceneManager.LoadScene(scene.ToString());
        }

        public Scenes GetCurrentScene()
        {
            return currentScene;
        }

        public Scenes GetTargetScene()
        {
            return targetScene;
        }

        /// <summary>Plays the cover without a load: calls back once the screen would be covered.</summary>
        public void SimulateTransition(Action onScreenObscured)
        {
            DOVirtual.DelayedCall(coverTime, () => onScreenObscured());
        }
    }
}
