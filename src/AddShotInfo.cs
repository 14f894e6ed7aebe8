/*
 * Holds a single integer Id and nothing else.
 */
using UnityEngine;

public class AddShotInfo
{
    public AddShotInfo()
	{

	}

	public int Id { get; set; }
}
