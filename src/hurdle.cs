/*
 * Reacts to colliders entering this trigger by tag: "phata" and "football" objects get physics by
 * clearing isKinematic, while a "check" object is destroyed and all eight particle systems play,
 * then are stopped half a second later by Offpart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hurdle : MonoBehaviour
{ public ParticleSystem[] part;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "phata")
        {
            other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
        if (other.gameObject.tag == "football")
        {
            Debug.Log("Working Perfect Football");
            other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
        if (other.gameObject.tag=="check")
        {
            // part needs at least eight entries, or indexing throws.
            part[0].Play();
            part[1].Play();
            part[2].Play();
            part[3].Play();
            part[4].Play();
            part[5].Play();
            part[6].Play();
            part[7].Play();
           
            Destroy(other.gameObject);
            StartCoroutine(Offpart());
        }
    }
    IEnumerator Offpart()
    {
        // The coroutine runs on this component, so disabling or destroying it within the 0.5 s
        // leaves the particles playing.
        yield return new WaitForSeconds(0.5f);
        part[0].Stop();
        part[1].Stop();
        part[2].Stop();
        part[3].Stop();
        part[4].Stop();
        part[5].Stop();
        part[6].Stop();
        part[7].Stop();
    }
}
