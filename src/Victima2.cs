/*
 * Moves one victim along the same step chain and catch rules as the first victim, but it starts
 * from par[1], so it reaches the first catch point one step sooner. Each step waits tiempo, ticks
 * and swaps which child of Victimas is shown. At each of three catch points, Update compares an
 * open pre window with a child of Bomberos. A catch scores a point and moves on, a miss shows a
 * miss pose and reloads the scene, and clearing all three adds five points through GameControler.
 */
using UnityEngine;
using System.Collections;

public class Victima2 : MonoBehaviour
{

    /// <summary>
    /// Filled by index from the children of Victimas in Awake, so its length must cover that child
    /// count; the chain that Start begins uses indices 1 to 25.
    /// </summary>
    public Transform[] par;
    public GameObject victimas;
    /// <summary>
    /// Children of Bomberos; entries 0, 1 and 2 are matched against the three catch windows in
    /// order.
    /// </summary>
    public Transform[] bom;
    public GameObject bomberos;
    public float tiempo;
    /// <summary>
    /// A pre flag is true only while its window is open, and the matching post flag stays true once
    /// a catch is seen.
    /// </summary>
    bool pre1, pre2, pre3;
    bool post1, post2, post3;
    public float tiempo2 = 0.5f;




    void Update()
    {
        // pre is cleared at once, so a bomber that stays active starts bom1 only once.
        if (pre1) { if (bom[0].gameObject.activeSelf) { pre1 = false; post1 = true; StartCoroutine(bom1()); } }
        if (pre2) { if (bom[1].gameObject.activeSelf) { pre2 = false; post2 = true; StartCoroutine(bom2()); } }
        if (pre3) { if (bom[2].gameObject.activeSelf) { pre3 = false; post3 = true; StartCoroutine(bom3()); } }


    }

    IEnumerator bom1()
    {

        // The reward waits tiempo2, 0.5 s by default, with the catch pose still shown.
        yield return new WaitForSeconds(tiempo2);


        GameControler.bien();
        par[2].gameObject.SetActive(false);
        par[11].gameObject.SetActive(true);
        GameControler.UnPunto();
        StartCoroutine(seis());
    }

    IEnumerator bom2()
    {
        yield return new WaitForSeconds(tiempo2);

        GameControler.bien();
        par[3].gameObject.SetActive(false);
        par[18].gameObject.SetActive(true);
        GameControler.UnPunto();
        StartCoroutine(catorce());


    }

    IEnumerator bom3()
    {

        yield return new WaitForSeconds(tiempo2);

        GameControler.bien();
        par[4].gameObject.SetActive(false);
        par[23].gameObject.SetActive(true);
        GameControler.UnPunto();
        StartCoroutine(xx());





    }


    void Awake() { 
        
    victimas = GameObject.Find("Victimas");
        for (int i = 0; i < victimas.transform.childCount; i++)
        {
            par[i] = victimas.transform.GetChild(i);
        }

		bomberos = GameObject.Find("Bomberos");
        for (int i = 0; i < bomberos.transform.childCount; i++)
        {
            bom[i] = bomberos.transform.GetChild(i);
        }



        // The shared step time drops by 0.01 per waking victim until it falls below 0.3; e.g. 0.6
        // gives 0.59, then 0.58.
        if (GameControler.TiempoVictima >= 0.3f)
            { 
            GameControler.TiempoVictima -= 0.01f;
            tiempo = GameControler.TiempoVictima;
        }
        else {tiempo = GameControler.TiempoVictima;}

    }


    void Start()
    {
        par[1].gameObject.SetActive(true);

        // Three waits pass before par[2] opens the first window, e.g. 3 × 0.59 = 1.77 s, and the
        // window then lasts until 2.36 s.
        StartCoroutine(dos());

    }




    IEnumerator uno()
    { //este no tiene el nunero 1

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[0].gameObject.SetActive(false);
        par[8].gameObject.SetActive(true);

        StartCoroutine(dos());
    }

    IEnumerator dos()
    {
        
        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[1].gameObject.SetActive(false);
        par[9].gameObject.SetActive(true);

        StartCoroutine(tres());

    }

    IEnumerator tres()
    {

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[9].gameObject.SetActive(false);
        par[10].gameObject.SetActive(true);
        StartCoroutine(cuatro());
    }

    IEnumerator cuatro()
    {
        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[10].gameObject.SetActive(false);
        par[2].gameObject.SetActive(true);
        StartCoroutine(cinco());
    }

