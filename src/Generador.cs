using UnityEngine;

public class Generador : MonoBehaviour
{
    //Declaramos como publico las variables para poderlas introducir desde el editor
    public GameObject[] peleles;  
    public float Tiempomin; //Tipo float //

    void Start()
    {

       GenerarPeleles();

    }

    void Update()
    {

    }

    //Metodo para generar los peleles y que aparezcan aleatoriamente
    void GenerarPeleles()
    {

        // The random index runs from zero to Length minus one, so every prefab in the array can
        // spawn; an empty array throws here.
        Instantiate(peleles[Random.Range(0, peleles.Length)], this.transform.position, Quaternion.identity);
        Invoke("GenerarPeleles", Tiempomin);

        // The next delay is fixed before this cut, so a cut shows from the spawn after next. The
        // interval drops 0.2 per spawn down to about 1.8.
        if(Tiempomin >= 2)
			{Tiempomin=Tiempomin - 0.2f;}
			
    }   

}
