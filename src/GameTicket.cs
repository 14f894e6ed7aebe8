/*
 * Holds a ticket count together with a refresh interval and the next update time. It has no logic
 * of its own.
 */
using UnityEngine;
using System;

public class GameTicket {
    public GameTicket() { }

    private int quantity;
    public int Quantity
    {
        get { return quantity; }
        set { quantity = value; }
    }
    public int RefreshInterval;
    public DateTime NextUpdate;
}
