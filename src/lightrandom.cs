using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lightrandom : MonoBehaviour
{
    // Start is called before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        StartCoroutine(ChangeLight());
        StartCoroutine(StopFlicker());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    IEnumerator ChangeLight()
    {
        // Repeats every 0.1 to 1 seconds with a random color and direction, restarting itself each
        // time.
        yield return new WaitForSeconds(Random.Range(0.1f, 1f)); GetComponent<Light>().color = new Color(Random.Range(0f, 40f), Random.Range(0f, 40f), Random.Range(0f, 40f));

        transform.rotation = Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));

        StartCoroutine(ChangeLight());
    }

    IEnumerator StopFlicker()
    {
        // After 24 seconds this stops the flicker loop, leaving the last random color and
        // rotation.
        yield return new WaitForSeconds(24);
        StopAllCoroutines();
    }
}
