/*
 * Outside last-man mode the skull marker destroys itself three seconds after it starts updating;
 * in last-man mode it stays.
 */
using UnityEngine;
using System.Collections;

public class Skull : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (GameStatus.LastMan) return;

        StartCoroutine("Respawn");
    }

    IEnumerator Respawn()
    {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }
}
