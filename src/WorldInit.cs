/*
 * On Awake, instantiates each non-null prefab in the list and names the copy after its prefab
 * without Unity's clone suffix, then removes this component so it runs once.
 */
using UnityEngine;

public class WorldInit : MonoBehaviour
{
    public GameObject[] prefabs;
    void Awake()
    {
        for (int i = 0; i < prefabs.Length; i++)
        {
            if (prefabs[i] != null)
            {
                GameObject go = Instantiate(prefabs[i]);
                go.name = prefabs[i].name;
            }
        }
        Destroy(this);
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
