// Audio: AudioManager with its clip prefab, effect levels, music fades, volumes, PlaySound and RoleAudio.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AudioTests : World
{
    AudioSource[] sources;   // effect, effect loop, and the two music sources

    /// <summary>
    /// Makes a mono clip at 100 samples per second, so its sample count is seconds × 100; a
    /// 60-second clip has 6000 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 100), 1, 100, false);

    /// <summary>
    /// Lists, in order, the names of the clips that a source has played.
    /// </summary>
    static string[] Played(AudioSource s) => s.playedClips.Select(c => c.name).ToArray();

    /// <summary>
    /// Finds a music source by the name of the clip it holds, skipping the effect source
    /// sources[0]. Single throws unless exactly one other source holds that name.
    /// </summary>
    AudioSource Music(string name) => sources.Single(s => s != sources[0] && s.clip != null && s.clip.name == name);

    /// <summary>
    /// Builds a fresh AudioManager with a music volume of 0.8. It registers the given clips through
    /// a prefab carrying AudioClipPrefab, then reads back the manager's AudioSources once AddClips
    /// has run.
    /// </summary>
    AudioManager Manager(params AudioClip[] clips)
    {
        var go = new GameObject("AudioManager");
        var am = go.AddComponent<AudioManager>();
        am.avController = go.AddComponent<AudioVolumeController>();
        am.avController.musicVolume = 0.8f;
        var prefab = new GameObject("clips");
        prefab.AddComponent<AudioClipPrefab>().audioClips = clips;
        am.AddClips(EngineHost.MakePrefab(prefab));
        sources = go.GetComponents<AudioSource>();
        return am;
    }

    [Fact]
    public void Audio_PlaysEffectsByNameAndCrossFadesMusic()
    {
        // With preName set, "hit" plays "cn_hit" and "bgm_b" plays "cn_bgm_b". "bgm_a", which has
        // no prefixed clip, plays under its own name.
        AudioManager.preName = "cn_";
        var am = Manager(Clip("hit"), Clip("cn_hit"), Clip("bgm_a", 60), Clip("cn_bgm_b", 60));
        am.PlayEffect("hit", 0.5f);
        Assert.Equal(new[] { "cn_hit" }, Played(sources[0]));
        Assert.Equal(0.5f, sources[0].volume);

        am.PlayMusic("bgm_a");
        // Switching tracks cross-fades them. Thirty frames in, both sources sit at half the 0.8
        // music volume, 0.4; after the rest of the fade the new one is at 0.8 and the old one has
        // stopped.
        Frames(61);
        am.PlayMusic("bgm_b");
        Frames(30);
        Assert.Equal(0.4f, Music("bgm_a").volume, 2);
        Assert.Equal(0.4f, Music("cn_bgm_b").volume, 2);
        Frames(31);
        Assert.Equal(0.8f, Music("cn_bgm_b").volume, 4);
        Assert.False(Music("bgm_a").isPlaying);
        // Asking for the track already playing does not restart it, so its clip is recorded as
        // played only once.
        am.PlayMusic("bgm_b");
        Assert.Single(Music("cn_bgm_b").playedClips);
        am.PlayMusic("bgm_a");
        Frames(30);
        // Right after soundVolume is set in the middle of the next cross-fade, the outgoing
        // cn_bgm_b source is no longer playing.
        am.soundVolume = 0.5f;
        Assert.False(Music("cn_bgm_b").isPlaying);
    }

    [Fact]
    public void EffectLevels_DropLowerWhilePlaying_AndLoopPlaysUntilStopped()
    {
        var am = Manager(Clip("a"), Clip("b"), Clip("c"), Clip("wind"));
        // "a" is playing at level 2, so "b" at level 1 is dropped and the missing name plays
        // nothing. PlayEffectStopPrev then cuts "a" for "c" at level 3, and "b" at level 2 is
        // dropped under "c". Once "c" has ended, "b" at level 1 plays, giving a, c, b.
        am.PlayEffect("a", 1, 2);
        am.PlayEffect("b", 1, 1);
        am.PlayEffect("missing", 1, 3);
        am.PlayEffectStopPrev("c", 1, 3);
        am.PlayEffect("b", 1, 2);
        Frames(31);
        am.PlayEffect("b", 1, 1);
        Assert.Equal(new[] { "a", "c", "b" }, Played(sources[0]));

        // The loop runs on sources[1]. It keeps playing through ninety frames at the given 0.5
        // volume and stops only on StopEffectLoop.
        am.PlayEffectLoop("wind", 0.5f);
        Frames(90);
        Assert.True(sources[1].isPlaying);
        Assert.Equal(0.5f, sources[1].volume);
        am.StopEffectLoop();
        Assert.False(sources[1].isPlaying);
    }

    [Fact]
    public void Music_PauseFadesOut_RestartBreaksInAndFadesBack_SameNameIsKept()
    {
        var am = Manager(Clip("bgm", 60), Clip("bgm_b", 60));
        am.PlayMusic("bgm");
        Frames(61);
        var music = Music("bgm");
        // PauseMusic fades the source out: it is at 0.4 after thirty frames and at 0 after
        // sixty-one.
        am.PauseMusic();
        Frames(30);
        Assert.Equal(0.4f, music.volume, 2);
        // RestartMusic fades back up from where the pause left it, 0.4, reaching 0.6 after thirty
        // frames and the full 0.8 after sixty-one.
        am.RestartMusic();
        Frames(30);
        Assert.Equal(0.6f, music.volume, 2);
        Frames(31);
        Assert.Equal(0.8f, music.volume, 4);
        am.PauseMusic();
        Frames(61);
        Assert.Equal(0f, music.volume);
        // After a full pause, PlayMusic with the same name keeps the paused source and does not
        // play the clip again.
        am.PlayMusic("bgm");
        Assert.Single(music.playedClips);
        // A new track started while the music is paused comes in at volume 0. Only RestartMusic
        // raises it to 0.8 and leaves it playing.
        am.PlayMusic("bgm_b");
        Frames(61);
        Assert.Equal(0f, Music("bgm_b").volume);
        am.RestartMusic();
        Frames(61);
        Assert.Equal(0.8f, Music("bgm_b").volume, 4);
        Assert.True(Music("bgm_b").isPlaying);
    }

    [Fact]
    public void Volumes_PersistInPlayerPrefs_AndRateScalesBoth()
    {
        var am = Manager(Clip("bgm", 60));
        am.PlayMusic("bgm");
        Frames(10);
        // Music volume is soundVolume × 0.8, so 0.5 gives 0.4. Setting rateVolume to 0.5 then
        // halves both, to 0.2 for music and 0.125 for the effect volume of 0.25.
        am.soundVolume = 0.5f;
        am.effectVolume = 0.25f;
        Assert.Equal(0.4f, Music("bgm").volume, 4);
        am.rateVolume = 0.5f;
        Assert.Equal(0.2f, Music("bgm").volume, 4);
        Assert.Equal(0.125f, am.effectVolume, 4);
        // The running music stays at 0.2 over later frames.
        Frames(60);
        Assert.Equal(0.2f, Music("bgm").volume, 4);

        // A second manager reads back soundVolume 0.4 and effectVolume 0.25 from what the first
        // one stored.
        var again = Manager();
        Assert.Equal(0.4f, again.soundVolume, 4);
        Assert.Equal(0.25f, again.effectVolume, 4);
    }

    [Fact]
    public void PlaySound_PlaysOnItsTrigger_AndHandsTheEventToItsParent()
    {
        var am = Manager(Clip("sd_btn_common_small"), Clip("off"));
        var panel = new GameObject("panel");
        int clicks = 0;
        panel.AddComponent<Button>().onClick.AddListener(() => clicks++);
        // Creates the child inactive, so the PlaySound settings are in place before it is enabled.
        // A button child is made non-interactable, which makes it use audioClipDisabled.
        PlaySound Child(string name, PlaySound.Trigger trigger, bool button = false)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.SetParent(panel.transform);
            if (button)
            {
                go.AddComponent<Button>().interactable = false;
            }
            var ps = go.AddComponent<PlaySound>();
            ps.trigger = trigger;
            ps.audioClipDisabled = "off";
            go.SetActive(true);
            return ps;
        }
        var data = new PointerEventData(EventSystem.current);

        // A plain child's click plays sd_btn_common_small and is passed to the panel's Button. A
        // disabled button's click plays "off" and is not passed on. The OnDown child passes its
        // click on silently and plays on pointer down, and the OnEnable child plays as it is
        // activated.
        Child("label", PlaySound.Trigger.OnClick).OnPointerClick(data);
        Assert.Equal(1, clicks);
        Child("locked", PlaySound.Trigger.OnClick, true).OnPointerClick(data);
        Assert.Equal(1, clicks);
        var down = Child("down", PlaySound.Trigger.OnDown);
        down.OnPointerClick(data);
        Assert.Equal(2, clicks);
        down.OnPointerDown(data);
        Child("popup", PlaySound.Trigger.OnEnable);
        Assert.Equal(new[] { "sd_btn_common_small", "off", "sd_btn_common_small", "sd_btn_common_small" }, Played(sources[0]));
    }

    [Fact]
    public void RoleAudio_PicksByWeight_AfterTheDelay_AtTheVolumeOfThatMoment()
    {
        var am = Manager(Clip("v1"), Clip("v2"), Clip("v3"), Clip("swing"));
        // Wraps an AudioEntity holding names, weights and a total weight, together with the delay
        // before playing.
        RoleAudio.NormalEntity Entry(float delay, int all, string[] names, int[] weights)
        {
            var e = new GameObject("audios").AddComponent<AudioEntity>();
            e.audioNames = names;
            e.weights = weights;
            e.allWeight = all;
            return new RoleAudio.NormalEntity { audios = e, delay = delay };
        }
        var role = new GameObject("role").AddComponent<RoleAudio>();
        // The voice weights 0, 4 and 0 out of 4 leave v2 as the only pick. The die entry has all
        // weights at 0, and it plays its first name, v3.
        role.attackAudio = new RoleAudio.AttackEntity
        {
            roleAudios = Entry(0.5f, 4, new[] { "v1", "v2", "v3" }, new[] { 0, 4, 0 }),
            atkAudios = Entry(0, 1, new[] { "swing" }, new[] { 1 }),
        };
        role.dieAudio = Entry(0, 2, new[] { "v3", "v1" }, new[] { 0, 0 });
        // The RoleAudio object carries its own AudioSource, which is read here to see what it
        // played.
        var source = role.GetComponent<AudioSource>();

        role.PlayEffect(MapRoleActionType.Attack);
        // The swing has no delay and plays at once. The voice waits its 0.5 second delay: it has
        // not played after 14 frames, has played after 16, and uses the effect volume of 0.5 set
        // during the wait.
        Frames(1);
        Assert.Equal(new[] { "swing" }, Played(source));
        am.effectVolume = 0.5f;
        Frames(13);
        Assert.Single(source.playedClips);
        Frames(2);
        Assert.Equal(new[] { "swing", "v2" }, Played(source));
        Assert.Equal(0.5f, source.volume);
        role.PlayEffect(MapRoleActionType.Die);
        Frames(1);
        Assert.Equal("v3", source.playedClips.Last().name);
    }
}
