using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger zone on a character that reacts to objects tagged Rocket.
/// </summary>
public class RocketDamage_AreaHandler : MonoBehaviour {

    public bool isEnemy;
    void OnTriggerEnter(Collider col)
    {


        // Only enemy zones take damage; every rocket that enters is removed either way.
        if (col.transform.CompareTag("Rocket") && isEnemy)
        {
            // Needs a CharacterDamage on this object or one of its parents.
            GetComponentInParent<CharacterDamage>().ApplyDamage(
                            200,               // damage value
                            Vector3.zero,               // hit direction
                            Vector3.zero,            // hit point in world space
                            this.transform,              // transform of shooter
                            true,                      // stun
                            false,                 // not from flamethrower
                            null,              // from flamethrower, all victims take residual damage
                            0);                 // area of effect radius for explosion

            StartCoroutine(DestroyMissile(col.gameObject));

        }
        else if (col.transform.CompareTag("Rocket"))
        {
            StartCoroutine(DestroyMissile(col.gameObject));


        }
    
    }

    IEnumerator DestroyMissile(GameObject missile)
    {
        // The missile vanishes on impact but stays in the scene, hidden, for one second.
        missile.GetComponent<MeshRenderer>().enabled = false;
        SoundManager.instance.PlayBlastSound();
        yield return new WaitForSeconds(1);
        Destroy(missile);
    }
}
