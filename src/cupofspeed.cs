/*
 * Toggles a speed limit zone on triggers from the object named "PLAYER". The first entry picks a
 * random limit, shows its text and sign, and starts a countdown. The next entry hides them, sets
 * train.speedmax to 300 and time to 10, and stops the countdown. While it runs, the sign blinks
 * once time drops below 5, and once time is below 0 the train's speedmax is set to the chosen
 * limit.
 */
using UnityEngine;
using UnityEngine.UI;
public class cupofspeed : MonoBehaviour
{
    public float[] speedmax;
    public float time;
    public Image engine;
    public bool first;
    public Train train;
    public bool go;
    public Sprite[] limitimage;
    float tick;
    int limitIndex;
    
    void Start()
    {
        first = true;
        train = FindObjectOfType<Train>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "PLAYER")
        {
            if (first)
            {
                // The int Range starts at 1 and excludes the max, so entry 0 is never chosen;
                // speedmax needs at least as many entries as limitimage.
                limitIndex = Random.Range(1, limitimage.Length);
                Debug.Log("speedlimitON");
                Control.Instance.SpeedLimit.enabled = true;
                Control.Instance.SpeedLimit.text = "Speed limit: " + speedmax[limitIndex] + "km/h";
                engine.sprite = limitimage[limitIndex];
                engine.enabled = true;
                first = false;
                go = true;
            }
            else
            {
                Control.Instance.SpeedLimit.enabled = false;
                Debug.Log("speedlimitOFF");
                engine.enabled = false;
                first = true;
                train.speedmax = 300;
                time = 10;
                go = false;
            }
        }
    }

    void Update()
    {
        if (go)
        {
            time -= Time.deltaTime;
            if (time < 5)
            {
                // Two-second blink cycle: the sign is on while tick is below 1, off above 1.5, and
                // restarts above 2.
                tick += Time.deltaTime;
                if (tick < 1)
                {
                    engine.enabled = true;
                }
                if (tick > 1.5f)
                {
                    engine.enabled = false;
                }
                if (tick > 2)
                {
                    tick = 0;
                }

            }
            if (time < 0)
            {
                // Reapplied every frame until the player leaves the zone.
                train.speedmax = speedmax[limitIndex];

            }
        }

    }
}
