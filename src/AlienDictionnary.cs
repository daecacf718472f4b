/*
 * Builds the alien vocabulary on Start by giving each Word a random alien form and each AlienRace
 * a random name. Both are stitched from two-character slices of the syllable table.
 * TranslateGamePhrase then fills the bracketed human words in a phrase. It uses the player's
 * language word for words the player knows and the alien form for all others.
 */
using UnityEngine;

public class AlienDictionnary : MonoBehaviour {
    private const string _syl = "ACCTTISRIFKOMALMNALKILGULANELDURMANASALMTELSEMAVOENSUMAZALCERZOCBARRAXAMGALBARSULENDELABARTARDAGRISBILKESGULRYLBROURTALNALCAMADKESSAVCORMIMNOGTARCRONBANLEPHINDANARBKILBONDANRISHBANMASDURADBARTRODURKURKILKARELADARGAMONDELAJACAMKESSERAMRINTARFEDINEHOLMASFEDTALALARONFIRMERBRILTAGALSENXEDANGAMTHFIRAMGANYINNOGTELGLOGLIKOMWATGLOHOKOMXGOHTOPGULDURHOLMURYLVARHONKARJOSENILINEMELSEMINEYATARRUTISAKCRONTOPISFEDALMJAJORAXBORBKALBELNIKBILKESASGESSRYLKESSBANONENLANBRILKILANTLEONUNPHILEXANTRYLLIDTESSDORMANLORKOMBAKKARLORUNTROSNOGMIMALMYINHOLMIMZALUMKARMUSJOLBAKNABMELVARMINNICERRISHTOPNIKMERINEINOGENDTHALNUBSENGALLIDNUZOCANTAKOMONELVOONDAMASOORIFONWATSAVIMOOASJUMUMOOBINANKAMORDARBLIDASPHIORDARBVALNOGBINORDKAMTESSMANAORDNALZALWATGAORDRINJUMKAMMUSORDUNGALLORLANORISJUMPHIOUMGLIKARPHILANZELUPINOOKADARRESSENMELSSRINNALELAGULRISHHOTATARISHLIDRINLANRISHOMGESSRIFRONCAJUMOORYLSEMNALDANRYLTROMYRBELSAVZELAKVOSELPINAKNISEMLESLUSBONSULYINNABLANTAHONKARRAXTALANBORGLOTARTALCALERTATPHINRISHONTATTANTARDARTOPKEDORCOMTOPVERNHOLERUKURTANVOULADONDDARULKAMKAGLIVARBANELNIKVARKAGLIONVARNATVOLIDXBAKGALRUTXEBAKNABRYLXELECORTALXMUSKARBONZELANTROSPHIN";
    public static AlienDictionnary Instance = null;

	public void OnEnable()
	{
        Instance = this;
	}

    void Start()
	{
		InitializeDictionary();
	}
	
	private void InitializeDictionary()
	{
        foreach(Word word in Data.Instance.Words)
        {
            word.Alien = GenerateAlienWord(2);
        }
        foreach (AlienRace alienRace in Data.Instance.AlienRaces)
        {
            alienRace.RaceName = GenerateAlienWord(3);
        }
	}


    private string GenerateAlienWord(int countSyllable)
    {
        string alienWord = string.Empty;

        // A hyphen is added only when Dice.Range(0, 7) returns 0.
        bool withHyphen = (Dice.Range(0, 7) == 0);

        // The bound is inclusive, so countSyllable + 1 slices are joined. GenerateAlienWord(2)
        // gives three slices and six letters, or seven with the hyphen, which goes before the
        // middle slice, as in AB-CDEF.
        for (int count = 0; count <= countSyllable; count++)
        {
            if (count  == countSyllable - 1 && withHyphen) {
                alienWord += "-";
            }
            // Offsets step by three and only two characters are taken, so each slice starts on a
            // three-character boundary of the table.
            int syllableStart = Dice.Range(0, 100) * 3;
            alienWord += _syl.Substring(syllableStart, 2);
        }
        return alienWord;
    }

    public string TranslateGamePhrase(string gamePhrase)
    {
        // With the debug decode flag set, the phrase is returned untouched, brackets included.
        if (DebugMode.Instance != null && DebugMode.Instance.DecodeAlienLanguage)
        {
            return gamePhrase;
        }

        if (string.IsNullOrEmpty(gamePhrase))
        {
            return string.Empty;
        }
        string target = gamePhrase;

        foreach(Word w in Data.Instance.Words)
        {
            string targetString = w.Alien;
            if(GameplayManager.Instance.Player.ListKnownWords.Contains(w.Human))
            {
                targetString = LanguageDictionary.Instance.GetWord(w.Human);
            }
            // Each pass swaps every "[Human]" token for that word's text, and bracketed words not
            // in Data.Instance.Words stay as they are. For example, "[water]" becomes the alien
            // form until the player's known words include "water".
            target = target.Replace("[" + w.Human + "]", targetString);
        }
        return target;
    }

}
