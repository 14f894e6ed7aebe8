/*
 * Names a returning bullet's three states, with explicit values 0 to 2.
 */
using UnityEngine;

public enum RETURNBULLET_STATE
{
   RETURNBULLET_ATTACK = 0,
   RETURNBULLET_CHARGE = 1,
   RETURNBULLET_BACK = 2,
}
