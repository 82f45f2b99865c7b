// Stand-in for the SPUM asset's SPUM_Prefabs (global namespace): plays a unit's animation states on its
// Animator. No animation is drawn; while the attack state plays, the attack clip's animation event
// CastPlacementAttackSkill is sent once per cycle, as Unity delivers animation events: by method name
// to the MonoBehaviours on the Animator's GameObject (this object when that one has no receiver).
using System.Linq;
using System.Reflection;
using UnityEngine;

public class SPUM_Prefabs : MonoBehaviour
{
    const int AttackState = 1;
    /// <summary>Length of the attack clip at speed 1; SetAttackSpeed(attackSpeed / 2) then gives attackSpeed hits per second.</summary>
    const float AttackClipLength = 0.5f;
    const string AttackEvent = "CastPlacementAttackSkill";
    static readonly string[] StateNames = { "1_Run", "2_Attack", "3_Death" };

    public Animator _anim;

    int playing = -1;
    float cycleTime;

    /// <summary>0 run, 1 attack, 2 death.</summary>
    public void PlayAnimation(int num)
    {
        if (num < 0 || num >= StateNames.Length) return;
        playing = num;
        cycleTime = 0f;
        if (_anim != null) _anim.Play(StateNames[num]);
    }

    public void SetAttackSpeed(float speed)
    {
        if (_anim != null) _anim.speed = speed;
    }

    public void ResetAttackSpeed() { SetAttackSpeed(1f); }

    void Update()
    {
        if (playing != AttackState || _anim == null) return;
        cycleTime += Time.deltaTime * _anim.speed;
        // The small tolerance keeps float sums of frame times from delaying a hit by a frame.
        while (cycleTime >= AttackClipLength - 1e-4f && playing == AttackState)
        {
            cycleTime -= AttackClipLength;
            EventReceiver().SendMessage(AttackEvent, SendMessageOptions.DontRequireReceiver);
        }
    }

    GameObject EventReceiver()
    {
        GameObject animated = _anim.gameObject;
        bool handles = animated.GetComponents<MonoBehaviour>().Any(mb =>
            mb.GetType().GetMethod(AttackEvent, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
        return handles ? animated : gameObject;
    }
}
