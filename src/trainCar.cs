/*
 * Moves a train car along the child Transforms of "WayPointGroup". Start builds the path array
 * from them and places the car: on waypoint i for the main engine, at a FirstTrain slot for other
 * cars, or at a random spot in the path's second half for bots. It then aims the car and the Train
 * object at the next waypoint and points each waypoint at the one after it. In FixedUpdate an
 * engine car steps toward path[i] at a speed eased toward Control's input, while other cars trail
 * target. OnTriggerEnter reacts to named map, switch and semaphore triggers.
 */
using UnityEngine;

public class trainCar : MonoBehaviour
{
    public float smoothRot = 2f;
    public float rotCorrector = 1f;
    public GameObject target;
    public float trainDistCorrector = 3f;
    public Train trainScr;
    public bool engine;
    public bool MainEngine;
    bool oneshot;
    /// <summary>
    /// Index of the waypoint the car heads for; the main engine is placed on the inspector value,
    /// and Start then advances it by one.
    /// </summary>
    public int i = 1;
    public float distanceMin;
    public GameObject Train;
    public AudioSource audiobrakes, audiost;
    int timesnd;
    bool sndbrk, playsndst;
    public float enginepower, acceleration, capacity, breaker, distance, progress;
    int sempenalty = 100;
    /// <summary>
    /// speedLerpN is -2.5 when stopped; the move step scales with speedLerpN + 2.5.
    /// </summary>
    public float speedLerpN = -2.5f, timeLerp = 0.2f;
    public GameObject[] trains;
    public bool bot;
    public int indexer;
    public bool end;

    Transform myTr;
    SemaforManager semaforManager;
    ControlAddon controlAddon;
    public float wantedangle;

    public Transform[] path;
    Component[] path4train;
    Quaternion prevRotation;
    Vector3 prevPosition;
    float pointsDistance;
    static trainCar tc;

