using UnityEngine;
using System.Collections;

/// <summary>
/// Lights the four flames one per second in order, then after the fourth holds them all on one more
/// second, turns them all off for 1.5 seconds and starts again, so a full cycle takes 5.5 seconds.
/// </summary>
public class Fire : MonoBehaviour
{
    //Declaramos como publico las variables para poderlas introducir desde el editor
    public GameObject pedo1;
    public GameObject pedo2;
    public GameObject pedo3;
    public GameObject pedo4;



    void Start()
    {
        StartCoroutine(fuego1());
    }

    IEnumerator fuego0()
    {
        //desactivar llamas
        pedo1.SetActive(false);
        pedo2.SetActive(false);
        pedo3.SetActive(false);
        pedo4.SetActive(false);
        //espera 1.5 y arrancar coroutina
        yield return new WaitForSeconds(1.5f);
        // Each step starts the next as a fresh coroutine, so one chain runs at a time.
        StartCoroutine(fuego1());
    }

    IEnumerator fuego1()
    {
        pedo1.SetActive(true);
        //espera 1 seg
        yield return new WaitForSeconds(1f);
        //fuego al objeto 2;
        StartCoroutine(fuego2());

    }

    IEnumerator fuego2()
    {
        pedo2.SetActive(true);
        //espera 1 seg
        yield return new WaitForSeconds(1f);
        //fuego al objeto 3;
        StartCoroutine(fuego3());
    }

    IEnumerator fuego3()
    {
        pedo3.SetActive(true);
        //espera 1 seg
        yield return new WaitForSeconds(1f);
        //fuego al objeto 4;
        StartCoroutine(fuego4());

    }

    IEnumerator fuego4()
    {
        pedo4.SetActive(true);
        //espera 1 seg
        yield return new WaitForSeconds(1f);
        //apagar llamas
        StartCoroutine(fuego0());



    }



}
