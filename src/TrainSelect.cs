/*
 * Drives the train selection shop. Start loads the saved score, fills the price and name tables
 * and shows the train at Global.TrainSelect. Next and Prev step through trains, while BuyShip and
 * buyUP spend the score kept in PlayerPrefs "Score". Each of them then calls play and mag to
 * redraw. play rebuilds ownership, slider values, wagon rows and buy buttons, and copies values
 * into Global through SaveLocalData. mag recomputes upgrade prices. Saved keys are built by string
 * concatenation, such as "Svalue" + train + slider index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TrainSelect : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by Instance; TrainList reaches this object through it to update the score.
    /// </summary>
    private static TrainSelect _instance;

    // Инстанциируем приватную переменную наследнику паттерна одиночка
    public static TrainSelect Instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed object as null, so a destroyed instance is
            // searched for again.
            if (_instance == null)
            {
                // Находим и присваиваем в глобальную переменную наш класс магазина
                _instance = FindObjectOfType<TrainSelect>();
            }
            return _instance;
        }
    }
    public static int adsCounter;

    public Text Score;

    public GameObject[] trains, panels, title;

    public Text TrainNameText;
    public Text TrainCost;
    public GameObject buttonNext;
    public GameObject buttonPrev;

    /// <summary>
    /// Ownership per train, 1 meaning bought; rebuilt from the "store" keys by LoadData.
    /// </summary>
    public int[] trainmass;
    public Slider[] sliders;
    public Text[] money;
    /// <summary>
    /// Upgrade price per slider, written by mag and read by buyUP.
    /// </summary>
    public float[] cost;

    public GameObject[] buybutton;

    public GameObject Play;
    public GameObject Buy;

    public int shipspent;
    public Slider Health, Speed, CountGun, Agility;

    [Header("Магазин вагонов")]
    public Transform Tartgetparent;
    public List<TrainList> TrainsList;
    public GameObject TVagonPrefab;


    /// <summary>
    /// Indexed by indexTrain, alongside the trains array.
    /// </summary>
    int[] trainCosts;
    string[] trainNames;

    public bool IsAmazon;
    /// <summary>
    /// Working copy of the saved score shown in Score; Start replaces the inspector value with the
    /// saved one.
    /// </summary>
    public int scoreadd = 1000000;

    int indexTrain;

    public void Start()
    {
        if (!PlayerPrefs.HasKey("Score"))
        {
            PlayerPrefs.SetInt("Score", 0);
        }

        // The first train costs 0, and LoadData always marks it owned.
        trainCosts = new int[] {0, 3000, 8000, 17000, 20000 };
        trainNames = new string[] { "Standart Train", "Sky Train", "Modern Train", "Miracle Train" };

        cost = new float[money.Length];
        trainmass = new int[trains.Length];
        // Resets the saved "Train" key to 0 on every start; the shown train comes from
        // Global.TrainSelect instead.
        PlayerPrefs.SetInt("Train", 0);
        scoreadd = PlayerPrefs.GetInt("Score", 0);
        Score.text = scoreadd.ToString();
        for (int i = 0; i < sliders.Length; i++)
        {
            sliders[i].onValueChanged.AddListener((a) => {
                ValueChangeCheck();
            });
        }

        indexTrain = Global.TrainSelect;

        trains[indexTrain].SetActive(true);
        TrainCost.text = trainCosts[indexTrain].ToString();
        TrainNameText.text = trainNames[indexTrain];
        buttonNext.SetActive(true);
        buttonPrev.SetActive(true);

        // The arrow buttons are hidden at the ends of trains, which keeps indexTrain in range for
        // Next and Prev.
        if (indexTrain == 0)
        {
            buttonPrev.SetActive(false);
        }
        if (indexTrain == trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }
        // play first fills trainmass from PlayerPrefs; mag runs last, so its buy-button state is
        // the one left visible.
        play();
        mag();
    }
    public void Reward()
    {
        // Adds 500 to the saved value rather than to scoreadd, then writes the sum back.
        scoreadd = PlayerPrefs.GetInt("Score", 0) + 500;
        Score.text = scoreadd.ToString();
        PlayerPrefs.SetInt("Score", scoreadd);
        return;
    }

    /// <summary>
    /// Copies stored values into Global rather than writing PlayerPrefs: ship stats come from
    /// "Svalue" keys, and the train entries come from the current sliders.
    /// </summary>
    public void SaveLocalData()
    {

        for (int i = 0; i < Global.ships.Length; i++)
        {
            // Keys join ship index and stat index as text, e.g. ship 1, stat 2 reads "Svalue12",
            // the same key buyUP writes for train 1, slider 2.
            Global.ships[i].boom = PlayerPrefs.GetFloat("Svalue" + i + 0, 0f);
            Global.ships[i].damage = PlayerPrefs.GetFloat("Svalue" + i + 1, 0f);
            Global.ships[i].range = PlayerPrefs.GetFloat("Svalue" + i + 2, 0f);
            Global.ships[i].bullettime = PlayerPrefs.GetFloat("Svalue" + i + 3, 0f);
        }

        for (int i = 0; i < trainmass.Length; i++)
        {
            // Every entry up to trainmass.Length gets the shown train's slider values, and
            // Global.train must have at least that many entries.
            Global.train[i].speed = sliders[0].value;
            Global.train[i].engine = sliders[1].value;
            Global.train[i].breakes = sliders[2].value;
            Global.train[i].vagoncount = (int)sliders[3].value;
        }
    }

    void LoadData()
    {

        // Starts at 1 because train 0 is forced to owned below; the others read "store" + index,
        // written by BuyShip.
        for (int i = 1; i < trainmass.Length; i++)
        {
            trainmass[i] = PlayerPrefs.GetInt("store" + i, 0);
        }
        trainmass[0] = 1;
    }

    public void BuyShip()
    {
        // The price uses indexTrain while the ownership key uses Global.TrainSelect; Start, Next
        // and Prev keep the two equal.
        if (PlayerPrefs.GetInt("Score", 0) >= trainCosts[indexTrain])
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - trainCosts[indexTrain]);
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();

            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", indexTrain.ToString());
            GBNHZshow.Instance.Show("buyitem");

            PlayerPrefs.SetInt("store" + Global.TrainSelect, 1);
            play();
            mag();
        }

    }
    /// <summary>
    /// Redraws the shop for Global.TrainSelect: ownership first, then sliders, wagon rows and
    /// upgrade buttons, ending by pushing values to Global.
    /// </summary>
    public void play()
    {
        LoadData();
        // Only the iteration where i equals Global.TrainSelect changes anything: an owned train
        // enables sliders and Play, an unowned one disables sliders and shows Buy.
        for (int i = 0; i < trains.Length; i++)
        {
            if (trainmass[i] == 1)
            {
                if (i == Global.TrainSelect)
                {
                    for (int a = 0; a < sliders.Length; a++)
                    {
                        sliders[a].interactable = true;
                    }
                    Buy.SetActive(false);
                    Play.SetActive(true);
                }
            }
            else
            {
                if (i == Global.TrainSelect)
                {
                    for (int a = 0; a < sliders.Length; a++)
                    {
                        sliders[a].interactable = false;
                    }
                    Buy.SetActive(true);
                    Play.SetActive(false);
                }
            }
        }
        for (int i = 0; i < sliders.Length; i++)//слайдерчики
        {
            // Stored as floats per train and slider; a train never upgraded reads 0.
            sliders[i].value = PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + i, 0f);
        }
        // Old rows are destroyed before new ones are made, so repeated redraws do not pile rows
        // under Tartgetparent.
        if (TrainsList.Count > 0)
        {
            for (int i = 0; i < TrainsList.Count; i++)
                Destroy(TrainsList[i].gameObject);
        }
        TrainsList = new List<TrainList>();
        // The last slider is the wagon count: a value of 3 creates rows 0, 1 and 2.
        for (int i = 0; i < sliders[sliders.Length - 1].value  ; i++)
        {
            TrainsList.Add(Instantiate(TVagonPrefab).GetComponent<TrainList>());//добавляем в список текущий вагон
            TrainsList[i].transform.parent = Tartgetparent;
            // Same "Trainlist" + row + train key that TrainList.OnClick writes with its index, so
            // levels survive the rebuild.
            TrainsList[i].lvl = PlayerPrefs.GetInt("Trainlist" + i + Global.TrainSelect, 0);
            TrainsList[i].index = i;
            // Same formulas as TrainList.OnClick: level 1 costs 500 and shows 8.
            TrainsList[i].cost = 250 * (1 + TrainsList[i].lvl);
            TrainsList[i].Cost.text = TrainsList[i].cost.ToString();
            TrainsList[i].Col.text = (5 + 3 * TrainsList[i].lvl).ToString();
            if (TrainsList[i].lvl >= 5)
            {
                TrainsList[i].Buybtn.SetActive(false);
            }
            // Setting transform.parent keeps the world scale, so the local scale is reset after
            // reparenting.
            TrainsList[i].transform.localScale = Vector3.one;

        }
        // Owned trains show a button for each slider below its max; unowned trains lose all
        // buttons and prices, though a later mag call sets them again from the slider limits.
        if (trainmass[ Global.TrainSelect] == 1)
        {
            
            for (int i = 0; i < sliders.Length; i++)
            {
                if (sliders[i].value < sliders[i].maxValue)
                {
                    buybutton[i].SetActive(true);
                }
                    
            }

        }
        else
        {
            for (int i = 0; i < sliders.Length; i++)
            {
                buybutton[i].SetActive(false);
                money[i].text = string.Empty;
            }

        }
        SaveLocalData();
    }

    /// <summary>
    /// Has no bound check; it relies on buttonNext being hidden at the last train.
    /// </summary>
    public void Next()
    {
        indexTrain++;
        TrainCost.text = trainCosts[indexTrain].ToString();
        TrainNameText.text = trainNames[indexTrain];
        PlayerPrefs.SetInt("Train", indexTrain);
        buttonPrev.SetActive(true);

        if (indexTrain == trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }

        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
        }
        trains[indexTrain].SetActive(true);


        // Only a default; play below sets Buy and Play from ownership.
        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);
        // Here mag runs before play, so play's buy-button state is the one left.
        mag();
        play();
        for (int i = 0; i < sliders.Length; i++)//слайдерчики
        {
            sliders[i].value = PlayerPrefs.GetFloat("Svalue" + indexTrain + i, 0f);
        }
    }

    /// <summary>
    /// i is a slider index; the price is cost[i] as last computed by mag for the current train.
    /// </summary>
    public void buyUP(int i)
    {
        int costUP = (int)cost[i];
        if (PlayerPrefs.GetInt("Score", 0) >= costUP)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - costUP);
            // The stored level is the slider's value plus one, e.g. 2 becomes 3; play then reloads
            // the slider from this key.
            PlayerPrefs.SetFloat("Svalue" + Global.TrainSelect + i, sliders[i].value + 1);//поднимает исходя из выбора слайдера
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            play();
            mag();
            // Checked after play reloaded the slider, so reaching maxValue hides the button at
            // once.
            if (sliders[i].value == sliders[i].maxValue)
                buybutton[i].SetActive(false);
            LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade", i.ToString());
            // Slider 3 is passed to GBNHZshow as "buyitem", the same tag BuyShip uses; every other
            // slider uses "upgrade".
            if(i != 3)
            GBNHZshow.Instance.Show("upgrade");
            else
                GBNHZshow.Instance.Show("buyitem");
        }
    }

    public void Prev()
    {
        indexTrain--;
        TrainCost.text = trainCosts[indexTrain].ToString();
        TrainNameText.text = trainNames[indexTrain];
        PlayerPrefs.SetInt("Train", indexTrain);
        buttonNext.SetActive(true);

        if (indexTrain == 0)
        {
            buttonPrev.SetActive(false);
        }

        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
        }
        Debug.Log("indexTrain = " + indexTrain);
        trains[indexTrain].SetActive(true);
        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);
        if (PlayerPrefs.GetInt("store", 0) >= 0)
        {
            mag();

        }
        play();
        for (int i = 0; i < sliders.Length; i++)//слайдерчики
        {
            sliders[i].value = PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + i, 0f);
        }
    }

    /// <summary>
    /// Recomputes upgrade prices for Global.TrainSelect from the saved slider values, and shows a
    /// price and buy button for each slider under its maxValue.
    /// </summary>
    private void mag()
    {
        for (int i = 0; i < sliders.Length; i++)
        {
            sliders[i].value = PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + i, 0f);
        }

        for (int i = 0; i < money.Length; i++)
        {
            float COST = 0;

            // Next level number: the saved value truncated to int, plus one.
            int sliderValue = (int)PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + i, 0f) + 1;

            // (n^0.25)^(n/1.5) equals n^(n/6), so the price is round(100 * n^(n/6)): 100 for n =
            // 1, 173 for n = 3, 600 for n = 6.
            COST += (Mathf.Round(Mathf.Pow(Mathf.Pow(sliderValue, 0.25f),sliderValue / 1.5f) *100));

            cost[i] = COST;
            // One index reads money, sliders, buybutton and cost, so all four need matching
            // lengths.
            if (sliders[i].value < sliders[i].maxValue)
            {
                buybutton[i].SetActive(true);
                money[i].text = (COST).ToString();
            }
            else
            {
                buybutton[i].SetActive(false);
                money[i].text = string.Empty;
            }
        }
    }
    public void ValueChangeCheck()
    {
    }
}
