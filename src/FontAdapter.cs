/*
 * On start, sets the font size of the attached Text by device class, using a nonzero per-object
 * size or else the shared default from RenderingReference.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontAdapter : MonoBehaviour 
{
    public int SpecificFontSizeMobile;
    public int SpecificFontSizeComputer;

    private Text _text;

	// Use this for initialization
	void Start () 
	{
        _text = this.GetComponent<Text>();
        if (GameplayManager.IsMobile())
        {
            // Zero means no override, so the shared mobile size is used instead.
            if (SpecificFontSizeMobile != 0)
            {
                _text.fontSize = SpecificFontSizeMobile;
            }
            else
            {
                _text.fontSize = RenderingReference.Instance.RenderingData.FontSizeMobile;
            }
        }
        else
        {
            if (SpecificFontSizeComputer != 0)
            {
                _text.fontSize = SpecificFontSizeComputer;
            }
            else
            {
                _text.fontSize = RenderingReference.Instance.RenderingData.FontSizeComputer;
            }
        }
	}
}
