// Stand-in for the enemy-AI plug-in's health and attack scripts (outside code that can't be had here).
using UnityEngine;
using System.Collections;

public class CharacterDamage : MonoBehaviour
{
    public delegate void Killed();
    public static event Killed EnemyKilled;

    public float hitPoints = 100f;

    public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion, Rigidbody hitBody, float bodyForce)
    {
        if (hitPoints <= 0f) return;
        hitPoints -= damage;
        if (hitPoints <= 0f)
        {
            if (EnemyKilled != null) EnemyKilled();
            Destroy(gameObject);
        }
    }
}

public class NPCAttack : MonoBehaviour
{
    public delegate void Attack(float damage);
    public static event Attack ConsumePlayerHealth;

    public float damage = 5f, attackInterval = 2f;

    void OnEnable()
    {
        StartCoroutine(Attacking());
    }

    IEnumerator Attacking()
    {
        CharacterDamage health = GetComponent<CharacterDamage>();
        while (true)
        {
            yield return new WaitForSeconds(attackInterval);
            if (health.hitPoints <= 0f) yield break;
            SoundManager.instance.PlayEnemyFireSound();
            if (ConsumePlayerHealth != null) ConsumePlayerHealth(damage);
        }
    }
}
