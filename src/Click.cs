/*
 * Holds the player's gold as a long, which the ad and share scripts and the tests change.
 */
using UnityEngine;

public class Click : MonoBehaviour
{
    public long gold;
}
