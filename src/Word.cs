/*
 * Serializable record holding two strings, a Human one and an Alien one.
 */
using System;

[Serializable]
public class Word
{
    public string Human;
    public string Alien;
}
