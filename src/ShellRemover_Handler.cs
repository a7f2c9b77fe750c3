/*
 * On Awake, pushes the object forward with a random force of 40 to 69 and destroys it half a
 * second later.
 */
using UnityEngine;
using System.Collections;

public class ShellRemover_Handler : MonoBehaviour {

    void Awake()
    {
        GetComponent<Rigidbody>().AddForce(transform.forward * Random.Range(40, 70));
        StartCoroutine(delayed_ObjectPool_Destroyer());
    }

    IEnumerator delayed_ObjectPool_Destroyer()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }


}
