/*
 * Steps the active one of three poses left or right on each click of this object, stopping at both
 * ends.
 */
using UnityEngine;

public class Movimiento : MonoBehaviour {

	public bool izquierda;
	public GameObject [] poses;
	



	void OnMouseDown ()
	{
		if (izquierda) 
		{
			if (poses[0].activeSelf)
			{

			}
			
			// Returning at once keeps a click to one step; otherwise a pose could cascade two
			// slots.
			if (poses[1].activeSelf)
			{
				poses[1].SetActive(false);
				poses[0].SetActive(true);
				return;
			}

			if (poses[2].activeSelf)
			{
				poses[2].SetActive(false);
				poses[1].SetActive(true);
				return;
			}

		}
		// DERECHA /////////////////////
		else 
		
		{
			if (poses[0].activeSelf)
			{
				poses[0].SetActive(false);
				poses[1].SetActive(true);
				return;
			}

			if (poses[1].activeSelf)
			{
				poses[1].SetActive(false);
				poses[2].SetActive(true);
				return;
			}

			if (poses[2].activeSelf)
			{

			}

			
		}
	}
}
