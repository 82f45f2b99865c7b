/*
 * Groups fixed numeric settings under one class so that callers refer to them by name instead of
 * repeating literals.
 */
using UnityEngine;

public class SettingsConst
{
	public const int MANA_RECOVER_SPEED = 1;
	public const int MAX_SHIELD = 3000;
	public const float LINK_ALIVE_TIMER = 10f;
	public const int DICISION_LOOP_TIME = 20;
	public const float ENEMY_PREPARE_TIME = 5f;
	public const int ENEMY_IDLE_VALUE = 1;
	public const float FLY_SKILL_BACK_OFF_TIME = 0.1f;
	public const float FLY_SKILL_BACK_OFF_SPEED = 3f;
}
