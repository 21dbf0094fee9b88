/*
 * At Start, runs a coroutine that switches the assigned object on three times, each after a 0.5 s
 * pause, for 1.5 s, 1 s and 1 s, and leaves it off at the end.
 */
using UnityEngine;
using System.Collections;

public class provaDoppioClick : MonoBehaviour {

    public GameObject provaDoppioCl;

      

    // Use this for initialization
    void Start()
    {
      
      // The coroutine is started by its name as a string, so renaming lampeggia means changing
      // this string too.
      StartCoroutine("lampeggia");

    }

    IEnumerator lampeggia()
    {
        yield return new WaitForSeconds(0.5f);
        provaDoppioCl.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        provaDoppioCl.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        provaDoppioCl.SetActive(true);
        yield return new WaitForSeconds(1f);
        provaDoppioCl.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        provaDoppioCl.SetActive(true);
        yield return new WaitForSeconds(1f);
        provaDoppioCl.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

       

    }
}
