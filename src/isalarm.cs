/*
 * Holds the shared alarm flag. The first frame both isAlarm and ala are true starts a 22-second
 * timer that quits the application. Clearing ala prevents further timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class isalarm : MonoBehaviour
{
    public bool isAlarm;
    public bool ala;

    // Update is called once per frame
    void Update()
    {
        if (isAlarm && ala == true)
        {
            StartCoroutine(QuitAfterDelay());

            ala = false;

        }
    }

    IEnumerator QuitAfterDelay()
    {
        yield return new WaitForSeconds(22);
        Application.Quit();
    }
}
