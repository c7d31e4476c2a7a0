using System;

/// <summary>
/// The game's event hub. Each event is raised by the method of the same name in lower camel case.
/// </summary>
public class Evento
{
	public static event Action DeathGame;
	public static event Action WinGame;
	public static event Action Coin;
	public static event Action SemDinheiro;
	public static event Action StartGame;
	public static event Action PauseGame;
	public static event Action DesPauseGame;
	public static event Action Pulo;

	public static void deathGame(){
		if (DeathGame != null) DeathGame ();
	}
	public static void winGame(){
		if (WinGame != null) WinGame ();
	}
	public static void coin(){
		if (Coin != null) Coin ();
	}
	public static void semDinheiro(){
		if (SemDinheiro != null) SemDinheiro ();
	}
	public static void startGame(){
		if (StartGame != null) StartGame ();
	}
	public static void pauseGame(){
		if (PauseGame != null) PauseGame ();
	}
	public static void desPauseGame(){
		if (DesPauseGame != null) DesPauseGame ();
	}
	public static void pulo(){
		if (Pulo != null) Pulo ();
	}
}
