using UnityEngine;


/// <summary>
/// Start and Update are empty; attaching this adds no behaviour.
/// </summary>
public class velocitaANim : MonoBehaviour
{




    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
