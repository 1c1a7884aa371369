/*
 * Plays background music and sound effects from pooled audio objects described by AudioConfig
 * rows, and keeps one AudioListener active for the current game state. Every frame Update picks a
 * music ID from the Helper state flags and calls Play, which looks up the row and sends it to
 * BGMPlay or SoundPlay. Both fetch an object from PoolManager under the clip path and configure
 * its AudioSource before playing. Music has a single slot, BGMAudioSource, that is replaced only
 * when the clip path changes, while sound effects are counted per clip path in AudioDictionary to
 * cap how many play at once. Objects go back to the pool through BGMStop, Stop or the end-of-clip
 * coroutines, and the listener chosen by UpdateAudioListener decides which 3D sounds are too far
 * away to start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using config;
using config.effect;

namespace Cool
{
    public class AudioManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so callers such as AudioPlayUI check it for null
        /// before use.
        /// </summary>
        public static AudioManager Instance = null;

        /// <summary>
        /// Only MasterMixerGroup's mixer is used for the mute snapshots; the music and sound groups
        /// are assigned as outputs in PlayBGMAudioClip and PlayClip.
        /// </summary>
        public AudioMixerGroup MasterMixerGroup;
        public AudioMixerGroup MusicMixerGroup;
        public AudioMixerGroup SoundMixerGroup;

        /// <summary>
        /// The one music source currently in use; its GameObject name is the clip path, which
        /// BGMPlay compares so that it does not restart the same track.
        /// </summary>
        private AudioSource BGMAudioSource;
        /// <summary>
        /// Live instance count per clip path for non-BGM sounds: SoundPlay adds one per started
        /// sound, PlayClipEnd subtracts one once a non-looping clip's length has passed, Stop
        /// subtracts one for looping sounds, and a key is removed when its count reaches zero.
        /// </summary>
        private Dictionary<string, int> AudioDictionary = new Dictionary<string, int>();
        /// <summary>
        /// SoundPlay allows a new instance while the count is at most this value, so with the count
        /// at 30 one more starts and the count becomes 31, after which requests are refused with a
        /// warning.
        /// </summary>
        private const int MaxAudioCount = 30;
        /// <summary>
        /// Distance in world units beyond which IsValid2Play3D refuses a 3D sound, measured from
        /// the sound's parent to curListener.
        /// </summary>
        private const int MaxAudioPlayDistance = 25;
        private AudioSource LastAudioSource;

        /// <summary>
        /// The listener sits on the main camera outside fights and on the local fighter's view
        /// object during fights; curListener is whichever one UpdateAudioListener picked last and
        /// may be null.
        /// </summary>
        AudioListener audioListenerMainCamera;
        AudioListener audioListenerFighter;
        AudioListener curListener;

        const string bgm_login = "ADO00002";
        const string bgm_lobby = "ADO00003";
        const string bgm_ready = "ADO00022";
        const string bgm_fight = "ADO00001";

        const string sound_match_success = "ADO00104";

        /// <summary>
        /// Goes through Play with bUseSelfVolume true, so the row's volumeSelf is used.
        /// </summary>
        public void PlaySoundMatchSuccess()
        {
            Play(sound_match_success, null, true);
        }

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Runs every frame, but asking again for the same music does nothing because BGMPlay
        /// returns early when the playing source already has that clip path; when none of the flags
        /// is set, the current music keeps playing. The listener is refreshed after the music
        /// choice on every frame.
        /// </summary>
        void Update()
        {
            if (Helper.IsLogin)
            {
                Play(bgm_login, null, true);
            }
            else if (Helper.IsLobby)
            {
                Play(bgm_lobby, null, true);
            }
            else if (Helper.IsFightReady)
            {
                Play(bgm_ready, null, true);
            }
            else if (Helper.IsFightRunning || Helper.IsFightEnd)
            {
                // Running and end-of-fight states share one track, so moving from running to end
                // does not restart it.
                Play(bgm_fight, null, true);
            }

            UpdateAudioListener();
        }

        void OnDestroy()
        {
            Instance = null;
        }

        /// <summary>
        /// Only changes the current source; a later BGMPlay sets the volume from the new row's
        /// volumeSelf, so this value does not carry over.
        /// </summary>
        public void BGMSetVolume(float volume)
        {
            if (BGMAudioSource != null)
            {
                BGMAudioSource.volume = volume;
            }
        }

        /// <summary>
        /// Looks the ID up in TableConfigs and returns null when no row exists; otherwise returns
        /// whatever the AudioConfig overload returns.
        /// </summary>
        public GameObject Play(string configID, GameObject parent, bool bUseSelfVolume)
        {
            AudioConfig audioConfig = TableConfigs.getConfById<AudioConfig>(configID);
            if (audioConfig != null)
            {
                return Play(audioConfig, parent, bUseSelfVolume);
            }

            return null;
        }

        /// <summary>
        /// Routes by isBGM: music replaces the single music slot and ignores parent and
        /// bUseSelfVolume, while every other row becomes a pooled sound effect.
        /// </summary>
        public GameObject Play(AudioConfig audioConfig, GameObject parent, bool bUseSelfVolume)
        {
            if (audioConfig == null)
            {
                return null;
            }

            if (audioConfig.isBGM)
            {
                return BGMPlay(audioConfig);
            }

            return SoundPlay(audioConfig, parent, bUseSelfVolume);
        }

        public void BGMPause()
        {
            if (BGMAudioSource != null)
            {
                BGMAudioSource.Pause();
            }
        }

        /// <summary>
        /// Returns the music object to the pool under its name, which is the clip path it was
        /// fetched with, and clears the slot so the next BGMPlay starts fresh.
        /// </summary>
        public void BGMStop()
        {
            if (BGMAudioSource != null)
            {
                GameObject audioGo = BGMAudioSource.gameObject;
                PoolManager.Instance().PushBack("Audio", audioGo.name, PoolManager.eRES_TYPE.RES_AUDIO, audioGo);
                BGMAudioSource = null;
            }
        }

        /// <summary>
        /// Ends a sound returned by Play; looping sounds are uncounted and pooled at once, since
        /// SoundPlay and PlayClip start no end-of-clip coroutine for them.
        /// </summary>
        public void Stop(GameObject audioObj)
        {
            if (audioObj != null)
            {
                AudioSource audioSrc = audioObj.GetComponent<AudioSource>();
                if (audioSrc != null && !audioSrc.loop)
                {
                    // 不循环的音效只停下声音, 播放结束时由PlayClipEnd和PlayClipEndDestroy计数并回收
                    audioObj.SetActive(false);
                    return;
                }

                // Guarded because the name may not be a counted clip path, for example a music
                // object, whose path is never added to AudioDictionary.
                if (AudioDictionary.ContainsKey(audioObj.name))
                {
                    AudioDictionary[audioObj.name]--;
                    if (AudioDictionary[audioObj.name] <= 0)
                    {
                        AudioDictionary.Remove(audioObj.name);
                    }
                }

                PoolManager.Instance().PushBack("Audio", audioObj.name, PoolManager.eRES_TYPE.RES_AUDIO, audioObj);
            }
        }

        /// <summary>
        /// Does nothing after BGMStop, because that method clears the slot.
        /// </summary>
        public void BGMReplay()
        {
            if (BGMAudioSource != null)
            {
                BGMAudioSource.Play();
            }
        }

        /// <summary>
        /// Each mute method moves the master mixer to a named snapshot over one second, and each
        /// Resume snapshot undoes the matching Mute one; FindSnapshot returns null for an unknown
        /// name, so every snapshot name used here must exist in the mixer.
        /// </summary>
        public void MuteAll(bool bMute)
        {
            if (bMute)
            {
                MasterMixerGroup.audioMixer.FindSnapshot("MuteMaster").TransitionTo(1);
            }
            else
            {
                MasterMixerGroup.audioMixer.FindSnapshot("ResumeMaster").TransitionTo(1);
            }
        }

        public void MuteSound(bool bMute)
        {
            if (bMute)
            {
                MasterMixerGroup.audioMixer.FindSnapshot("MuteSound").TransitionTo(1);
            }
            else
            {
                MasterMixerGroup.audioMixer.FindSnapshot("ResumeSound").TransitionTo(1);
            }
        }

        public void MuteMusic(bool bMute)
        {
            if (bMute)
            {
                MasterMixerGroup.audioMixer.FindSnapshot("MuteMusic").TransitionTo(1);
            }
            else
            {
                MasterMixerGroup.audioMixer.FindSnapshot("ResumeMusic").TransitionTo(1);
            }
        }

        /// <summary>
        /// Takes an instance from the pool's Audio group and renames it to the requested name,
        /// because BGMPlay, Stop, PushBack and the coroutines all rely on the object name being the
        /// clip path.
        /// </summary>
        private GameObject GetResAudioClip(string audioname)
        {
            GameObject audioGo = PoolManager.Instance().GetResObj("Audio", audioname, PoolManager.eRES_TYPE.RES_AUDIO) as GameObject;
            if (audioGo != null)
            {
                audioGo.name = audioname;
            }

            return audioGo;
        }

        /// <summary>
        /// Returns null without touching the music when the same clip path is already loaded, even
        /// if it is paused; otherwise it stops and pools the old track before fetching the new
        /// object.
        /// </summary>
        private GameObject BGMPlay(AudioConfig audioConfig)
        {
            string audioName = audioConfig.clipPath;
            if (BGMAudioSource != null && BGMAudioSource.name == audioName)
            {
                return null;
            }

            BGMStop();

            if (audioName != null)
            {
                GameObject audioGo = GetResAudioClip(audioName);
                if (audioGo != null)
                {
                    return PlayBGMAudioClip(audioGo, audioConfig);
                }
            }

            return null;
        }

        /// <summary>
        /// Pools the object back and logs an error when its AudioSource has no clip. Music is
        /// forced fully 2D (spatialBlend 0), goes to the music mixer group and always uses
        /// volumeSelf.
        /// </summary>
        private GameObject PlayBGMAudioClip(GameObject audioGo, AudioConfig audioConfig)
        {
            if (audioGo == null)
            {
                return null;
            }

            AudioSource audioSrc = audioGo.GetComponent<AudioSource>();
            if (audioSrc.clip == null)
            {
                Global.Log.Error("PlayBGMAudioClip failed, clip is null :{0}.prefab", audioGo.name);
                PoolManager.Instance().PushBack("Audio", audioGo.name, PoolManager.eRES_TYPE.RES_AUDIO, audioGo);
                return null;
            }

            audioSrc.volume = audioConfig.volumeSelf;
            audioSrc.pitch = audioConfig.pitch;
            audioSrc.loop = audioConfig.isLoop;
            audioSrc.priority = audioConfig.priority;
            audioSrc.spatialBlend = 0;
            audioSrc.rolloffMode = AudioRolloffMode.Linear;
            audioSrc.outputAudioMixerGroup = MusicMixerGroup;
            audioSrc.Play();
            
            BGMAudioSource = audioSrc;

            return audioGo;
        }

        /// <summary>
        /// Refuses 3D sounds that are out of range, then applies the per-clip cap. The first
        /// request for a path adds a zero entry, so the count reaches 1 after the increment; later
        /// requests pass only while the count is at most MaxAudioCount. The counting coroutine
        /// starts only for non-looping rows, so looping sounds stay counted until Stop.
        /// </summary>
        private GameObject SoundPlay(AudioConfig audioConfig, GameObject parent, bool bUseSelfVolume)
        {
            if (!IsValid2Play3D(audioConfig, parent))
            {
                return null;
            }

            string audioName = audioConfig.clipPath;
            if (AudioDictionary.ContainsKey(audioName))
            {
                if (AudioDictionary[audioName] <= MaxAudioCount)
                {
                    GameObject audioGo = GetResAudioClip(audioName);
                    if (audioGo != null)
                    {
                        AudioSource audio_src = audioGo.GetComponent<AudioSource>();
                        if(audio_src != null)
                        {
                            // PlayClipEnd counts this instance down after the clip's length, while
                            // PlayClip starts a separate coroutine that returns the object to the
                            // pool.
                            if (!audioConfig.isLoop)
                            {
                                StartCoroutine(PlayClipEnd(audio_src.clip, audioName));
                            }
                            AudioDictionary[audioName]++;

                            return PlayClip(audioGo, audioConfig, parent, bUseSelfVolume);
                        }
                    }
                }
                else
                {
                    Global.Log.Warning("Audio playing count > max count({0}):{1}", MaxAudioCount, audioName);
                }
            }
            else
            {
                // The entry starts at zero and is incremented below only once an object with an
                // AudioSource is found.
                AudioDictionary.Add(audioName, 0);
                GameObject audioGo = GetResAudioClip(audioName);
                if (audioGo != null)
                {
                    AudioSource audio_src = audioGo.GetComponent<AudioSource>();
                    if (audio_src != null)
                    {
                        if (!audioConfig.isLoop)
                        {
                            StartCoroutine(PlayClipEnd(audio_src.clip, audioName));
                        }
                        AudioDictionary[audioName]++;

                        return PlayClip(audioGo, audioConfig, parent, bUseSelfVolume);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Used for sound effects: copies the parent's position and rotation once without
        /// parenting, so the sound stays where it started if the parent moves. Volume is volumeSelf
        /// or volumeEnemy depending on bUseSelfVolume, and is3D sets spatialBlend to 1 (fully 3D)
        /// or 0, with linear rolloff between minDistance and maxDistance.
        /// </summary>
        private GameObject PlayClip(GameObject audioGo, AudioConfig audioConfig, GameObject parent, bool bUseSelfVolume)
        {
            if (audioGo == null)
            {
                return null;
            }

            AudioSource audioSrc = audioGo.GetComponent<AudioSource>();
            if (audioSrc.clip == null)
            {
                Global.Log.Error("PlayBGMAudioClip failed, clip is null :{0}.prefab", audioGo.name);
                PoolManager.Instance().PushBack("Audio", audioGo.name, PoolManager.eRES_TYPE.RES_AUDIO, audioGo);
                return null;
            }

            if (parent != null)
            {
                audioGo.transform.position = parent.transform.position;
                audioGo.transform.rotation = parent.transform.rotation;
            }

            // Non-looping sounds return to the pool after their clip length; looping ones stay out
            // of the pool until Stop.
            if (!audioConfig.isLoop)
            {
                StartCoroutine(PlayClipEndDestroy(audioSrc.clip, audioGo));
            }

            audioSrc.pitch = audioConfig.pitch;
            audioSrc.volume = (bUseSelfVolume ? audioConfig.volumeSelf : audioConfig.volumeEnemy);
            audioSrc.loop = audioConfig.isLoop;
            audioSrc.priority = audioConfig.priority;
            audioSrc.spatialBlend = (audioConfig.is3D ? 1 : 0);
            audioSrc.minDistance = audioConfig.minDistance;
            audioSrc.maxDistance = audioConfig.maxDistance;
            audioSrc.rolloffMode = AudioRolloffMode.Linear;
            audioSrc.outputAudioMixerGroup = SoundMixerGroup;
            audioSrc.Play();

            LastAudioSource = audioSrc;

            return audioGo;
        }

        /// <summary>
        /// Returns true unless a 3D sound has a parent and an enabled current listener farther away
        /// than MaxAudioPlayDistance; for example, a parent 30 units from the listener fails (30
        /// &gt; 25), while a sound with no parent or no listener passes. Non-3D rows are never
        /// distance-checked.
        /// </summary>
        private bool IsValid2Play3D(AudioConfig audioConfig, GameObject parent)
        {
            if (audioConfig == null)
            {
                return false;
            }

            if (audioConfig.is3D)
            {
                if (parent != null && curListener != null && curListener.enabled && Vector3.Distance(parent.transform.position, curListener.transform.position) > MaxAudioPlayDistance)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Waits for the clip's length, then unparents the object and returns it to the pool under
        /// its name. WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the
        /// wait near the clip's real length: a 2 s clip at timeScale 0.5 waits 1 scaled second,
        /// which takes 2 real seconds.
        /// </summary>
        IEnumerator PlayClipEndDestroy(AudioClip audioclip, GameObject soundobj)
        {
            if (soundobj == null || audioclip == null)
            {
                yield break;
            }

            yield return new WaitForSeconds(audioclip.length * Time.timeScale);

            // Unity's overloaded null check also catches an object destroyed during the wait.
            if (soundobj != null)
            {
                soundobj.transform.parent = null;
                PoolManager.Instance().PushBack("Audio", soundobj.name, PoolManager.eRES_TYPE.RES_AUDIO, soundobj);
            }
        }

        /// <summary>
        /// Uses the same timing as PlayClipEndDestroy, but only lowers the clip's count in
        /// AudioDictionary and removes the key when the count reaches zero.
        /// </summary>
        IEnumerator PlayClipEnd(AudioClip audioclip, string audioname)
        {
            if (audioclip != null)
            {
                yield return new WaitForSeconds(audioclip.length * Time.timeScale);
                AudioDictionary[audioname]--;
                if (AudioDictionary[audioname] <= 0)
                {
                    AudioDictionary.Remove(audioname);
                }
            }
        }

        /// <summary>
        /// During a fight, the first frame with a local fighter disables every listener in the
        /// scene and enables one on the fighter's view object, adding it if absent; after that the
        /// cached reference is reused. Outside a fight the fighter's listener is turned off and
        /// forgotten, so the next fight picks one again.
        /// </summary>
        void UpdateAudioListener()
        {
            if (Helper.IsFight)
            {
                if (Helper.LocalFighter != null && audioListenerFighter == null)
                {
                    AudioListener[] listeners = GameObject.FindObjectsOfType<AudioListener>();
                    foreach (AudioListener listener in listeners)
                    {
                        listener.enabled = false;
                    }

                    audioListenerFighter = Helper.LocalFighter.ViewComp.gameObject.GetComponent<AudioListener>();
                    if (audioListenerFighter == null)
                    {
                        audioListenerFighter = Helper.LocalFighter.ViewComp.gameObject.AddComponent<AudioListener>();
                    }

                    audioListenerFighter.enabled = true;
                }

                curListener = audioListenerFighter;
            }
            else
            {
                if (audioListenerFighter != null)
                {
                    audioListenerFighter.enabled = false;
                    audioListenerFighter = null;
                }

                // The first call that finds the main camera disables all listeners, including any
                // already on the camera, and caches the camera's listener, which the else branch
                // enables on the next call. Without a main camera only a warning is logged and
                // curListener becomes null.
                if (audioListenerMainCamera == null)
                {
                    if (Helper.MainCamera != null)
                    {
                        AudioListener[] listeners = GameObject.FindObjectsOfType<AudioListener>();
                        foreach (AudioListener listener in listeners)
                        {
                            listener.enabled = false;
                        }

                        audioListenerMainCamera = Helper.MainCamera.GetComponent<AudioListener>();
                        if (audioListenerMainCamera == null)
                        {
                            audioListenerMainCamera = Helper.MainCamera.gameObject.AddComponent<AudioListener>();
                        }
                    }
                    else
                    {
                        Global.Log.Warning("UpdateAudioListener failed !");
                    }
                }
                else
                {
                    audioListenerMainCamera.enabled = true;
                }

                curListener = audioListenerMainCamera;
            }
        }
    }

}