    void Start()
    {
        if(!bot){
        // GetComponentsInChildren returns the group's own Transform first, so path drops element 0
        // and keeps only the children.
        path4train = GameObject.Find("WayPointGroup").GetComponentsInChildren<Transform>();
        path = new Transform[path4train.Length - 1];
        for (int i = 0; i < path4train.Length - 1; i++)
        {
            path[i] = path4train[i + 1].transform;
        }
        tc = this;
        myTr = transform;
        if (MainEngine)
            {
                // i still holds its inspector value here, so the main engine starts on that
                // waypoint.
                transform.position = path[i].position;

            }
        else if (!end)
        {
            if(indexer > 1)
            {
                    int id = i - indexer * 2;
                    if(id < 0) {id += path.Length;}
            transform.position = FirstTrain.instance.trainsPositions[indexer].position;
            transform.rotation = FirstTrain.instance.trainsPositions[indexer].rotation;
            }

            else
            {
                int id = i - indexer * 2;
                    if(id < 0) {id += path.Length;}
            transform.position = FirstTrain.instance.trainsPositions[indexer].position;
            transform.rotation = FirstTrain.instance.trainsPositions[indexer].rotation;
            }
        }
        
        else //для хвостового вагона
        {
            // The tail car takes the slot after the last wagon, indexed by the selected train's
            // wagon count, but its rotation comes from its own indexer slot.
            int wagonCount = Global.train[Global.TrainSelect].vagoncount;
            transform.position = FirstTrain.instance.trainsPositions[wagonCount].position;
            transform.rotation = FirstTrain.instance.trainsPositions[indexer].rotation;
            print(wagonCount + " wagons to " + transform.position + FirstTrain.instance.trainsPositions[wagonCount].position);
        }
        semaforManager = FindObjectOfType<SemaforManager>();
        controlAddon = FindObjectOfType<ControlAddon>();
        speedLerpN = -2.5f;
        wantedangle = transform.eulerAngles.y;
        // The last waypoint faces the first, and the loop further down aims every other waypoint
        // at its successor, so waypoint rotations give the direction of travel.
        path[path.Length - 1].LookAt(path[0]);
        i++;
        // Wraps past the end: with 10 waypoints and i = 9 after the increment, i + 1 - 10 = 0 and
        // the car faces path[0].
        if (i + 1 < path.Length)
        {
            transform.LookAt(path[i + 1]);
        }
        else
        {
            transform.LookAt(path[i + 1 - path.Length]);
        }
        Train.transform.position = transform.position;
        Train.transform.rotation = transform.rotation;
        // Cars other than the tail activate only the model in trains that matches
        // Global.TrainSelect.
        if(!end)
        {
        for(int i = 0; i < trains.Length; i++)
        {
            if(i == Global.TrainSelect)
            {trains[i].SetActive(true);}
            else{trains[i].SetActive(false);}
        }
        }}
        else
        {
        path4train = GameObject.Find("WayPointGroup").GetComponentsInChildren<Transform>();
        path = new Transform[path4train.Length- 1];
        for (int i = 0; i < path4train.Length - 1; i++)
        {
            path[i] = path4train[i + 1].transform;
        }
        // Bots start in the second half of the path: with 20 waypoints, pos is 10 to 19.
        int pos = Random.Range(path.Length / 2, path.Length);
        tc = this;
        myTr = transform;
            transform.position = path[pos].position;
            i = pos;
            wantedangle = transform.eulerAngles.y;
            // The modulo wraps the last waypoint onto path[0].
            transform.LookAt(path[(pos + 1) % path.Length]);
            Train.transform.position = transform.position;
        Train.transform.rotation = transform.rotation;
        }
        for(int i = 0; i< path.Length - 1; i++)
        {
            path[i].LookAt(path[i+1]);
        }
        prevPosition = transform.position;
        prevRotation = transform.rotation;
        // pointsDistance is the length of the current leg, used in FixedUpdate to turn the
        // remaining distance into progress.
        if(i < path.Length)
        {
            pointsDistance = (transform.position - path[i].position).magnitude;
        }
        else
        {
            pointsDistance = (transform.position - path[0].position).magnitude;
        }
    }
    void FixedUpdate() //Нахождение Еденичного ректора, идет перемещение вагонов друг за другом
    {
        // Nothing moves or turns while Control.Instance.Pause is set.
        if (!Control.Instance.Pause)
        {
        if (engine)
            {
                timesnd--;
                // At the second-to-last index the engine jumps back to waypoint 1, and that step
                // does no turning.
                if (i >= path.Length - 1)
                {
                    i = 1;
                }
                else
                {
                    distance = (transform.position - path[i].position).magnitude;
                    // Within 0.1 units the target advances and the leg start is recorded; progress
                    // then starts at 1 and falls toward 0, blending rotation from the leg start to
                    // the waypoint's facing.
                    if (distance < 0.1f)
                    {
                        i++;
                        prevPosition = transform.position;
                        prevRotation = transform.rotation;
                        pointsDistance = (prevPosition - path[i].position).magnitude;
                        distance = (path[i].position - transform.position).magnitude;
                    }
                    progress = Mathf.Clamp01(distance / pointsDistance);
                    transform.rotation = Quaternion.Slerp(path[i].rotation, prevRotation, progress);
                }
                // While braking, Control.control.breaker becomes the easing factor; otherwise it
                // is 0.2.
                if (Control.Butt_stop)
                {
                    timeLerp = Control.control.breaker;
                }
                else
                {
                    timeLerp = 0.2f;
                }

                // Target speed is throttle minus brake; each step closes 0.01 * timeLerp of the
                // gap, e.g. at 0.2 a gap of 2.5 shrinks by 0.005.
                float targetSpeed = Control.control.accelerationT - Control.control.breakeT;
                speedLerpN = Mathf.Lerp(speedLerpN, targetSpeed, 0.01f * timeLerp);
                // Snaps to the stopped value of -2.5 when close and the target is below -2.4, so
                // the ease does not creep toward it forever.
                if (speedLerpN < -2.48f && targetSpeed < -2.4f) { speedLerpN = -2.5f; }
                // Only the main engine changes the camera: FOV widens toward 100 while the target
                // speed is positive and narrows toward 60 while it is negative.
                if (MainEngine)
                {
                    if (Control.control.cam.fieldOfView > 60 && targetSpeed < 0)
                    {
                        Control.control.cam.fieldOfView = Mathf.Lerp(Control.control.cam.fieldOfView, Control.control.cam.fieldOfView - Mathf.Pow(Control.control.accelerationT, 2), Time.deltaTime);
                    }
                    if (Control.control.cam.fieldOfView < 100 && targetSpeed > 0)
                    {
                        Control.control.cam.fieldOfView = Mathf.Lerp(Control.control.cam.fieldOfView, Control.control.cam.fieldOfView + Mathf.Pow(Control.control.accelerationT / 2, 2), Time.deltaTime * 6);
                    }
                }
                Train.transform.position = target.transform.position;
                // The brake sound plays when the eased speed is above throttle and below -2.3,
                // then waits for sndbrk and a 1000-step timer; playing the start sound below sets
                // sndbrk again.
                if (speedLerpN > Control.control.accelerationT && !bot && speedLerpN < -2.3f && sndbrk && timesnd < 0)
                {
                    Debug.Log("break");
                    audiobrakes.Play();
                    timesnd = 1000;
                    sndbrk = false;
                    playsndst = true;
                }
                if (!bot && speedLerpN < Control.control.accelerationT && playsndst && speedLerpN > -2.3f)
                {
                    sndbrk = true;
                    audiost.Play();
                    playsndst = false;
                }
                // At or below -2.4 the car counts as stopped and does not move; otherwise the step
                // is enginepower * (speedLerpN + 2.5), e.g. 0.1 * 1.0 = 0.1 units per FixedUpdate.
                if (speedLerpN > -2.4f)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path[i].position, Control.control.enginepower * (speedLerpN + 2.5f));

                  // Train copies this car's local pose so the model follows the moved car.
                  Train.transform.localPosition = myTr.localPosition;

                    Train.transform.localRotation = myTr.localRotation;
                }
            }

