using System;

/// <summary>
/// An owned item, role or equip slot: count -1 is owned for good, 0 none, N uses left.
/// </summary>
[Serializable]
public class OWNITEM
{
	public int id;
	public int count;

	public OWNITEM()
	{
	}

	public OWNITEM(int id, int count)
	{
		this.id = id;
		this.count = count;
	}

	/// <summary>
	/// Copies the values, so the copy can change without touching the source.
	/// </summary>
	public virtual void Assign(OWNITEM src)
	{
		id = src.id;
		count = src.count;
	}
}
