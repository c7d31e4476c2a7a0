using UnityEngine;

public class Swipe : MonoBehaviour
{
	//Declaração do Componente
	public Player playerAcess;
	
	public static bool canJump;
	
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each new touch raises one jump event, so two fingers in one frame send two.
		if(canJump){
			foreach (Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Began){
					Evento.pulo();
				}
			}
		}
	}
}
