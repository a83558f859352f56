/*
 * One wagon row in the shop: OnClick spends the saved Score on the row's next level, updates the
 * TrainSelect singleton's score and label, saves the level under this index and the selected
 * train, and refreshes the row's texts.
 */
using UnityEngine;
using UnityEngine.UI;
public class TrainList : MonoBehaviour
{
    public Text Col, Cost;
    public float cost;
    public int lvl;
    public int index;
    public GameObject Buybtn;
    public void Load()
    {
    }
    public void  OnClick()
    {
        if(PlayerPrefs.GetInt("Score", 0) >= cost)
        {
        
            lvl =   lvl + 1;
            TrainSelect.Instance.scoreadd -= (int)cost;
            // Cost grows by 250 per level: after buying level 2 the next step costs 750 and Col
            // shows 5 + 3 * 2 = 11.
            cost = 250 * (1 + lvl);
            TrainSelect.Instance.Score.text = TrainSelect.Instance.scoreadd.ToString();
            PlayerPrefs.SetInt("Score",TrainSelect.Instance.scoreadd);
            PlayerPrefs.SetInt("Trainlist" + index + Global.TrainSelect, lvl);
            Col.text = (5 + 3 * lvl).ToString();
            Cost.text = cost.ToString();
            // Level 5 is the cap; TrainSelect.play hides the button on the same condition when it
            // rebuilds rows.
            if(lvl >= 5)
            {
                Buybtn.SetActive(false);
            }
        

        }
    }
}
