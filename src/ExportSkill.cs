/*
 * Drives a skill timeline preview between an attacker and a defender, and writes the timeline's
 * clips out as a Lua data table. Awake picks and orients the two roles, records their start
 * positions and switches the director to manual updates, so Update alone advances the graph each
 * frame. While it advances the graph, Update watches time-scale tracks and freezes the game for
 * the number of frames each clip gives, then resumes. An on-screen button calls export, which
 * walks every track and clip and lets each clip asset append its own fields.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;
using System.IO;
using System.Globalization;
using System.Text;
using System.Linq;

public class ExportSkill : MonoBehaviour {
    public string   skillName;
    PlayableDirector director;
    AutoFocusCamera auto;
    public BattleRole atk;
    public BattleRole def;
    public Camera camera;
    [HideInInspector] public Vector3 atkStartPos;
    [HideInInspector] public Vector3 defStartPos;

    void Awake() {
        director = this.GetComponent<PlayableDirector>();
        if (null == auto) auto = this.GetComponentInChildren<AutoFocusCamera>();
        var roles = this.GetComponentsInChildren<BattleRole>();
        // Roles set in the inspector win; otherwise the first BattleRole among the children
        // becomes the attacker and the second the defender, and both must end up set because the
        // lines below use them without a check.
        if (null == atk && roles.Length >= 1) atk = roles[0];
        if (null == def && roles.Length >= 2) def = roles[1];
        AtlasRelative.Init();
        atk.transform.localScale = Vector3.one;
        def.transform.localScale = Vector3.one;
        atk.transform.localEulerAngles = Vector3.up * 90;
        def.transform.localEulerAngles = Vector3.up * 90;
        if (atk.transform.localPosition.x > 0) {
            atk.FaceTo(-1);
        }
        else {
            def.FaceTo(-1);
        }
        atkStartPos = atk.transform.position;
        defStartPos = def.transform.position;
        // Manual mode stops the director from advancing on its own; Update evaluates it with
        // Time.deltaTime, which is zero while Time.timeScale is zero, so a hit pause also freezes
        // the timeline.
        director.timeUpdateMode = DirectorUpdateMode.Manual;
    }
    void Start() {
        if (null != atk)
            auto.SetObj(atk.gameObject);
        if (null != def)
            auto.SetObj(def.gameObject);
        skillName = director.playableAsset.name;
    }

    /// <summary>
    /// Length of the current pause in real seconds, replaced from each time-scale clip as it is
    /// reached.
    /// </summary>
    private double pauseTime = 0.5f; //暂停的时长
    private bool isPause;
    private double realTime;
    /// <summary>
    /// Index of the last time-scale clip whose start has been passed; -1 means none yet, and the
    /// one counter is shared by every time-scale track.
    /// </summary>
    int scaleIndex = -1;
    // Update is called once per frame
    void Update() {
        double time = 0;
        // Any exception from the graph is swallowed and time stays 0, which can rewind the index
        // below.
        try {
            if (!director.playableGraph.IsPlaying()) return;
            director.playableGraph.Evaluate(Time.deltaTime);
            time = director.time;
        }
        catch (System.Exception) {
        }
        if (!isPause) {
            foreach (var item in director.playableAsset.outputs) {
                var track = item.sourceObject as TimelineTScaleTrack;
                if (null != track) {
                    TimelineClip[] clips = track.GetClips().ToArray();
                    if (clips.Length != 0) {
                        // A time before the first clip, as after the timeline restarts, rewinds
                        // the index so the pauses fire again.
                        if (time < clips[0].start) {
                            scaleIndex = -1;
                        }
                    }
                    if (clips.Length > scaleIndex + 1 && time > clips[scaleIndex + 1].start) {
                        scaleIndex++;
                        isPause = true;
                        // Clip frames are converted at 60 per second, so a clip with frame 6
                        // pauses for about 0.1 s.
                        this.pauseTime = (clips[scaleIndex].asset as TimelineTScaleAsset).frame * 0.016666668f;
                        realTime = 0;
                        Time.timeScale = 0;
                    }
                }
            }
        }
        else {
            // Unscaled time is needed here because scaled delta time stays zero while the game is
            // paused.
            realTime += Time.unscaledDeltaTime;
            if (realTime >= pauseTime) {
                isPause = false;
                Time.timeScale = 1;
            }
        }
    }

    void export() {
        if (null == director) return;
        StringBuilder sb = new StringBuilder();
        sb.Append(string.Format("resmng.prop_skill_data[\"{0}\"] = ", skillName));

        sb.AppendLine("{");
        foreach (var output in director.playableAsset.outputs) {
            // Each track is bound to this object before its clips are read.
            director.SetGenericBinding(output.sourceObject, this.gameObject);
            var track = output.sourceObject as TrackAsset;
            foreach (var clip in track.GetClips()) {
                var asset = clip.asset as TimelineActionBase;
                sb.AppendLine("{");
                // Invariant culture keeps a dot as the decimal separator in the Lua numbers.
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "    start_time = {0},", clip.start));
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "    end_time = {0},", clip.end));
                // Every clip asset must be a TimelineActionBase, whose export appends the
                // clip-specific fields inside the same braces.
                asset.export(sb);
                sb.AppendLine("},");
            }
        }

        sb.AppendLine(string.Format("skill_distance = {0},", 2));
        sb.AppendLine("}");

        // The path is relative to the working directory, and the write replaces any earlier export
        // of the same skill.
        File.WriteAllText("Assets/Lua/data/manual/skill/skill_" + skillName + ".lua", sb.ToString());
    }

    void OnGUI() {
        GUI.Label(new Rect(10, 10, 100, 30), "技能名：" + skillName);
        if (GUI.Button(new Rect(10, 60, 100, 30), "导出Lua")) {
            export();
        }
    }
}
