// The host: runs the scene in real time, takes typed clicks and prints what is shown.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // The reader thread fills this queue with typed lines and marks it complete at end of
        // input; the loop below ends once it is complete and drained.
        BlockingCollection<string> lineas = new BlockingCollection<string>();
        Thread lector = new Thread(() =>
        {
            for (string linea; (linea = Console.ReadLine()) != null;)
            {
                lineas.Add(linea);
            }
            lineas.CompleteAdding();
        });
        // A background thread does not keep the process alive, so returning on q ends it even
        // while ReadLine is waiting.
        lector.IsBackground = true;
        lector.Start();

        Juego.Cargar();
        Stopwatch reloj = Stopwatch.StartNew();
        double antes = 0;
        string mostrado = null;
        while (!lineas.IsCompleted)
        {
            // TryTake never blocks, so every line typed since the last frame is handled, and
            // frames keep running when nothing is typed.
            while (lineas.TryTake(out string linea))
            {
                if (linea == "q")
                {
                    return;
                }
                if (linea == "i" || linea == "d")
                {
                    GameObject.Find(linea == "i" ? "Izquierda" : "Derecha").SendMessage("OnMouseDown");
                }
            }
            double ahora = reloj.Elapsed.TotalSeconds;
            // Each frame gets the real seconds since the previous one; the first counts from just
            // after Cargar.
            Engine.Frame((float)(ahora - antes));
            antes = ahora;
            string pantalla = Juego.Pantalla();
            if (pantalla != mostrado)
            {
                Console.WriteLine(mostrado = pantalla);
            }
            Thread.Sleep(16);
        }
    }
}
