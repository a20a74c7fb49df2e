using System.Collections;
using UnityEngine;
using Game.Scripts.UI.Screens;

namespace Game.Scripts.MonoBehavior
{
    /// <summary>
    /// The game's start and its one running script: it opens the title screen, raises the frame
    /// update and runs the coroutines that the screens start.
    /// </summary>
    public class Core : MonoBehaviour
    {
        public static Core Instance { get; private set; }

        public event System.Action<float> FrameUpdate;

        [RuntimeInitializeOnLoadMethod]
        static void OnGameStart()
        {
            new GameObject("Core").AddComponent<Core>();
        }

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            ScreenManager.Instance.AddScreen(new TitleScreen());
        }

        void Update()
        {
            FrameUpdate?.Invoke(Time.deltaTime);
        }

        public void GameStartCoroutine(IEnumerator routine)
        {
            StartCoroutine(routine);
        }

        public IEnumerator Wait(float seconds, System.Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
