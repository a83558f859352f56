/*
 * Walks a NavMesh agent toward random objects tagged "botout" and drives its animator while
 * Train.Instance.speed is below 2. It destroys its own GameObject once that speed reaches 2 or
 * more, or when it enters a trigger tagged "botout".
 */
using UnityEngine;
using UnityEngine.AI;

public class botout : MonoBehaviour
{
    NavMeshAgent agent;
    Animator animator;
    GameObject[] Wp;
    bool stay;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        Wp = GameObject.FindGameObjectsWithTag("botout");
        // Needs at least one object tagged "botout"; Random.Range with ints excludes the max, so
        // the index is always valid.
        agent.SetDestination(Wp[Random.Range(0, Wp.Length)].transform.position);

        animator = GetComponent<Animator>();
        agent.speed = 2f;

    }

    // Update is called once per frame
    void Update()
    {
        if (Train.Instance.speed < 2)
        {
            // Picks a new destination on frames 1, 1001, 2001 and so on.
            if (Time.frameCount % 1000 == 1)
            {
                agent.SetDestination(Wp[Random.Range(0, Wp.Length)].transform.position);
            }
            if (!stay)
            {
                animator.speed = 0.7f;
                animator.SetInteger("switch", 1);
            }
            else
            {
                animator.speed = 1f;
                animator.SetInteger("switch", 0);
            }
        }
        else
        {
            Destroy(gameObject);
        }



    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "botout")
        {
            stay = true;
            Destroy(gameObject);
        }
    }

}
