/*
 * Spawns a named effect at one of a unit's anchor points through ResourceManager and returns the
 * object that LoadEffect gives back.
 */
using UnityEngine;

public class EffectUtils
{
    //生成特效
    public static GameObject TakeEffect(ControlBase controlBase, string EffectName, ControlSkeletonEnum controlSkeletonEnum)
    {
        Vector3 pos = Vector3.zero;
        Quaternion qua = Quaternion.identity;
        // Rotation is identity in every case. An enum value outside these four cases leaves the
        // position at Vector3.zero, so the effect appears at the world origin.
        switch (controlSkeletonEnum)
        {
            case ControlSkeletonEnum.Head:
                pos = controlBase.headPosition.transform.position;
                qua = Quaternion.identity;
                break;
            case ControlSkeletonEnum.Foot:
                pos = controlBase.footPosition.transform.position;
                qua = Quaternion.identity;
                break;
            case ControlSkeletonEnum.Body:
                pos = controlBase.bodyPosition.transform.position;
                qua = UnityEngine.Quaternion.identity;
                break;
            case ControlSkeletonEnum.Weapon:
                pos = controlBase.weaponPosition.transform.position;
                qua = UnityEngine.Quaternion.identity;
                break;
        }
        return ResourceManager.Instance.LoadEffect(EffectName, pos, qua);
    }

}
