/*
 * Scene singleton that holds the game's lists of achievements, words, alien races and resources,
 * reached through Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data : MonoBehaviour
{
    public static Data Instance;

    public List<Achievement> Achievements = new List<Achievement>();
    public List<Word> Words = new List<Word>();
    public List<AlienRace> AlienRaces = new List<AlienRace>();
    public List<Resource> Resources = new List<Resource>();

    private void OnEnable()
    {
        Instance = this;
    }
}
