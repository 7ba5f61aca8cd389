/*
 * Enumerations for a hero's location and its shop character's behaviour steps.
 */
using UnityEngine;


public enum HeroState
{
    IN_DUNGEON = 0,
    IN_SHOP
}

internal enum HeroCharState
{
    ENTER_SHOP = 0,
    TAKE_PLACE_IN_LINE,
    WAIT_IN_LINE,
    EXIT_SHOP,
    WANDER_AROUND,
    IDLE_WAIT
}
