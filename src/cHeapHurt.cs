/*
 * Two serializable integers, area and heap, with no behaviour.
 */
using UnityEngine;

//引擎编辑器需要用的类
[System.Serializable]
//定义技能伤害堆类型
public class cHeapHurt
{
	public int area;
	public int heap;
}
