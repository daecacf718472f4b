/*
 * Serializable state of the current run, held by GameplayManager: known words, ship, selected
 * space object, gauges, ranges and current star position.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Model.SolarSystem;
using UnityEngine;

[Serializable]
public class Player
{
    public enum GameOverType
    {
        None
    }

    public List<string> ListKnownWords = new List<string>();
    public SpaceShip SpaceShip;
    /// <summary>
    /// Typed by the interface, so any IHasResources, such as a PlanetInfo, can be the selection.
    /// </summary>
    public IHasResources SelectedSpatialObjectInfo;
    public GameOverType GameOver;
    public bool IsPlayingTutorial;
    public bool IsLoadingGame;
    /// <summary>Gauges, each from 0 to 100.</summary>
    public int Fuel;
    public int Oxygen;
    public int Hull;
    public float TelescopeRange;
    public float SpaceFolderRange;
    public Vector3 CurrentStarPosition;
}
