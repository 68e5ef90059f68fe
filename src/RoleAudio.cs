/*
 * Plays a character's sound effects for a battle action type. Each action maps to weighted clip
 * lists held in NormalEntity: a role voice, an attack sound and a hit sound. getChip draws one
 * clip name by weight and fetches the clip from AudioManager. Play waits for the entry's delay and
 * then plays the clip once on this object's AudioSource at the current effect volume. The
 * coroutines run on YieldHelper.instance rather than on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoleAudio : MonoBehaviour
{

    [System.Serializable]
    public class NormalEntity
    {
        public AudioEntity audios;
        public float delay;

        public AudioClip getChip()
        {
            if (audios == null)
            {
                return null;
            }
            if (audios.audioNames.Length == 0)
            {
                return null;
            }
            int index = 0;
            if (audios.audioNames.Length != 0)
            {
                // r lies in [0, allWeight) because the int overload of Random.Range excludes its
                // maximum. Walking the running sum picks the first entry whose sum exceeds r: with
                // weights 3 and 1 and allWeight 4, r from 0 to 2 gives index 0 and r 3 gives index
                // 1. If no sum exceeds r, index stays 0. weights needs at least as many entries as
                // audioNames.
                int r = Random.Range(0, audios.allWeight);
                int cumulativeWeight = 0;
                for (int i = 0; i < audios.audioNames.Length; i++)
                {
                    cumulativeWeight += audios.weights[i];
                    if (cumulativeWeight > r)
                    {
                        index = i;
                        break;
                    }
                }
            }
            var audioname = audios.audioNames[index];
            return AudioManager.instance.GetAudioClip(audioname);
        }
    }

    [System.Serializable]
    public class AttackEntity
    {
        public NormalEntity roleAudios;
        public NormalEntity atkAudios;
        public NormalEntity atkHitAudios;
    }

    public AttackEntity attackAudio;

    public AttackEntity spec01Audio;

    public AttackEntity spec02Audio;
    
    public AttackEntity spec03Audio;
    
    public AttackEntity skillAudio;
    
    public NormalEntity bossDieAudio;

    public NormalEntity bossHitAudio;

    public NormalEntity dieAudio;

    public NormalEntity hitAudio;

    AudioSource effectAudioSource;

    void Awake()
    {
        // Reuses an AudioSource already on the object, otherwise adds one, so Play has a source to
        // use.
        effectAudioSource = gameObject.GetComponent<AudioSource>();
        if (effectAudioSource == null)
        {
            effectAudioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlayEffect(MapRoleActionType type, bool loop = false)
    {
        var roleAudio = getRoleAudio(type);

        // The role voice exists only for the five attack types and is scheduled separately from
        // the action sound, each with its own delay; Die and Hit play only the action sound.
        if (null != roleAudio)
        {
            YieldHelper.instance.StartCoroutine(Play(roleAudio.getChip(), roleAudio.delay));
        }
        var obj = getAudio(type);
        if (obj == null)
        {
            return;
        }
        YieldHelper.instance.StartCoroutine(Play(obj.getChip(), obj.delay));
    }

    public void PlayAtkHitEffect(MapRoleActionType type, bool loop = false)
    {
        var atkHitAudio = getAtkHitAudio(type);
        if (atkHitAudio == null)
        {
            return;
        }
        YieldHelper.instance.StartCoroutine(Play(atkHitAudio.getChip(), atkHitAudio.delay));
    }

    IEnumerator Play(AudioClip ac, float delay = 0f)
    {

        // A null clip, from a missing entry or an empty name list, skips both the wait and the
        // playback.
        if (null != ac)
        {
            yield return new WaitForSeconds(delay);
            // The coroutine belongs to YieldHelper, so it can outlive this component during the
            // delay; this check skips playback once the source is gone.
            if (null != effectAudioSource)
            {
                // Volume is read when the sound plays, so a change to the effect volume applies to
                // the next sound.
                effectAudioSource.volume = AudioManager.instance.effectVolume;
                effectAudioSource.PlayOneShot(ac);
            }
        }
    }

    public void Stop()
    {
        // Only stops the source; sounds whose coroutine is still waiting out its delay play
        // afterwards.
        effectAudioSource.Stop();
    }

    private NormalEntity getAudio(MapRoleActionType type)
    {
        switch (type)
        {
            case MapRoleActionType.Attack:
                return attackAudio.atkAudios;
            case MapRoleActionType.Spec01:
                return spec01Audio.atkAudios;
            case MapRoleActionType.Spec02:
                return spec02Audio.atkAudios;
            case MapRoleActionType.Spec03:
                return spec03Audio.atkAudios;
            case MapRoleActionType.Skill:
                return skillAudio.atkAudios;
            case MapRoleActionType.Die:
                return dieAudio;
            case MapRoleActionType.Hit:
                return hitAudio;
            default:
                return null;
        }
    }

    private NormalEntity getRoleAudio(MapRoleActionType type)
    {
        switch (type)
        {
            case MapRoleActionType.Attack:
                return attackAudio.roleAudios;
            case MapRoleActionType.Spec01:
                return spec01Audio.roleAudios;
            case MapRoleActionType.Spec02:
                return spec02Audio.roleAudios;
            case MapRoleActionType.Spec03:
                return spec03Audio.roleAudios;
            case MapRoleActionType.Skill:
                return skillAudio.roleAudios;
            default:
                return null;
        }
    }

    private NormalEntity getAtkHitAudio(MapRoleActionType type)
    {
        switch (type)
        {
            case MapRoleActionType.Attack:
                return attackAudio.atkHitAudios;
            case MapRoleActionType.Spec01:
                return spec01Audio.atkHitAudios;
            case MapRoleActionType.Spec02:
                return spec02Audio.atkHitAudios;
            case MapRoleActionType.Spec03:
                return spec03Audio.atkHitAudios;
            case MapRoleActionType.Skill:
                return skillAudio.atkHitAudios;
            default:
                return null;
        }
    }

    private NormalEntity getNormalAudio(NormalEntity entity)
    {
        return null;
    }

}