            else
            {
                // For cars that are not engines, the previous index wraps to the last waypoint
                // when i is 0.
                int previousIndex = i - 1;
                if (i == 0)
                {
                    previousIndex = path.Length - 1;
                }
                distance = (transform.position - path[i].position).magnitude;
                // progress compares the remaining distance with the full leg from the previous
                // waypoint, blending rotation the same way the engine does.
                progress = Mathf.Clamp01(distance / (path[previousIndex].position - path[i].position).magnitude);
                transform.rotation = Quaternion.Slerp(path[i].rotation, path[previousIndex].rotation, progress);
                // Advances within 1 unit and wraps with modulo, a looser threshold than the
                // engine's 0.1.
                if (this.distance < 1)
                {
                    i = (i + 1) % path.Length;
                }
                // Placed trainDistCorrector units behind target along this car's own forward axis,
                // so the car trails the one it follows.
                myTr.position = target.transform.position - myTr.TransformDirection(Vector3.forward * trainDistCorrector);
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Checked on this object's name, so only a car named "PLAYER" reacts to triggers.
        if (gameObject.name == "PLAYER")
        {
            if (other.name == "MapInvertBack")
            {
                Control.forward = false;
                MapStation map = FindObjectOfType<MapStation>();
                if (map)
                    map.Back();
            }

            if (other.name == "BOOLL")
            {
                Debug.Log(other.tag);
                // BOOLL sets Global.right to false when going forward and true in reverse; BOOLR
                // below does the opposite.
                if (!Global.reverse)
                {
                    Global.right = false;
                    Debug.Log("Лево и едем Вперед");
                }
                else
                {
                    Global.right = true;
                    Debug.Log("Лево и едем Назад");
                }
            }
            if (other.name == "BOOLR")
            {
                Debug.Log(other.tag);
                if (!Global.reverse)
                {
                    Global.right = true;
                    Debug.Log("Right и едем Вперед");
                }
                else
                {
                    Global.right = false;
                    Debug.Log("Right и едем Назад");
                }
            }
            if (other.name == "MapInvertForw")
            {
                Control.forward = true;
                MapStation map = FindObjectOfType<MapStation>();
                if (map)
                    map.Forw();
            }
            if (other.name == "SemaforPref")
            {
                Control.Instance.SemaforAtt.enabled = false;
                // Passing a signal while semaforManager.isGreen is false deducts sempenalty, 100
                // points.
                if (!semaforManager.isGreen)
                {
                    Control.AddScore(-1 * sempenalty);
                    Control.control.scoreTextpenalty.text = "semafor  penalty";
                }
            }
            if (other.tag == "SemaforAtt")
            {
                // semCount alternates 1, 0 over successive SemaforAtt triggers: the first enables
                // the warning, the second resets the count, and passing SemaforPref disables it.
                Control.Instance.semCount = Control.Instance.semCount + 1;
                if (Control.Instance.semCount > 1)
                {
                    Control.Instance.semCount = 0;
                }
                else if (Control.Instance.semCount == 1)
                    Control.Instance.SemaforAtt.enabled = true;
            }
        }
    }
}
