/*
 * Serializable set of inspector-set font sizes for mobile and computer, plus status colors.
 */
using System;
using UnityEngine;

[Serializable]
public class RenderingData
{
    public int FontSizeMobile;
    public int FontSizeComputer;
    public Color Red;
    public Color Green;
    public Color ColorNoProblem;
    public Color ColorWarning;
    public Color ColorProblem;
}
