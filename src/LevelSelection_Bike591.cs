using UnityEngine;

/// <summary>The level selection panel's missions and levels, each with its lock.</summary>
public class LevelSelection_Bike591 : MonoBehaviour
{
    public GameObject[] Missions, MissionLocks, Levels, LevelLocks;
}
