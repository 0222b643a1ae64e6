/*
 * A tutorial target that drops and disappears when hit by a bullet of a colour it accepts: it
 * turns its Rigidbody from kinematic to physics-driven and destroys itself three seconds later.
 */
using UnityEngine;
using System.Collections;

public class TutorialTargets : MonoBehaviour
{
    /// <summary>
    /// Several flags may be set, so one target can accept more than one bullet colour.
    /// </summary>
    public bool Red;
    public bool Blue;
    public bool Green;
    public bool Yellow;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision other)
    {
        // A bullet of a colour not enabled here leaves the target unchanged, and this script never
        // removes the bullet object.
        if (other.gameObject.tag == "bullet")
        {

            bullet hitBullet = other.gameObject.GetComponent<bullet>();

            if (hitBullet.bulletType == bullet.bulletTypes.Blue && Blue == true)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                StartCoroutine("Wait");
            }

            if (hitBullet.bulletType == bullet.bulletTypes.Red && Red == true)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                StartCoroutine("Wait");
            }

            if (hitBullet.bulletType == bullet.bulletTypes.Green && Green == true)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                StartCoroutine("Wait");
            }

            if (hitBullet.bulletType == bullet.bulletTypes.Yellow && Yellow == true)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                StartCoroutine("Wait");
            }
        }

    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }
}
