/*
 * Keeps static handles to the score label and three sound sources, refilled from named scene
 * objects each time the scene loads, so other scripts can add points, play cues or reload the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControler : MonoBehaviour
{
    public static Text Puntuacion;
    public static AudioSource Tic, Bien, Mal;
    public static float TiempoVictima;



    /// <summary>
    /// These lookups need scene objects with exactly these names; a missing one throws here.
    /// </summary>
    void Awake()
    {
        Puntuacion = GameObject.Find("Puntuacion").GetComponent<Text>();
        // Restores normal speed after the 0.1 slowdown that a victim's game over sets.
        Time.timeScale = 1;
        TiempoVictima = 0.6f;
        Tic = GameObject.Find("tic").GetComponent<AudioSource>();
        Bien = GameObject.Find("beep").GetComponent<AudioSource>();
        Mal = GameObject.Find("mall").GetComponent<AudioSource>();


    }





    public static void UnPunto()
    {
        // The score lives only in the label text, which must parse as an integer.
        int numero = int.Parse(Puntuacion.text) + 1;
        Puntuacion.text = "" + numero;

    }

    public static void CincoPuntos()
    {
        int numero = int.Parse(Puntuacion.text) + 5;
        Puntuacion.text = "" + numero;
    }

    public static void Restart()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

    public static void tic()
    {


        Tic.Play();


    }

    public static void bien()
    {


        Bien.Play();


    }


    public static void mal()
    {


        Mal.Play();


    }






}
