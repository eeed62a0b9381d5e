/*
 * Waits 1.5 seconds through a coroutine started in Awake, then loads the Logos scene.
 */
using UnityEngine;
using System.Collections;

public class Preloader : MonoBehaviour
{
    public Preloader()
    {
    }

    void Awake()
    {
        StartCoroutine(this.LoadMenu());
    }

    IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(1.5f);

        Application.LoadLevel("Logos");
    }
}
