using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spoflight : MonoBehaviour
{
    public GameObject so;
    public GameObject knive;
    public bool changedAudio;

    public AudioSource as1;
    public AudioSource as2;
    public AudioSource as3;
    public AudioSource as4;


    // Start is called before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        StartCoroutine(Sequence());
    }

    // Update is called once per frame
    void Update()
    {
        // Switches the music once when the alarm goes off, guarded by changedAudio.
        if (GameObject.FindGameObjectWithTag("Alarm").GetComponent<isalarm>().isAlarm && !changedAudio)
        {
            as2.Stop();
            as3.Play();
            as4.Play();

            changedAudio = true;
        }
    }

    /// <summary>
    /// Scripted sequence: reveal so at 24 seconds, play a sound 28 seconds later, then show the
    /// knife half a second after that.
    /// </summary>
    IEnumerator Sequence()
    {
        yield return new WaitForSeconds(24);
        so.SetActive(true);

        yield return new WaitForSeconds(28);
        as1.Play();

        yield return new WaitForSeconds(0.5f);
        knive.SetActive(true);

        yield return new WaitForSeconds(0.5f);
    }
}
