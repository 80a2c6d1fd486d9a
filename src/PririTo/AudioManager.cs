/*
 * Plays background music and one-off sounds through AudioSources built on the fly, with clips
 * loaded by name through the asset manager. A music source is made once per name, kept across
 * scene loads and recorded in m_musics, and later calls reuse it; every sound gets a fresh object.
 * The volume and the enable flag apply to every new source and to the recorded music sources, but
 * not to sounds already playing. Dispose and StopMusic destroy music objects and drop their
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// Music plays looped on a kept object named exactly after its clip (GameAudioManager finds the
    /// music source by that name); each sound plays once on its own object, removed afterwards
    /// when autoDestroy.
    /// </summary>
    public class AudioManager : IAudioManager, IMgr
    {
        // A sound object is removed after this fixed time.
        const float SOUND_LIFE_SEC = 2f;

        protected IAssetManager assetMgr;
        protected ISaveManager saveMgr;
        /// <summary>
        /// Keyed by clip name. An entry whose object was destroyed elsewhere compares equal to null
        /// and is rebuilt on the next PlayMusic.
        /// </summary>
        Dictionary<string, AudioSource> m_musics = new Dictionary<string, AudioSource>();
        /// <summary>
        /// Copied into each new source when it is made; SetVol changes music sources afterwards but
        /// leaves running sounds alone.
        /// </summary>
        float m_vol = 1;
        bool m_enable = true;

        public AudioManager(IAssetManager _assetMgr, ISaveManager _saveMgr)
        {
            assetMgr = _assetMgr;
            saveMgr = _saveMgr;
        }

        public void Init()
        {
        }

        public bool IsInited()
        {
            return true;
        }

        public bool CanSkip()
        {
            return false;
        }

        public void Dispose()
        {
            foreach (var s in m_musics.Values)
            {
                GameObject.Destroy(s.gameObject);
            }
            m_musics.Clear();
        }

        public void PlayMusic(string name)
        {
            if (!m_enable)
            {
                return;
            }
            AudioSource source;
            if (!m_musics.TryGetValue(name, out source) || source == null)
            {
                GameObject go = new GameObject(name);
                // The music object survives scene loads, so the same music keeps playing across
                // them.
                GameObject.DontDestroyOnLoad(go);
                source = go.AddComponent<AudioSource>();
                source.clip = assetMgr.LoadFromResource<AudioClip>(eAssetType.Audio, name);
                source.loop = true;
                source.volume = m_vol;
                m_musics[name] = source;
            }
            Debug.Log("[Audio] music " + name);
            // Calling this again on a source that is already playing restarts its clip from the
            // beginning.
            source.Play();
        }

        public void StopMusic(string name)
        {
            AudioSource source;
            if (m_musics.TryGetValue(name, out source))
            {
                GameObject.Destroy(source.gameObject);
                m_musics.Remove(name);
            }
        }

        public void PlaySound(string name, bool autoDestroy = true)
        {
            if (!m_enable)
            {
                return;
            }
            GameObject go = new GameObject(name);
            AudioSource source = go.AddComponent<AudioSource>();
            source.volume = m_vol;
            Debug.Log("[Audio] sound " + name);
            source.PlayOneShot(assetMgr.LoadFromResource<AudioClip>(eAssetType.Audio, name));
            if (autoDestroy)
            {
                // Without autoDestroy, the sound object stays after it has played, and removing it
                // is up to the caller.
                AutoDestroyCom.AutoDestroy(go, SOUND_LIFE_SEC);
            }
        }

        public virtual void SetVol(float v)
        {
            m_vol = v;
            foreach (var s in m_musics.Values)
            {
                // Only the music sources are updated here; sounds keep the volume they started
                // with.
                s.volume = v;
            }
        }

        public float GetVol()
        {
            return m_vol;
        }

        /// <summary>
        /// Off stops the music and keeps anything new from playing; on starts the music again.
        /// </summary>
        public void SetEnable(bool flag)
        {
            // Turning playback off does not stop sounds that are already playing. Turning it on
            // again restarts every recorded music from the start, including music that had not
            // been playing.
            m_enable = flag;
            foreach (var s in m_musics.Values)
            {
                if (flag)
                {
                    s.Play();
                }
                else
                {
                    s.Stop();
                }
            }
        }
    }
}
