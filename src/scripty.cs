using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scripty : MonoBehaviour
{

    // Start is called before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        StartCoroutine(DestroyAfterDelay());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    IEnumerator DestroyAfterDelay()
    {
        // Removes its object five seconds after start, such as a short-lived explosion effect.
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }
}
