/*
 * Runs one victim through a chain of coroutines that each wait tiempo seconds, tick, hide one
 * child of Victimas and show the next. Three children are catch points: while one shows, a pre
 * flag is open and Update watches the matching child of Bomberos. If that child is active, the
 * victim scores a point and continues. Otherwise a miss pose shows and the scene restarts.
 * Clearing all three catch points leads to a last run that adds five points, with score, sounds,
 * step time and restart all going through GameControler.
 */
using UnityEngine;
using System.Collections;

public class Victima1 : MonoBehaviour
{

    /// <summary>
    /// Filled in Awake from the children of Victimas by index, so this array must be at least as
    /// long as that child count; the chain uses indices 0 and 2 to 25.
    /// </summary>
    public Transform[] par;
    public GameObject victimas;
    /// <summary>
    /// Children of Bomberos; entries 0 to 2 are checked at the first, second and third catch
    /// points.
    /// </summary>
    public Transform[] bom;
    public GameObject bomberos;
    public float tiempo;
    /// <summary>
    /// pre marks an open catch window and post records a catch; Update turns pre into post once, so
    /// each catch scores once.
    /// </summary>
    bool pre1, pre2, pre3;
    bool post1, post2, post3;
    public float tiempo2 = 0.5f;
    




    void Update()
    {
        // Clearing pre in the same frame stops later frames from starting bom1 again while the
        // pose stays active.
        if (pre1) { if (bom[0].gameObject.activeSelf) { pre1 = false; post1 = true; StartCoroutine(bom1()); } }
        if (pre2) { if (bom[1].gameObject.activeSelf) { pre2 = false; post2 = true; StartCoroutine(bom2()); } }
        if (pre3) { if (bom[2].gameObject.activeSelf) { pre3 = false; post3 = true; StartCoroutine(bom3()); } }


    }

    IEnumerator bom1()
    {

        // The victim stays on the catch pose for tiempo2 before the reward.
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



        // Each victim that wakes shortens the shared step time by 0.01, so later victims move
        // faster: from 0.6 the first gets 0.59 and the next 0.58, and once it is under 0.3 it
        // stops shrinking.
        if (GameControler.TiempoVictima >= 0.3f)
            { 
            GameControler.TiempoVictima -= 0.01f;
            tiempo = GameControler.TiempoVictima;
        }
        else {tiempo = GameControler.TiempoVictima;}

    }


    void Start()
    {
        par[0].gameObject.SetActive(true);



        // Four steps of tiempo pass before the first catch point, e.g. 4 × 0.59 = 2.36 s.
        StartCoroutine(uno());

    }





    //////////// Red 1 en Pre
    IEnumerator uno()
    {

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
        par[8].gameObject.SetActive(false);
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
        // The window lasts one tiempo; if Update sets post1 meanwhile, the miss branch below is
        // skipped.
        pre1 = true;
        yield return new WaitForSeconds(tiempo);
        pre1 = false;
        // Only Update sets post1, so reaching this branch means bomber 0 was never active during
        // the window.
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
        // Second window, the same rule with bomber 1 and miss pose par[6].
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
        // Third window, checked against bomber 2; a miss shows par[7].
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

        // The victim ends hidden with no next step, so a full run scores 1 + 1 + 1 + 5 = 8 points.
        GameControler.CincoPuntos();
    }

    /////////////REINICIAR ESCENA
    IEnumerator GameOver()
    {
        GameControler.mal();
        // WaitForSeconds uses scaled time, so at 0.1 the 0.2 s wait lasts about 2 s of real time
        // and keeps the miss on screen.
        Time.timeScale = 0.1f;



        yield return new WaitForSeconds(0.2f);

        // After the reload, GameControler.Awake sets timeScale back to 1 and the step time back to
        // 0.6.
        GameControler.Restart();
    }






}
