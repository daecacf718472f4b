/*
 * Lets the player pick a depth with a slider and with plus and minus buttons, shows the value as
 * text, and tints the bar by range. Awake sends the stored value, or 5 on first use, through the
 * same handler the slider calls.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Model;
using Assets.Code.Model.SolarSystem;
using Assets.Code.Utils;

public class PopupProbe : Popup
{
    [System.Serializable]
    public class UI
    {
        public Slider Slider;
        public Text Description;
        public Text FuelText;
        public Image SlideBar;
    }

    public UI ui;
    /// <summary>
    /// float.MinValue marks that no value has been set yet.
    /// </summary>
    private float _value = float.MinValue;

    public override void Awake()
    {
        base.Awake();
        if (_value == float.MinValue)
        {
            _value = 5;
        }
        Slider_ValueChanged(_value);
    }

    public void Add()
    {
        // The Slider clamps to its own range, so pressing at a limit changes nothing.
        ui.Slider.value = ui.Slider.value + 1;
    }

    public void Subtract()
    {
        ui.Slider.value = ui.Slider.value - 1;
    }

    public void Slider_ValueChanged(float value)
    {
        _value = value;
        // Without the language dictionary nothing is redrawn, but the value is still stored.
        if (LanguageDictionary.Instance != null)
        {
            ui.Description.text = string.Format(LanguageDictionary.Instance.GetInterfaceDesc("mineDepth"), (int)value);
            ui.FuelText.text = ((int) value).ToString();
            Color c = RenderingReference.Instance.RenderingData.ColorNoProblem;
            // The tests use the raw float while the text truncates it, so 7.5 shows "7" but
            // already gets the problem color. Values above 4 and up to 7 get the warning color.
            if (value > 7)
            {
                c = RenderingReference.Instance.RenderingData.ColorProblem;
            }
            else
            {
                if (value > 4)
                {
                    c = RenderingReference.Instance.RenderingData.ColorWarning;
                }
            }
            this.ui.SlideBar.color = c;
        }
        
    }
}
