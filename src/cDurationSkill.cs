/*
 * Holds one timed skill effect: duration and interval timers, affect type, value and effect.
 */
using UnityEngine;

[System.Serializable]
//定义技能延迟率
public class cDurationSkill
{
	public MYTIME durationtime = new MYTIME ();
	public MYTIME intervaltime;

	public EM_SKILL_VALUE_TYPE skill_affect_type = EM_SKILL_VALUE_TYPE.none;//技能影响类型，影响属性，掉血，眩晕，空中状态等等
	public float affect_value = 0f;//影响值，掉血，mask类型1
	public EffectAI effectAI = null;
}
