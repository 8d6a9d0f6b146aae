/*
 * Waits until no GroundKnive-tagged object remains, then becomes killable and starts a looping
 * scream after a random delay. Once the Player-tagged object comes within 3.89 units, it spawns
 * the explosion prefab at its own position and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KillableScript : MonoBehaviour
{
    public bool isKillable;
    public bool hasSCreamed;
    public AudioClip scream;
    public GameObject explosion;

    // Start is called before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       // The tag lookup runs every frame; hasSCreamed makes this block run once.
       if (GameObject.FindGameObjectWithTag("GroundKnive") == null && !hasSCreamed)
        { 
            AudioSource ars = gameObject.GetComponent<AudioSource>();
            ars.clip = scream;
            ars.loop = true;
            isKillable = true;
            StartCoroutine(PlaySound(ars));
            hasSCreamed = true;
        } 

       // Requires a Player-tagged object to exist once isKillable is set.
       if (isKillable == true && Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 3.89f)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            
            Destroy(gameObject);
        }
    }

    IEnumerator PlaySound(AudioSource ars)
    {
        // Float range, so the delay is anywhere from 0.1 to 10 seconds.
        yield return new WaitForSeconds(Random.Range(0.1f, 10));
        ars.Play();
    }
}
