// The game's scene, built as the editor holds it, for the program and the tests.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene from code and gives Program and the tests a text view of it. Cargar
/// registers Construir as the scene's builder and loads it. Construir creates the score text, three
/// sound sources, the controller and the two move buttons. It also makes parents whose hidden
/// children serve as victim places, firefighter poses and flames, then wires those children into
/// the scripts' public fields. Mostrados and Pantalla read the scene back by which children are
/// shown.
/// </summary>
public static class Juego
{
    const string Escena = "Juego";

    /// <summary>Registers the scene and loads it, ready for its first frame.</summary>
    public static void Cargar()
    {
        Engine.AddScene(Escena, Construir);
        SceneManager.LoadScene(Escena);
        // LoadScene only takes effect at the end of a frame, so this zero-length frame builds the
        // scene and runs Awake; Start waits for the next frame, which lets the tests change editor
        // values first.
        Engine.Frame(0);
    }

    static void Construir()
    {
        new GameObject("Puntuacion").AddComponent<Text>().text = "0";
        new GameObject("tic").AddComponent<AudioSource>();
        new GameObject("beep").AddComponent<AudioSource>();
        new GameObject("mall").AddComponent<AudioSource>();
        new GameObject("GameControler").AddComponent<GameControler>();
        Padre("Victimas", 26);
        GameObject bomberos = Padre("Bomberos", 3);
        // Of the three poses, only the middle one starts shown.
        bomberos.transform.GetChild(1).gameObject.SetActive(true);
        // Both buttons get this same array, so they move one shared set of poses.
        GameObject[] poses = Enumerable.Range(0, 3).Select(i => bomberos.transform.GetChild(i).gameObject).ToArray();
        Movimiento izquierda = new GameObject("Izquierda").AddComponent<Movimiento>();
        izquierda.izquierda = true;
        izquierda.poses = poses;
        new GameObject("Derecha").AddComponent<Movimiento>().poses = poses;

        GameObject llamas = Padre("Fuego", 4);
        Fire fuego = llamas.AddComponent<Fire>();
        fuego.pedo1 = llamas.transform.GetChild(0).gameObject;
        fuego.pedo2 = llamas.transform.GetChild(1).gameObject;
        fuego.pedo3 = llamas.transform.GetChild(2).gameObject;
        fuego.pedo4 = llamas.transform.GetChild(3).gameObject;

        // Prefab takes the victim templates out of the scene: their scripts get no frames, and
        // Find does not see them until Instantiate clones them as Victima1(Clone) or
        // Victima2(Clone).
        GameObject pelele1 = Engine.Prefab(new GameObject("Victima1"));
        Victima1 victima1 = pelele1.AddComponent<Victima1>();
        // The arrays have one slot per Victimas child and per Bomberos pose, and every slot starts
        // null.
        victima1.par = new Transform[26];
        victima1.bom = new Transform[3];
        GameObject pelele2 = Engine.Prefab(new GameObject("Victima2"));
        Victima2 victima2 = pelele2.AddComponent<Victima2>();
        victima2.par = new Transform[26];
        victima2.bom = new Transform[3];
        Generador generador = new GameObject("Generador").AddComponent<Generador>();
        generador.Tiempomin = 3;
        generador.peleles = new GameObject[] { pelele1, pelele2 };
    }

    /// <summary>An object with that many hidden children.</summary>
    static GameObject Padre(string nombre, int hijos)
    {
        GameObject padre = new GameObject(nombre);
        for (int i = 0; i < hijos; i++)
        {
            GameObject hijo = new GameObject(nombre + i);
            hijo.SetActive(false);
            hijo.transform.parent = padre.transform;
        }
        return padre;
    }

    /// <summary>The numbers of the shown children of that object, counted from primero.</summary>
    public static string Mostrados(string padre, int primero = 0)
    {
        Transform hijos = GameObject.Find(padre).transform;
        // Example: with the first two flames shown and primero 1, Fuego gives "1 2"; with none
        // shown it gives an empty string.
        return string.Join(" ", Enumerable.Range(0, hijos.childCount).Where(i => hijos.GetChild(i).gameObject.activeSelf).Select(i => i + primero));
    }

    /// <summary>What the screen shows: score, firefighters' pose, victims and lit flames.</summary>
    public static string Pantalla()
    {
        // TrimEnd drops the space left after a label whose list is empty, giving for example
        // "puntos 0 | bomberos 1 | victimas | fuego 1 2".
        return string.Join(" | ",
            "puntos " + GameObject.Find("Puntuacion").GetComponent<Text>().text,
            "bomberos " + Mostrados("Bomberos"),
            ("victimas " + Mostrados("Victimas")).TrimEnd(),
            ("fuego " + Mostrados("Fuego", 1)).TrimEnd());
    }
}
