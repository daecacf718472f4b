using System.Collections.Generic;
using Assets.Code.Model.SolarSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the resources of the player's selected spatial object as a red or green marker per
/// resource, never as a tonnage.
/// </summary>
public class PopupGeoScan : Popup
{
    [System.Serializable]
    public class UI
    {
        public List<Image> ResourceIcon;
        public List<Text> ResourceValue;
        public RectTransform PanelAnomaly;
    }

    public UI ui;

    /// <summary>
    /// Show the popup
    /// </summary>
    public override void Show()
    {
        // Base for animation opening popup
        base.Show();

        // Get the player's currently selected spatio object so that we can display information about the resources it contains
        IHasResources selectedSpatialObjectInfo = GameplayManager.Instance.Player.SelectedSpatialObjectInfo;

        // Display the resources in the planet
        int counter = 0;
        // Only resources with more than 0 tons take a row, packed from the first row, so the icon
        // and value lists need at least as many entries as such resources.
        for (int i = 0; i < selectedSpatialObjectInfo.ListResourceQuantity.Count; i++)
        {
            var res = selectedSpatialObjectInfo.ListResourceQuantity[i];
            if (res.Tons > 0)
            {
                // Find the resource data
                var resData = Data.Instance.Resources.Find(r => r.Type == res.ResourceType);
                // Activate the UI game object
                ui.ResourceIcon[counter].gameObject.SetActive(true);
                // Assign the icon
                ui.ResourceIcon[counter].sprite = resData.IconBuild;
                // Assign the color and corresponding text and color
                if (res.Tons <11)
                {
                    // 1 to 10 tons shows a red "-" and 11 or more a green "+"; e.g. 10 tons gives
                    // "-", 11 gives "+".
                    ui.ResourceValue[counter].text = "-";
                    ui.ResourceValue[counter].color = RenderingReference.Instance.RenderingData.Red;
                }
                else
                {
                    ui.ResourceValue[counter].text = "+";
                    ui.ResourceValue[counter].color = RenderingReference.Instance.RenderingData.Green;
                }
                // Increment the counter
                counter++;
            }
        }
        // Deactivate the remaining resource ui 
        for (; counter < ui.ResourceIcon.Count;counter++)
        {
            // Rows activated on an earlier showing stay active unless turned off here.
            ui.ResourceIcon[counter].gameObject.SetActive(false);
        }
        // Show if there is an artificial anomaly on the planet
        PlanetInfo planetInfo = GameplayManager.Instance.Player.SelectedSpatialObjectInfo as PlanetInfo;
        // Objects that are not planets never show the anomaly panel.
        if (planetInfo != null)
        {
            ui.PanelAnomaly.gameObject.SetActive(planetInfo.HasArtifact);
        }
        else
        {
            ui.PanelAnomaly.gameObject.SetActive(false);
        }
        // Called on every showing of the popup.
        AchievementManager.Instance.UnlockAchievement(AchievementType.ScanAPlanet);
    }
}
