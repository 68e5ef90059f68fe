/*
 * Singleton that places battle effects on roles. The entry points either clone prefabs or play
 * effects already under a root. PlayEffect picks the host role: the attacker for attack effects,
 * the target otherwise. It computes world-space from and to points from the roles' attach points
 * and offsets. It then parents the effect beside the host, copying position and mirrored scale.
 * PlaySingleEffect sets the layer, activates the effect and calls EffectInfo.Play, after which
 * EffectInfo handles delay, flight and destruction.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public class EffectManager : MonoBehaviour, ISington
{
    static EffectManager _inst = null;

    static public EffectManager Instance
    {
        get
        {
            if (null == _inst)
            {
                // Created lazily on first access.
                _inst = SingtonMng.GetMono<EffectManager>();
            }

            return _inst;
        }
    }

    public void SingtonInit()
    {
    }


    private void PlaySingleEffect(EffectInfo info, int layer)
    {
        Transform[] trans = info.transform.GetComponentsInChildren<Transform>(true);
        // The layer is set on all descendants, including inactive ones, so the effect renders with
        // the same camera culling as the chosen role.
        for (int i = 0; i < trans.Length; i++) {
            trans[i].gameObject.layer = layer;
        }

        if (null == info)
        {
            return;
        }
        // Activation must precede Play, because EffectInfo.Play only initialises active objects.
        info.gameObject.SetActive(true);
        info.Play();
    }


    public void PlayEffects(EffectInfo[] info, BattleRole fromRole, BattleRole toRole,System.Action onPlayFinish = null)
    {
        // Zero delay.
        PlayEffectsDelay(info, fromRole, toRole, 0, onPlayFinish);
    }

    public void PlayEffectsDelay(EffectInfo[] info, BattleRole fromRole, BattleRole toRole, float delay, System.Action onPlayFinish = null)
    {
        // Zero offset.
        PlayEffectsOffset(info, fromRole, toRole, delay, Vector3.zero, onPlayFinish);
    }

    public void PlayEffectsOffset(EffectInfo[] info, BattleRole fromRole, BattleRole toRole, float delay, Vector3 offset, System.Action onPlayFinish = null)
    {
        for (int i = 0, len = info.Length; i < len; i++)
        {
            BattleRole role = null;

            // Unity's bool conversion also treats destroyed objects as missing.
            if (info[i])
            {
                role = info[i].isAtkEffect ? fromRole : toRole;
            }

            // On the first missing effect or role, the callback fires and the loop stops, so later
            // entries are not spawned. onPlayFinish is not called after successful spawns.
            if (null == info[i] || null == role)
            {
                if (null != onPlayFinish)
                {
                    onPlayFinish();
                }
                return;
            }

            if (null == info[i])
            {
                if (null != onPlayFinish)
                {
                    onPlayFinish();
                }
                return;
            }

            // The clone is changed, so the prefab's startDelay and offset stay intact. For
            // example, a prefab delay of 0.2 plus a delay of 0.3 gives the clone 0.5.
            EffectInfo effect = GameObject.Instantiate(info[i]).GetComponent<EffectInfo>();
            effect.startDelay += delay;
            effect.offset += offset;

            PlayEffect(effect, fromRole, toRole);
        }
    }

    public void PlayEffectOffset(EffectInfo info, BattleRole fromRole, BattleRole toRole, float delay, Vector3 offset, System.Action onPlayFinish = null)
    {
        BattleRole role = null;

        if (info)
        {
            role = info.isAtkEffect ? fromRole : toRole;
        }

        // Same checks as PlayEffectsOffset, for a single effect.
        if (null == info || null == role)
        {
            if (null != onPlayFinish)
            {
                onPlayFinish();
            }
            return;
        }

        EffectInfo effect = GameObject.Instantiate(info).GetComponent<EffectInfo>();
        effect.startDelay += delay;
        effect.offset += offset;

        PlayEffect(effect, fromRole, toRole);
    }


    public void PlayEffect(EffectInfo info, BattleRole fromRole, BattleRole toRole)
    {
        try
        {

            // The role the effect is placed beside.
            BattleRole role = info.isAtkEffect ? fromRole : toRole;

            // fromRole is needed in every case, since it supplies the layer. toRole is needed only
            // for non-attack effects. The clone is destroyed if the host is inactive.
            if (null == fromRole || (null == toRole && !info.isAtkEffect) || !role.gameObject.activeSelf)
            {
                Object.Destroy(info.gameObject);
                return;
            }

            // Kept hidden while positioned; PlaySingleEffect reactivates it.
            info.gameObject.SetActive(false);

            Transform putTrans = PlacePosToTransform(info.putSection, info.isAtkEffect ? fromRole : toRole);

            // The offset moves the start point for attack effects and the end point otherwise.
            var fromOffset = info.isAtkEffect ? info.offset : Vector3.zero;
            var toOffset = info.isAtkEffect ? Vector3.zero : info.offset;

            if (info.showType == EffectShowType.Normal)
            {
                // Normal effects start at the attacker's foot point with the offset in its local
                // space, whichever role hosts them.
                info.from = fromRole.footPoint.TransformPoint(fromOffset);
            }
            else if (info.showType == EffectShowType.VerticalFall)
            {
                // The start is raised by ctrlParam along putTrans's local up, matching the fall
                // height used by the flight path.
                info.from = putTrans.TransformPoint(Vector3.up * info.ctrlParam + fromOffset); //底图旋转后，更改点位
            }
            else
            {
                info.from = putTrans.TransformPoint(fromOffset); //底图旋转后，更改点位
            }

            if (info.showType != EffectShowType.Normal)
            {
                // Flight ends on the other role; if it is missing, to is set to from, so the effect
                // does not fly and stays beside its role.
                BattleRole toEffectRole = info.isAtkEffect ? toRole : fromRole;

                if (toEffectRole)
                {
                    info.to = PlacePosToTransform(info.toSection, toEffectRole).TransformPoint(toOffset);  //底图旋转后，更改点位
                }
                else
                {
                    info.to = info.from;
                }
            }

            // Placed as a sibling of the host role at the same local position, with rotation
            // reset.
            info.transform.SetParent(role.transform.parent, false);
            info.transform.localEulerAngles = Vector3.zero;
            info.transform.localPosition = role.transform.localPosition;
            if (!info.lockScale)
            {
                if (role.IsMirror())
                {
                    var localScale = role.transform.localScale;
                    // A mirrored host gets an effect scale with X negated, so the effect flips
                    // too.
                    info.transform.localScale = new Vector3(-localScale.x, localScale.y, localScale.z);

                    //魔板不需要镜像反转
                    if (info.putSection == PlacePos.Foot)
                    {
                        // Negating all three multipliers turns each followed angle into its
                        // negative.
                        info.followAngleAxis *= -1f;
                    }
                }
                else
                {
                    info.transform.localScale = role.transform.localScale;
                }
            }

            // EffectInfo.Init clears this follow target again if the effect flies.
            info.SetFollowTrans(putTrans);

            // The layer comes from fromRole, even when toRole hosts the effect.
            PlaySingleEffect(info, fromRole.gameObject.layer);
        }
        catch (System.Exception e)
        {
            // The exception is logged and the effect is left as it was, not destroyed.
            Debug.LogError(e.ToString());
            Debug.LogWarning(info);
        }
    }

    public void PlayAt(GameObject effectRoot, BattleRole role)
    {
        // The root is activated first so GetComponentsInChildren finds the effects.
        effectRoot.gameObject.SetActive(true);
        EffectInfo[] infos = effectRoot.GetComponentsInChildren<EffectInfo>();

        if (infos != null)
        {
            for (int i = 0; i < infos.Length; i++)
            {
                EffectInfo info = infos[i];
                info.gameObject.SetActive(false);

                // The first non-Normal effect aborts the rest, but the effects before it have
                // already been played.
                if (info.showType != EffectShowType.Normal)
                {
                    Debug.LogWarning("Use Play instead when showType != Normal");
                    return;
                }

                Transform putTrans = PlacePosToTransform(info.putSection, role);

                if (null != putTrans)
                {
                    // Parented under the role's foot point, unlike PlayEffect, which uses a
                    // sibling of the role.
                    info.transform.SetParent(role.footPoint, false);
                    info.transform.localEulerAngles = Vector3.zero;
                    info.SetFollowTrans(putTrans);

                    PlaySingleEffect(info, role.gameObject.layer);
                }
                else
                {
                    // Reached only when the role is null, or no point matched and heroAnim is
                    // missing.
                    Destroy(info.gameObject);
                }
            }
        }
    }

    public void PlayByName(string name, BattleRole role, BattleRole defRole)
    {
        // Loading is asynchronous. The clone is passed to PlayEffect, whose null checks handle
        // roles that are gone by the time the asset arrives.
        Loader.LoadAsset(name, (obj) =>
        {
            GameObject effectObj = GameObject.Instantiate(obj) as GameObject;
            EffectInfo info = effectObj.GetComponent<EffectInfo>();
            PlayEffect(info, role, defRole);
        },
        () =>
        {
            Debug.LogError("can not find effect " + name);
        });
    }

    Transform PlacePosToTransform(PlacePos pos, BattleRole role)
    {
            Transform putTrans = null;

        // A null role gives null, so callers must check before use.
        if (null == role)
        {
            return putTrans;
        }

            // PlacePos values without a branch here, such as Foot, fall through to the foot-point
            // fallback.
            if (pos == PlacePos.Head)
            {
                putTrans = role.headPoint;
            }
            else if (pos == PlacePos.Body)
            {
                putTrans = role.bodyPoint;
            }
            else if (pos == PlacePos.HandLeft)
            {
                putTrans = role.leftHand;
            }
            else if (pos == PlacePos.HandRight)
            {
                putTrans = role.rightHand;
            }
            else if (pos == PlacePos.Pelvis)
            {
                putTrans = role.pelvis;
            }
            else if (pos == PlacePos.RightFoot)
            {
                putTrans = role.rightFoot;
            }
            else if (pos == PlacePos.LeftFoot)
            {
                putTrans = role.leftFoot;
            }
            else if (pos == PlacePos.WeaponPoint1)
            {
                putTrans = role.weaponPoint1;
            }
            else if (pos == PlacePos.WeaponPoint2)
            {
                putTrans = role.weaponPoint2;
            }

            //没找到节点 则返回脚底
        if (null == putTrans && null != role.heroAnim)
        {
                putTrans = role.footPoint;
            }

            return putTrans;
        }

}
