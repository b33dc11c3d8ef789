using System;

/// <summary>
/// The record of a played mission: its id and best score.
/// </summary>
[Serializable]
public class MISSIONSAVEINFO
{
	public int id_mission;
	public int score;
}
