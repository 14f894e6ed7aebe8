/*
 * Four wiper laser states with explicit values 0 to 3.
 */
using UnityEngine;

public enum WIPERLASERBULLET_STATE
{
    WIPERLASERBULLET_START = 0,
    WIPERLASERBULLET_WAIT = 1,
    WIPERLASERBULLET_BACK = 2,
    WIPERLASERBULLET_END = 3,
}
