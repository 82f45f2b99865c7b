/*
 * Snap progress stages in order: no target, target set, moving, finished.
 */
using UnityEngine;

namespace SuperScrollView
{
    public enum SnapStatus
    { 
        NoTargetSet = 0,
        TargetHasSet = 1,
        SnapMoving = 2,
        SnapMoveFinish = 3,
    }
}
