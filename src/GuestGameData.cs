/*
 * Records when a guest last played and how many plays were counted.
 */
using System;

public class GuestGameData 
{
	public DateTime lastPlayed;
    public int countPlayed;
}
