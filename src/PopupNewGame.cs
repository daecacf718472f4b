/*
 * Popup for new-game settings: difficulty, tutorial, cemetery gates and stellar twilight. Show
 * copies the current Parameters and redraws each control. The toggles edit the live Parameters and
 * recolour their check. Cancel puts the copy back, and Apply saves and passes the tutorial choice
 * to the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupNewGame : Popup {
    [System.Serializable]
    public class UI
    {
        public Text DifficultyText;
        public Image TutoCheck;
        public Image CemetryCheck;
        public Image TwilightCheck;
    }

    public UI ui;

    public Color CheckOn;
    public Color CheckOff;

    /// <summary>
    /// Labels indexed 0 for normal and 1 for easy; Show replaces them with localized text.
    /// </summary>
    public string[] Difficulty = new string[] { string.Empty, string.Empty };

    private Parameters _previousParameters;

    public override void Show()
    {
        // Instantiate makes a separate Parameters object, so edits made through the popup leave
        // this snapshot as it was.
        _previousParameters = Instantiate(GameplayManager.Instance.Parameters);
        
        Difficulty = new string[] {
            LanguageDictionary.Instance.GetInterfaceDesc("normalDiff"),
            LanguageDictionary.Instance.GetInterfaceDesc ("easyDiff")
        };

		ComputeDifficulty();
        ComputeTutorial();
		ComputeCemetry();
        ComputeTwilight();
        base.Show();
    }

    public void Cancel() {
        // Swaps the whole Parameters reference back to the snapshot, dropping every change made
        // since Show.
        GameplayManager.Instance.Parameters = _previousParameters;
        Hide();
    }

    public void Apply()
    {
        GameplayManager.Instance.Parameters.Save();
        // The tutorial choice is copied to the player here, besides being saved in Parameters.
        GameplayManager.Instance.Player.IsPlayingTutorial = GameplayManager.Instance.Parameters.IsPlayingTutorial;
        Hide();
    }

    private void ComputeDifficulty() {
        ui.DifficultyText.text = Difficulty[GameplayManager.Instance.Parameters.EasyGame ? 1 : 0];
    }


    public void ChangeDifficulty(int value) {
        // Only -1 selects easy; any other value, 1 included, selects normal.
        GameplayManager.Instance.Parameters.EasyGame = (value == -1);
        ComputeDifficulty();
    }

    private void ComputeTutorial()
    {
        ui.TutoCheck.color = GameplayManager.Instance.Parameters.IsPlayingTutorial ? CheckOn : CheckOff;
    }

    public void ToggleTutorial()
    {
        GameplayManager.Instance.Parameters.IsPlayingTutorial = !GameplayManager.Instance.Parameters.IsPlayingTutorial;
        ComputeTutorial();
    }
	
	private void ComputeCemetry()
	{
		ui.CemetryCheck.color = GameplayManager.Instance.Parameters.CemeteryGates ? CheckOn : CheckOff;
	}
	
	public void ToggleCemetry()
	{
		GameplayManager.Instance.Parameters.CemeteryGates = !GameplayManager.Instance.Parameters.CemeteryGates;
		ComputeCemetry();
	}

    private void ComputeTwilight()
    {
        ui.TwilightCheck.color = GameplayManager.Instance.Parameters.StellarTwilight ? CheckOn : CheckOff;
    }

    public void ToggleTwilight()
    {
        GameplayManager.Instance.Parameters.StellarTwilight = !GameplayManager.Instance.Parameters.StellarTwilight;
        ComputeTwilight();
    }
}
