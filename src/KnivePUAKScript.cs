using UnityEngine;

public class KnivePUAKScript : MonoBehaviour
{
    public GameObject playerKnive;
    public AudioSource as1;
    public AudioSource as2;
    public AudioSource as3;
    // Start is called before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Picking up the knife shows the held knife, switches music and raises player speeds from
    /// their defaults to 9 and 15.
    /// </summary>
    private void OnTriggerEnter()
    {
        playerKnive.SetActive(true);
        as1.Play();
        as2.Stop();
        as3.Stop();

        GameObject.FindGameObjectWithTag("Player").GetComponent<FPS>().walkingSpeed = 9;
        GameObject.FindGameObjectWithTag("Player").GetComponent<FPS>().runningSpeed = 15;

        // Destroying this pickup is what KillableScript checks through the missing "GroundKnive"
        // tag.
        Destroy(gameObject);
    }
}
