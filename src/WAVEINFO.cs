/*
 * Holds one wave's gold bonus percentage and its list of stage limits.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class WAVEINFO
{
	public int gold_bonus = 100;	// percent
	public List<EM_STAGELIMIT> list_limit = new List<EM_STAGELIMIT>();
}
