/*
 * Runs the level-select screen, level loading and the in-game HUD. Level progress (unlocked slots,
 * stars and the unlocked world count) and the coin total are kept in PlayerPrefs. Awake reads
 * them, and SetUI wires each level button to buttonEvent, which shows the fade; half a second
 * later ChangeScene activates that level through SetScene. WinGame, callDeath and setCoin are
 * subscribed to Evento events: a win unlocks and loads the next level, or returns to the menu
 * after a world's last level, while a death reloads the level, and both report the jump count.
 * Screens are switched by passing numbered object groups to hideObjects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HUDManager : MonoBehaviour
{
	[Header("Sprite das Estrelas")]
	public Sprite estrelaAberta;
	public Sprite estrelaFechada;
	[Header("Configuração da HUD")]
	public Text[] coin_TXT;
	public int CoinCount;
	/// <summary>
	/// Saved total at the start of the run plus the coins picked up since then; it is reset to
	/// CoinCount whenever a level is entered, won or lost.
	/// </summary>
	private int currentCoin;
	/// <summary>
	/// Coins picked up in the current run; a win adds them to CoinCount and a death zeroes them.
	/// </summary>
	public static int CointCollected;
	public currentState state;
	public Player PlayerAcess;
	public Transform Player;
	public Transform MainCamera;
	public Vector3 cameraPosition;
	public Vector3 startPosition;
	/// <summary>
	/// Groups addressed by index through hideObjects; the code uses indices up to 12, so the list
	/// needs at least 13 entries.
	/// </summary>
	public List<Objetos> _objetos;
	public GameObject Fade;
	public int currentID;
	private int currentIndex;
	/// <summary>
	/// Only buttonEvent sets this, always to id + 1; it is the slot that LiberaFase unlocks.
	/// </summary>
	private int nextID;
	[Header ("Configuração dos mundos")]
	public List<Worlds> _worlds = new List<Worlds> ();
	/// <summary>
	/// Highest unlocked world index; it is 0 when nothing is saved, which leaves only world 0 open.
	/// </summary>
	private int mundosLiberados;
	public bool testeCamera;
	public Button[] Setas;
	/// <summary>
	/// World whose selection panel ChangeWorld is showing; it is kept apart from currentIndex, the
	/// world being played.
	/// </summary>
	int _worldIndex;
	public string[] WorldNames;
	public Text World_Txt;
	/// <summary>
	/// Jumps counted by Player.Jump; a win or a death reports the count and resets it to 0.
	/// </summary>
	public static int Pulos;

    // Use this for initialization
	void Awake(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts with no
		// unlocked worlds and no coins.
		mundosLiberados = PlayerPrefs.GetInt ("mundosLiberados");
		CoinCount = PlayerPrefs.GetInt ("CoinCount");
		UpdateCoin ();
		SetUI ();
	}
	void Start ()
	{
        // Evento's events are static members, so a destroyed instance would stay subscribed after
        // a scene reload unless OnDestroy removes these handlers.
        Evento.DeathGame += callDeath;
        Evento.WinGame += WinGame;
        Evento.Coin += setCoin;
        Evento.SemDinheiro += semDinheiro;
	}
	void OnDestroy ()
	{
		Evento.DeathGame -= callDeath;
		Evento.WinGame -= WinGame;
		Evento.Coin -= setCoin;
		Evento.SemDinheiro -= semDinheiro;
	}

	//Metodo para mudar a UI ao retorna do menu
	public void SetUI(){
		// Each child of a world's _world_ui is one level slot: its child 0 holds the Button, child
		// 1 the lock overlay and child 2 the star images.
		for (int w = 0; w < _worlds.Count; w++) {
			// The lambda below captures variables, so copies are taken; capturing the loop
			// counters directly would give every button the values left after the loops.
			int index = w;
			for (int id = 0; id < _worlds[index]._world_ui.childCount; id++) {
				Button aux = _worlds [index]._world_ui.GetChild (id).GetChild (0).GetComponent<Button> ();
				int i = id;
				// The keys join world and level as text; for example, world 0, level 3 gives
				// Liberado03 and Star03.
				int j = PlayerPrefs.GetInt ("Liberado" + index + id);
				int l = PlayerPrefs.GetInt ( "Star" + index + id);
				if(l>0){
					// With l stars saved, the first l images under child 2 get the open sprite;
					// for example, l = 3 fills images 0, 1 and 2.
					for(int a =0; a<l;a++){
					aux.transform.parent.transform.GetChild(2).GetChild(a).GetComponent<Image>().sprite = estrelaAberta;
					}
				}
				if (j > 0) {
					aux.transform.parent.transform.GetChild (1).gameObject.SetActive(false);
				} 
				// AddListener adds to the existing listeners, so calling SetUI again would make
				// one click run buttonEvent more than once.
				aux.onClick.AddListener (delegate {
					buttonEvent (index, i);
				});
			}
		}

		LiberaSetas ();
	}
	public void buttonEvent(int index,int id){
		UpdateCoin ();
		currentCoin = CoinCount;
		Fade.SetActive (true);
		// StartCoroutine returns at the coroutine's first yield, so the fields set below are in
		// place before ChangeScene resumes and calls SetScene.
		StartCoroutine ("ChangeScene");
		currentID = id;
		nextID = id+1;
		currentIndex = index;
    }

	public void FlipCamera(bool arg)
	{
		// Multiplying by Scale(-1,1,1) negates the first column, which flips the sign of m00, and
		// the conditional second multiply undoes that when the view was already mirrored. True
		// always ends with m00 negative and false with m00 positive: for example, m00 1.5 with
		// true gives -1.5, and calling true again still gives -1.5.
		if(arg==true)
		{
			print ("Esquerdo");
			Coin.localAlvo = "Esquerdo";

			Matrix4x4 mat = Camera.main.projectionMatrix * Matrix4x4.Scale (new Vector3(-1, 1, 1));
			if (mat.m00 > 0)
				mat *= Matrix4x4.Scale(new Vector3(-1, 1, 1)) ;
			Camera.main.projectionMatrix = mat;
		}

		else if (arg==false)
		{
			Coin.localAlvo = "Direito";
			Matrix4x4 mat = Camera.main.projectionMatrix * Matrix4x4.Scale(new Vector3 (-1,1,1));
			if(mat.m00 < 0 )
				mat *= Matrix4x4.Scale(new Vector3 (-1,1,1));
			Camera.main.projectionMatrix = mat;
		}
	}
	IEnumerator ChangeScene(){

		yield return new WaitForSeconds (0.5f);
		hideObjects (0, false);
		hideObjects (1, true);
		hideObjects (6, true);
		SetScene (true);
	}
	IEnumerator SetNewScene(){
		
		yield return new WaitForSeconds (0.5f);
		SetScene (false);
		Fade.SetActive (false);
	}
	IEnumerator canPlay(){
		print ("Fenwick");
		yield return new WaitForSeconds (0.5f);
		Fade.SetActive (false);
	}
	IEnumerator showHud(){
		yield return new WaitForSeconds (0.5f);
		hideObjects (12, true);
	}

	/// <summary>
	/// True deactivates every active level in all worlds and then activates only level currentID of
	/// world currentIndex; false only deactivates them all.
	/// </summary>
	public void SetScene(bool arg){
		if (arg == true) {
			for (int j = 0; j < _worlds.Count; j++) {
				for (int i = 0; i < _worlds [j]._worlds.Count; i++) {
					if (_worlds [j]._worlds [i]._Fase.activeSelf == true) {
						_worlds [j]._worlds [i]._Fase.SetActive (false);
					}
				}
			}
			// _Verify runs before the level becomes active, so the level root must carry a Verify
			// component.
			_worlds [currentIndex]._worlds [currentID]._Fase.GetComponent<Verify>()._Verify();
			_worlds [currentIndex]._worlds [currentID]._Fase.SetActive (true);
			FlipCamera (_worlds[currentIndex]._worlds[currentID].isFlipped);
			// The level root needs children named Ponto Camera and Ponto Inicial, because
			// FindChild returns null otherwise and reading position then throws. cameraPosition is
			// kept so that startReload can put the camera back.
			cameraPosition = _worlds [currentIndex]._worlds [currentID]._Fase.transform.FindChild ("Ponto Camera").position;
			startPosition = _worlds [currentIndex]._worlds [currentID]._Fase.transform.FindChild ("Ponto Inicial").position;
			Player.position = startPosition;	
			MainCamera.position = cameraPosition;
			StartCoroutine ("canPlay");
			StartCoroutine ("showHud");
		} else {
			for (int j = 0; j < _worlds.Count; j++) {
				for (int i = 0; i < _worlds [j]._worlds.Count; i++) {
					if (_worlds [j]._worlds [i]._Fase.activeSelf == true) {
						_worlds [j]._worlds [i]._Fase.SetActive (false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Example: in world 0 with currentID 2, this hides the lock on slot 3, saves Liberado03 = 1
	/// and gives level 2 three stars.
	/// </summary>
	public void LiberaFase(){
			_worlds [currentIndex]._world_ui.GetChild (nextID).GetChild (1).gameObject.SetActive (false);
			PlayerPrefs.SetInt ("Liberado" + currentIndex + nextID, 1);
		SetStar (3);
	}

	/// <summary>
	/// Finishing world 0 saves 1 as the unlocked world count. A lower count never replaces a higher one.
	/// </summary>
	public void LiberaMundo(){
		// currentIndex is advanced here, so after a world's last level it already points at the
		// next world.
		currentIndex++;
		if (currentIndex > mundosLiberados) {
			mundosLiberados = currentIndex;
			PlayerPrefs.SetInt ("mundosLiberados",currentIndex);
		}
	}
	public void LiberaSetas(){
		// Enables every world arrow once any world past 0 is unlocked; nothing here disables them
		// again.
		if (mundosLiberados > 0) 
		{ 
			for (int j = 0; j < Setas.Length; j++) 
			{ 
				Setas [j].interactable = true;
			}
		}
	}
	public void SetStar(int value){
		PlayerPrefs.SetInt ("Star" + currentIndex + currentID, value);
	}

	public void hideObjects(int index, bool arg){
		// Arg true activates every object in the group, and false deactivates them.
		for (int j = 0; j < _objetos [index]._objetos.Count; j++) {
			_objetos [index]._objetos [j].SetActive (arg);
		}
	}

//Funções da HUD
//----------------------------------------------------------------------
		
	public void WinGame(){
		hideObjects (12, false);
			// Whether world currentIndex has a level after currentID decides between loading that
			// level and leaving the world.
			if (currentID + 1 < _worlds[currentIndex]._worlds.Count)
			{
			// currentID is still the finished level at this point; index 6 is the world's seventh
			// level.
			if(currentID ==6)
			{
				GoogleScript.UnlockAchievement(GoogleScript.achievement_JOVEMSAYADIM);
			}
				LiberaFase();
				Fade.SetActive (true);
				StartCoroutine("Sucess");
				hideObjects (2, true);
				hideObjects (3, false);
				hideObjects (5, true);
				state = currentState.Idle;
				Swipe.canJump = false;
				hideObjects (6, false);
				// currentID is advanced before buttonEvent so that the next level loads;
				// LiberaFase above has already unlocked it.
				currentID++;
				Evento.pauseGame ();
				PlayerAcess._startGame = false;
				buttonEvent(currentIndex,currentID);
				hideObjects (8, true);
			}
			else
			{
			// This is the world's last level, so there is no slot nextID for LiberaFase and the
			// three stars are saved directly.
			PlayerPrefs.SetInt ("Star" + currentIndex + currentID, 3);
				LiberaMundo ();
				LiberaSetas ();
			GoogleScript.UnlockAchievement(GoogleScript.achievement_GUERREIROSAYAJIM);
			// Death clears the run coins, which the lines below still add to the total and report.
			int coletadas = CointCollected;
			Death ("Voltar");
			CointCollected = coletadas;

			}
		GoogleScript.unlockProgressAchievment(GoogleScript.Pulou_10,Pulos);
        GoogleScript.unlockProgressAchievment(GoogleScript.Pulou_100, Pulos);
        Pulos = 0;
        GoogleScript.unlockProgressAchievment(GoogleScript.achievement_REIDOSDIAMANTES, CointCollected);
		// Both branches end here. For example, 40 saved coins plus 5 collected saves 45, and the
		// run counter returns to 0.
		CoinCount += CointCollected;
        GoogleScript.SetScore(CoinCount, GoogleScript.Leaderboard_Diamante);
		PlayerPrefs.SetInt ("CoinCount",CoinCount);
		CointCollected = 0;
		UpdateCoin ();
		// On the next-level branch, buttonEvent ran before banking, so the baseline is refreshed
		// here.
		currentCoin = CoinCount;
	}
    IEnumerator Sucess()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("canPlay");
    }

	public void callDeath()
	{
		Death ("Reload");
	}	
	public void Death(string Arg){
		// Voltar goes back to world selection and Reload replays the level; any other string runs
		// only the shared reset below.
		if (Arg == "Voltar") {
			FlipCamera(false);
			Fade.SetActive (true);
			StartCoroutine ("startBack");
		} 
		else if (Arg == "Reload") {
			Fade.SetActive (true);
			StartCoroutine ("startReload");
		}
		hideObjects (12, false);
		GoogleScript.unlockProgressAchievment(GoogleScript.Pulou_10,Pulos);
        GoogleScript.unlockProgressAchievment(GoogleScript.Pulou_100, Pulos);
        Pulos = 0;
        CointCollected = 0;
		PlayerAcess._startGame = false;
		UpdateCoin ();
		currentCoin = CoinCount;
	}
	IEnumerator startReload(){
		yield return new WaitForSeconds (0.5f);
		PlayerCamera.canTarget = false;
		// The camera returns to the spot SetScene saved, and buttonEvent below reloads the level
		// with a second fade and a 0.5 s wait.
		MainCamera.position = cameraPosition;
		StartCoroutine ("canPlay");
		hideObjects (2, true);
		hideObjects (3, false);
		hideObjects (5, true);
		state = currentState.Idle;
		Swipe.canJump = false;
		hideObjects (6, false);
		Evento.pauseGame ();
		buttonEvent(currentIndex,currentID);
		hideObjects (8, true);
	}
	IEnumerator startBack(){
		yield return new WaitForSeconds (0.5f);
		PlayerCamera.canTarget = false;
		StartCoroutine ("canPlay");
		hideObjects (0, true);
		hideObjects (1, false);
		hideObjects (2, true);
		hideObjects (3, false);
		hideObjects (5, true);
		state = currentState.Idle;
		Swipe.canJump = false;
		hideObjects (6, false);
		Evento.pauseGame ();
		// Deactivates every level after the menu groups are restored.
		SetScene (false);
		hideObjects (8, true);
	}

	/// <summary>
	/// True pauses, blocks tap jumps, hides group 2 and shows group 3; false does the reverse.
	/// </summary>
	public void PauseGame(bool arg){
        print("here");
        if (arg == true) {
			Evento.pauseGame ();
		} else if (arg == false) {
			Evento.desPauseGame ();
		}
		Swipe.canJump = !arg;
		hideObjects (2, !arg);
		hideObjects (3, arg);
	}

	public void Menu(bool arg){
		hideObjects (0, arg);
		hideObjects (4, !arg);
		hideObjects (5, true);
	}
	public void Creditos(bool arg){
		hideObjects (9, arg);
		hideObjects (4, !arg);
	}
	public void CharacterSelection(bool arg){
		hideObjects (10, arg);
		hideObjects (4, !arg);
	}
	public void StartGame(){
		// _startGame is set first because Player.DesSetRigidbody only unfreezes the body while it
		// is true. In Idle, the first call starts the run; after that, a call only re-enables
		// tapping.
		PlayerAcess._startGame = true;
		if (state == currentState.Idle) {
			Evento.startGame ();
			state = currentState.Jumping;
			Swipe.canJump = true;
			hideObjects (8, false);
		} else {
			Swipe.canJump = true;
		}
		hideObjects (5, false);
	}
	public void setCoin(){
		CointCollected++;
		currentCoin++;
		// Example: with a baseline of 40, two pickups show 42 while the saved total stays 40 until
		// a win.
		coin_TXT [1].text = currentCoin.ToString ();
	}

	public void ChangeWorld(string arg)
	{

		// "+" and "-" wrap around: with 3 worlds, "+" from 2 gives 0 and "-" from 0 gives 2. Any
		// other string keeps the index and only refreshes the panel, and WorldNames needs an entry
		// for every world.
		if (arg == "+") {
			if(_worldIndex!= _worlds.Count - 1)
			{
				_worldIndex++;
			}else
			{
				_worldIndex = 0;
			}
		} 
		else if (arg == "-") {
			if(_worldIndex>0)
			{
				_worldIndex--;
			}else
			{
				_worldIndex = _worlds.Count-1;
			}
		}

		for (int i = 0; i < _worlds.Count; i++) {
			if (_worlds [i]._world_ui.gameObject.activeSelf == true) {
				_worlds [i]._world_ui.gameObject.SetActive (false);
			}
			_worlds [_worldIndex]._world_ui.gameObject.SetActive (true);
		}

		World_Txt.text = WorldNames [_worldIndex];
	}
	public void UpdateCoin(){
		for (int i = 0; i < coin_TXT.Length; i++) {
			// Writes the saved total, not the run count, to every coin text.
			coin_TXT[i].text = CoinCount.ToString ();
		}
	}
	public void semDinheiro()
	{
        // Runs on Evento.SemDinheiro: closes group 10 and opens group 11.
        hideObjects(10, false);
		hideObjects (11, true);
	}
}

/// <summary>
/// Idle until StartGame's first call in a run and Jumping after it; a win, a reload or a return to
/// the menu sets it back to Idle.
/// </summary>
public enum currentState { Idle, Jumping }

/// <summary>
/// One group of objects that HUDManager shows or hides together.
/// </summary>
[System.Serializable]
public class Objetos
{
	public List<GameObject> _objetos = new List<GameObject> ();
}

/// <summary>
/// One world: _world_ui holds its level slots and _worlds its levels, in the same order.
/// </summary>
[System.Serializable]
public class Worlds
{
	public Transform _world_ui;
	public List<Fase> _worlds = new List<Fase> ();
}

[System.Serializable]
public class Fase
{
	public GameObject _Fase;
	/// <summary>
	/// True makes SetScene mirror the camera horizontally for this level.
	/// </summary>
	public bool isFlipped;
}
