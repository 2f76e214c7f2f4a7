/*
 * Checks the example game's timings and rules by running the engine frame by frame, reading the
 * screen through Juego's helpers and counting sound names in the captured console output. The
 * constructor captures the console and loads the scene, so each test starts from a fresh build
 * whose scripts have not started yet; Preparar may change editor values in that gap. Correr and
 * Hasta advance the test's own clock by one Paso per frame, so their times count seconds since the
 * load, unscaled by Time.timeScale.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads the example's scene and runs it in frames of 1/64 s. The game keeps static
/// state, so all tests stay in this one class, which runs them one at a time.
/// </summary>
public class JuegoTests
{
    /// <summary>
    /// 1/64 is exact in binary, so sums of Paso carry no rounding error and Correr(12) runs exactly
    /// 768 frames.
    /// </summary>
    const float Paso = 1f / 64;
    /// <summary>
    /// xUnit makes a new instance for each test, so each test captures only its own output.
    /// </summary>
    readonly StringWriter sonidos = new StringWriter();
    double reloj;

    public JuegoTests()
    {
        Console.SetOut(sonidos);
        // Start has not run after this, so the values Preparar sets are the ones the scripts start
        // with.
        Juego.Cargar();
    }

    /// <summary>Sets the editor values before the first frame: one kind of victim and the shown pose.</summary>
    static void Preparar(float tiempomin, int pelele, int pose)
    {
        Generador generador = GameObject.Find("Generador").GetComponent<Generador>();
        generador.Tiempomin = tiempomin;
        // Index 0 is the Victima1 prefab and 1 the Victima2 one, in Construir's order; keeping
        // only one makes every spawn that kind.
        generador.peleles = new[] { generador.peleles[pelele] };
        Transform bomberos = GameObject.Find("Bomberos").transform;
        for (int i = 0; i < 3; i++)
        {
            // Exactly one pose ends up shown, replacing the middle pose Construir shows.
            bomberos.GetChild(i).gameObject.SetActive(i == pose);
        }
    }

    /// <summary>Runs frames for that long, recording each change of what mirar reads, with its time.</summary>
    List<(double, string)> Correr(double segundos, Func<string> mirar, Action<string> cadaCuadro = null)
    {
        List<(double, string)> cambios = new List<(double, string)>();
        for (double fin = reloj + segundos; reloj < fin;)
        {
            Engine.Frame(Paso);
            reloj += Paso;
            string visto = mirar();
            // The first reading is always kept, and later ones only when they differ; each is
            // stamped with the clock after its frame.
            if (cambios.Count == 0 || cambios[^1].Item2 != visto)
            {
                cambios.Add((reloj, visto));
            }
            // cadaCuadro sees every frame's reading, changed or not, and can act before the next
            // frame.
            cadaCuadro?.Invoke(visto);
        }
        return cambios;
    }

    /// <summary>Runs frames until the condition holds, at most 30 s, and returns the time.</summary>
    double Hasta(Func<bool> condicion)
    {
        // The condition is checked before each frame, so a condition that already holds returns at
        // once; the assertion fails after 30 s of the test's clock, which is 1920 frames.
        for (double fin = reloj + 30; !condicion(); reloj += Paso)
        {
            Assert.True(reloj < fin);
            Engine.Frame(Paso);
        }
        return reloj;
    }

    static string Victimas() => Juego.Mostrados("Victimas");
    static string Puntos() => GameObject.Find("Puntuacion").GetComponent<Text>().text;
    /// <summary>
    /// Trim also drops the carriage return that Windows line ends leave after Split.
    /// </summary>
    int Sonidos(string nombre) => sonidos.ToString().Split('\n').Count(l => l.Trim() == nombre);

    /// <summary>
    /// 0.03 s is a little under two frames of 1/64 s.
    /// </summary>
    static void AssertCerca(double esperado, double real) => Assert.InRange(real, esperado - 0.03, esperado + 0.03);

    [Fact]
    public void UnaRondaEmpiezaEnCeroATiempoNormalYConElPasoMasLento()
    {
        // As the end of a previous round leaves them.
        Time.timeScale = 0.1f;
        GameControler.TiempoVictima = 0.29f;
        // This load clears the scene the constructor built at the end of its frame, so only the
        // new scene's objects remain.
        Juego.Cargar();
        Correr(Paso, Victimas);

        Assert.Equal("0", Puntos());
        Assert.Equal(1f, Time.timeScale);
        // Both prefabs are kept, so the first victim may be either kind: Victima1 shows on 0 and
        // Victima2 on 1.
        Assert.Contains(Victimas(), new[] { "0", "1" });
        GameObject victima = GameObject.Find("Victima1(Clone)") ?? GameObject.Find("Victima2(Clone)");
        // The third argument rounds both values to three decimals; 0.59 rather than the 0.29 set
        // above shows the round restored its speed.
        Assert.Equal(0.59, victima.GetComponent<Victima1>()?.tiempo ?? victima.GetComponent<Victima2>().tiempo, 3);
    }

    [Fact]
    public void LasLlamasSeEncienden1a4UnSegundoAparteYSeApaganUnoYMedio()
    {
        // Only active objects get Start and Update, so the Generador's script never starts and no
        // victims appear.
        GameObject.Find("Generador").SetActive(false);
        List<(double, string)> cambios = Correr(12, () => Juego.Mostrados("Fuego", 1));

        Assert.Equal(new[] { "1", "1 2", "1 2 3", "1 2 3 4", "", "1", "1 2", "1 2 3", "1 2 3 4", "", "1" }, cambios.Select(c => c.Item2));
        // Times count from the first reading: a flame lights each second from 0 to 3, all go out
        // at 4, and the next cycle starts 1.5 s later, at 5.5.
        double[] tiempos = { 0, 1, 2, 3, 4, 5.5, 6.5, 7.5, 8.5, 9.5, 11 };
        for (int i = 0; i < tiempos.Length; i++)
        {
            AssertCerca(tiempos[i], cambios[i].Item1 - cambios[0].Item1);
        }
    }

    [Fact]
    public void ElGeneradorSacaUnaVictimaEnSeguidaYOtraTrasCadaIntervaloQueBajaHastaMenosDeDos()
    {
        Preparar(2, 0, 0);
        List<(double, string)> cambios = Correr(6, Victimas);

        // A new Victima1 shows on 0.
        List<double> salidas = cambios.Where((c, i) => c.Item2.Split(' ').Contains("0") && (i == 0 || !cambios[i - 1].Item2.Split(' ').Contains("0"))).Select(c => c.Item1).ToList();
        Assert.Equal(4, salidas.Count);
        // The first arrival comes with the very first frame, at one Paso.
        AssertCerca(Paso, salidas[0]);
        AssertCerca(2, salidas[1] - salidas[0]);
        AssertCerca(1.8, salidas[2] - salidas[1]);
        AssertCerca(1.8, salidas[3] - salidas[2]);
    }

    [Fact]
    public void UnClicMueveLosBomberosUnaPoseYEnLaUltimaNada()
    {
        // Each pair is a click and the one pose expected after it, starting from Construir's
        // middle pose; SendMessage acts at once, with no frame needed.
        foreach ((string boton, string pose) in new[] { ("Derecha", "2"), ("Derecha", "2"), ("Izquierda", "1"), ("Izquierda", "0"), ("Izquierda", "0"), ("Derecha", "1") })
        {
            GameObject.Find(boton).SendMessage("OnMouseDown");
            Assert.Equal(pose, Juego.Mostrados("Bomberos"));
        }
    }

    [Fact]
    public void LaVictima1PasaPor0_8_9_10_2ConUnTicCadaPaso()
    {
        // With Tiempomin 100, only the first victim appears in the 2.5 s watched.
        Preparar(100, 0, 1);
        List<(double, string)> cambios = Correr(2.5, Victimas);

        Assert.Equal(new[] { "0", "8", "9", "10", "2" }, cambios.Select(c => c.Item2));
        // There is one tic for each of the four moves after the victim appears.
        Assert.Equal(4, Sonidos("tic"));
        for (int i = 1; i < cambios.Count; i++)
        {
            AssertCerca(0.59, cambios[i].Item1 - cambios[i - 1].Item1);
        }
    }

    [Fact]
    public void CadaVictimaNuevaVaUnaCentesimaMasRapidaHastaUnas0_29()
    {
        // A spawn every frame.
        Preparar(0.01f, 0, 1);
        Correr(2 * Paso, Victimas);
        Assert.Equal(0.58, GameControler.TiempoVictima, 3);

        // Forty more spawns would take 0.40 off, but the value stops at 0.29 and stays there 20
        // frames later.
        Correr(40 * Paso, Victimas);
        Assert.Equal(0.29, GameControler.TiempoVictima, 3);
        Correr(20 * Paso, Victimas);
        Assert.Equal(0.29, GameControler.TiempoVictima, 3);
    }

    [Fact]
    public void LaVictima2EmpiezaEn1YSaltaA9()
    {
        Preparar(100, 1, 1);

        Assert.Equal(new[] { "1", "9" }, Correr(1, Victimas).Select(c => c.Item2));
    }

    [Fact]
    public void UnaVictimaAtrapadaEnLosTresPuntosPuntuaYSeVaTras25()
    {
        Preparar(100, 0, 0);
        GameObject derecha = GameObject.Find("Derecha");
        // When the victim is on 3 with pose 0, or on 4 with pose 1, one click right moves the
        // firefighters along with it in that same frame.
        List<(double, string)> cambios = Correr(14, Victimas, visto =>
        {
            string pose = Juego.Mostrados("Bomberos");
            if ((visto == "3" && pose == "0") || (visto == "4" && pose == "1"))
            {
                derecha.SendMessage("OnMouseDown");
            }
        });

        // The final empty reading is the victim gone after 25.
        string[] camino = "0 8 9 10 2 11 12 13 14 15 16 17 3 18 19 20 21 22 4 23 24 25".Split(' ').Append("").ToArray();
        Assert.Equal(camino, cambios.Select(c => c.Item2));
        Assert.Equal(3, Sonidos("beep"));
        // Three catches and five for the finished run.
        Assert.Equal("8", Puntos());
    }

    [Fact]
    public void UnFalloMuestraLaCaidaRalentizaYEmpiezaOtraRondaEnCero()
    {
        // Caught at 2 for a point, missed at 3.
        Preparar(100, 0, 0);
        // With the pose left at 0, the victim reaches 6 after the miss; Hasta returns the time of
        // that frame.
        double fallo = Hasta(() => Victimas() == "6");
        Assert.Equal(1, Sonidos("mall"));
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal("1", Puntos());

        double reinicio = Hasta(() => Time.timeScale == 1);
        // Hasta times use the test's clock: each frame at timeScale 0.1 moves the engine clock
        // only 1/640 s, a tenth of the test's Paso.
        AssertCerca(2, reinicio - fallo);
        Assert.Equal("0", Puntos());
    }
}
