/*
 * Runs a timed Animator sequence and reacts to the shared flag on the Alarm-tagged isalarm. After
 * the timeline ends the object becomes attackable. When the player then comes within 3.89 units of
 * the child "Unknown Person (1)", it spawns an explosion there, raises the alarm and destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class giveANim : MonoBehaviour
{
    public RuntimeAnimatorController anims;
    public bool attakable;
    AudioSource ars;
    public GameObject explosion;
    public bool startedSCreaming;

    // Start is called before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        ars = GetComponent<AudioSource>();
        // For example, a 1 s opening delay makes the object attackable 52 s after Start.
        StartCoroutine(Timeline());
    }

    // Update is called once per frame
    void Update()
    {
        // startedSCreaming keeps the delayed sound from being started more than once.
        if (GameObject.FindGameObjectWithTag("Alarm").GetComponent<isalarm>().isAlarm && !startedSCreaming)
        {
            StartCoroutine(PlaySound(ars));
            startedSCreaming = true;
        }

        if (attakable == true && Vector3.Distance(gameObject.transform.Find("Unknown Person (1)").transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 3.89f)
        {
            Instantiate(explosion, gameObject.transform.Find("Unknown Person (1)").transform.position, Quaternion.identity);
            // Raising the flag here is what spoflight and isalarm react to.
            GameObject.FindGameObjectWithTag("Alarm").GetComponent<isalarm>().isAlarm = true;

            Destroy(gameObject);
        }
    }

    IEnumerator Timeline()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 2));
        GetComponent<Animator>().runtimeAnimatorController = anims;
        
        yield return new WaitForSeconds(24);
        // Removing the controller stops the assigned animation.
        GetComponent<Animator>().runtimeAnimatorController = null;

        yield return new WaitForSeconds(27);
        attakable = true;
    }

    IEnumerator PlaySound(AudioSource ars)
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 10));
        ars.Play();
    }
}
