/*
 * Plays configured UI sounds when its object is shown, hidden, pressed and released, using the
 * sound IDs set on the component. Start hooks pointer down and up through EventTriggerListener,
 * and every sound goes through PlayUISound with bUseSelfVolume true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Cool
{
    public class AudioPlayUI : MonoBehaviour
    {
        public string UIShow;
        public string UIHide;
        public string UIBtnDown;
        public string UIBtnUp;

        /// <summary>
        /// Set on application quit so that the OnDisable running during shutdown plays no hide
        /// sound.
        /// </summary>
        bool bQuit = false;

        void Start()
        {
            EventTriggerListener.Get(gameObject).onDown = OnDown;
            EventTriggerListener.Get(gameObject).onUp = OnUp;
        }

        void OnEnable()
        {
            PlayUISound(UIShow);
        }

        void OnDisable()
        {
            PlayUISound(UIHide);
        }

        void OnApplicationQuit()
        {
            bQuit = true;
        }

        void OnDown(PointerEventData ev)
        {
            PlayUISound(UIBtnDown);
        }

        void OnUp(PointerEventData ev)
        {
            PlayUISound(UIBtnUp);
        }

        void PlayUISound(string soundID)
        {
            if (string.IsNullOrEmpty(soundID) || AudioManager.Instance == null || bQuit)
            {
                return;
            }

            AudioManager.Instance.Play(soundID, null, true);
        }
    }

}
