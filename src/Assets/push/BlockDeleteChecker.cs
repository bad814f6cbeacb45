/*
 * Destroys the parent cell when a collider tagged like the Stronger object enters this trigger,
 * then plays the grandparent's sound.
 */
using UnityEngine;

public class BlockDeleteChecker : MonoBehaviour
{
    private bool CanDestroy = false;

    // Update is called once per frame
    public GameObject Stronger;
    private string gametag;
    void Update()
    {
        if (CanDestroy)
        {
            Debug.Log("Destroy");

            
        }
        // The tag is copied every frame; before the first Update it is null, so no tag matches
        // yet.
        this.gametag = Stronger.tag;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("OnCheck");
        if (collision.gameObject.tag == this.gametag)
        {
            Destroy(transform.parent.gameObject);
            CanDestroy = true;
            // Destroy takes effect at the end of the frame, so the parent chain still resolves
            // here.
            transform.parent.parent.GetComponent<AudioSource>().Play();
        }
    }
}
