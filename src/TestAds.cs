/*
 * Shows a loading panel while two loaders report back, and writes their results into one UI text.
 * OnEnable subscribes OnAdsLoad to GBNHZinit and OnLoad to LANRIDORCloud, and OnDisable removes
 * both, so callbacks only arrive while the object is enabled. OnLoad reads the "characters" sheet
 * into CharInfo rows and prints each row. The messages say whether the cloud or a file supplied
 * the data. The panel hides as soon as the ads callback runs, or when the sheet callback runs
 * after it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestAds : MonoBehaviour
{

    #region Unity serializable editor variables

    [SerializeField]
    private GameObject loadingPanel;


    [SerializeField]
    private Text charText;

    // place to store google sheet ID to download Balance table


    [SerializeField]
    private string bookId;
    #endregion



    #region Private variables

    // this variables used to know when cloud and ads loaded

    private bool adsLoaded;
    private bool balanceLoaded;

    #endregion

    #region Unity events functions

    void Start()
    {

        // Start runs after OnEnable, so this assignment replaces any text a callback appended
        // before the first frame.
        charText.text = "Загрузка данных..\n";

    }

    private void OnEnable()
    {

        loadingPanel.SetActive(true);
        GBNHZinit.AddOnLoadListener(OnAdsLoad);
        LANRIDORCloud.AddOnLoadListener(OnLoad);
    }
    private void OnDisable()
    {
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
        LANRIDORCloud.RemoveOnLoadListener(OnLoad);
    }

    private void OnAdsLoad(bool ok)
    {
        // ok only chooses the message; the flag is set and the panel hidden whether or not loading
        // succeeded.
        charText.text += (!ok ? "Не загружены данные по Crosspromo и Youtube\n" : "Загружены данные по Crosspromo и Youtube\n");

        adsLoaded = true;
        loadingPanel.SetActive(false);
    }

    private void OnLoad(string id, bool success)
    {
        if (id == bookId) // get only  events this class wait
        {

            // A null result takes the no-data branch; in both branches success picks the cloud or
            // file wording, and balanceLoaded is still set.
            CharInfo[] _characters = LANRIDORCloud.ReadSheet<TestAds.CharInfo>(bookId, "characters");
            if (_characters != null)
            {
                charText.text += (!success ? "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n" : "Облако доступно\nЗагружены данные из <b>облака</b>\n");

                for (int i = 0; i < _characters.Length; i++)
                {
                    // Each row prints as index, name, age in brackets and health in red rich text,
                    // e.g. row 0 named A, aged 20, health 100 gives "0 - A (20)
                    // <color=red>100</color>".
                    charText.text += i + " - " + _characters[i].name + " (" + _characters[i].age + ") <color=red>" + _characters[i].health + "</color>\n";
                }
            }
            else
            {
                charText.text += (!success ? "<color=red>Облако недоступно</color>\nДанных в файле нет\n" : "Облако доступно\nДанных нет\n");



            }



            balanceLoaded = true;

            // Closes the panel here only if the ads callback has already run.
            if (adsLoaded)
                loadingPanel.SetActive(false);
        }

    }

    #endregion

    #region demo functions

    public void Restart()
    {

        loadingPanel.SetActive(true);
        // The panel is shown before scene 0 loads so it covers the screen during the reload.
        SceneManager.LoadScene(0);

    }
    public void Reward()
    {
        charText.text = "Reward\n";
    }
    #endregion


    /// <summary>
    /// Row type passed to ReadSheet for the characters sheet; its public fields are read in OnLoad.
    /// </summary>
    [System.Serializable]
    public class CharInfo
    {
        public string name;
        public int age;
        public float health;
    }
}
