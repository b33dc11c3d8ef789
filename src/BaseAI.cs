/*
 * A serializable base class whose virtual CreateEffect only logs the effect's name and slot.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseAI
{
	public virtual void CreateEffect(int slot, string name, bool loop)
	{
		Debug.Log("Effect " + name + " at " + slot);
	}
}
