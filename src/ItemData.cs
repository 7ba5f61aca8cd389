/*
 * Item rarity tiers and item kinds; TradeGUI pays a different gold rate per item for each quality
 * tier.
 */
using UnityEngine;

public enum ItemQuality
{
    NORMAL = 0,
    MAGIC,
    RARE,
    ELITE
}

public enum ItemType
{
    bat_wing = 0,
    bone,
    dragon_egg,
    elven_bread,
    eye_of_a_witch,
    firefly,
    ghost_chicken,
    goblin_ear,
    green_essence,
    feather,    
    claw,
    hydras_hair,
    magic_bubble,
    monster_heart,
    secret_one
}