    IEnumerator cinco()
    {
        // Update may close the window early by setting post1; the check after the wait then skips
        // the miss.
        pre1 = true;
        yield return new WaitForSeconds(tiempo);
        pre1 = false;
        // A miss means bomber 0 was never active while the window was open; par[5] is then shown.
        if (!post1) {
            par[2].gameObject.SetActive(false);
            par[5].gameObject.SetActive(true);
            StartCoroutine(GameOver());
        }
       

    }

    //////////// Red 1 en Post
    IEnumerator seis()
    {

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[11].gameObject.SetActive(false);
        par[12].gameObject.SetActive(true);

        StartCoroutine(siete());
    }

    IEnumerator siete()
    {

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[12].gameObject.SetActive(false);
        par[13].gameObject.SetActive(true);

        StartCoroutine(ocho());

    }

    IEnumerator ocho()
    {

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[13].gameObject.SetActive(false);
        par[14].gameObject.SetActive(true);

        StartCoroutine(nueve());
    }

    IEnumerator nueve()
    {
        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[14].gameObject.SetActive(false);
        par[15].gameObject.SetActive(true);

        StartCoroutine(diez());
    }

    IEnumerator diez()
    {
        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[15].gameObject.SetActive(false);
        par[16].gameObject.SetActive(true);

        StartCoroutine(once());
    }

    IEnumerator once()
    {
        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[16].gameObject.SetActive(false);
        par[17].gameObject.SetActive(true);

        StartCoroutine(doce());
    }

    IEnumerator doce()
    {
        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[17].gameObject.SetActive(false);
        par[3].gameObject.SetActive(true);

        StartCoroutine(trece());
    }

    IEnumerator trece()
    {
        // Second window against bomber 1; a miss shows par[6].
        pre2 = true;
        yield return new WaitForSeconds(tiempo);
        pre2 = false;
        if (!post2) { par[3].gameObject.SetActive(false);
            par[6].gameObject.SetActive(true);
            StartCoroutine(GameOver());
        }

        

    }

    ////////////Red 2 en pre
    IEnumerator catorce()
    {

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[18].gameObject.SetActive(false);
        par[19].gameObject.SetActive(true);

        StartCoroutine(quince());
    }

    IEnumerator quince()
    {

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[19].gameObject.SetActive(false);
        par[20].gameObject.SetActive(true);

        StartCoroutine(xvi());

    }

    IEnumerator xvi()
    {

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[20].gameObject.SetActive(false);
        par[21].gameObject.SetActive(true);

        StartCoroutine(xvii());
    }

    IEnumerator xvii()
    {
        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[21].gameObject.SetActive(false);
        par[22].gameObject.SetActive(true);

        StartCoroutine(xviii());
    }

    IEnumerator xviii()
    {
        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[22].gameObject.SetActive(false);
        par[4].gameObject.SetActive(true);
        StartCoroutine(xix());
    }

    IEnumerator xix()
    {
        // Third window against bomber 2; a miss shows par[7].
        pre3 = true;
        yield return new WaitForSeconds(tiempo);
        pre3 = false;
        if (!post3) { par[4].gameObject.SetActive(false);
                      par[7].gameObject.SetActive(true);
            StartCoroutine(GameOver());
        }

    }

    ////////////Red 2 en post
    IEnumerator xx()
    {

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[23].gameObject.SetActive(false);
        par[24].gameObject.SetActive(true);
        StartCoroutine(xxi());
    }

    IEnumerator xxi()
    {

        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[24].gameObject.SetActive(false);
        par[25].gameObject.SetActive(true);

        StartCoroutine(xxii());

    }

    IEnumerator xxii()
    {
        yield return new WaitForSeconds(tiempo);
        GameControler.tic();
        par[25].gameObject.SetActive(false);

        // No further step is started, so the victim stays hidden after adding five, for 8 points
        // on a full run.
        GameControler.CincoPuntos();
    }

    /////////////REINICIAR ESCENA
    IEnumerator GameOver()
    {
        GameControler.mal();
        // Scaled time makes the 0.2 s wait below last about 2 s of real time.
        Time.timeScale = 0.1f;



        yield return new WaitForSeconds(0.2f);

        // The reload runs GameControler.Awake again, which restores a timeScale of 1 and a step
        // time of 0.6.
        GameControler.Restart();
    }






}
