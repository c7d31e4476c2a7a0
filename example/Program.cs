// The example does the engine's part for the game's scripts: it builds the two scenes in code, wired as
// the editor's inspector would wire them, runs the frame loop, and turns typed lines into touches,
// button clicks, contacts and inspector ticks. No game rule lives here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Every object made through O, kept in creation order so Achar can reach inactive ones, which
	/// GameObject.Find skips.
	/// </summary>
	static List<GameObject> objs = new List<GameObject> ();
	/// <summary>
	/// Null until Cena1 runs; Status checks hud, and commands that use player or tema before then
	/// end in the caught error message.
	/// </summary>
	static HUDManager hud;
	static Player player;
	static Tema tema;

	static void Main ()
	{
		// The list index is the build index: LoadLevel(0) gives Cena0, LoadLevel(1) gives Cena1.
		Engine.scenes.Add (Cena0);
		Engine.scenes.Add (Cena1);
		// LoadLevel only records the index; the next Frame builds the scene, then wakes and starts
		// its objects.
		Application.LoadLevel (0);
		Engine.Frame ();
		Status ();
		string linha;
		while ((linha = Console.ReadLine ()) != null) {
			// At most two parts, so a name with spaces stays whole: "show Nivel 1-1" gives "show"
			// and "Nivel 1-1".
			string[] partes = linha.Trim ().Split (new [] { ' ' }, 2);
			string nome = partes.Length > 1 ? partes [1] : "";
			// Looked up for every command; it is null when no shown object has the name, as with
			// the empty name of bare commands.
			GameObject go = GameObject.Find (nome);
			// Every command but wait and show runs one frame after acting, so its effects reach
			// the scripts' Update before Status prints.
			int frames = 1;
			try {
				switch (partes [0]) {
				case "click":
					Button b = go ? go.GetComponent<Button> () : null;
					// The implicit bool is false for a missing button, and a non-interactable
					// button refuses the click.
					if (!b || !b.interactable) {
						Console.WriteLine ("no active, interactable button " + nome);
						// continue skips the frames and Status, so a refused command leaves the
						// game as it was.
						continue;
					}
					b.onClick.Invoke ();
					break;
				case "touch":
					// A single began touch, seen only during this command's frame.
					Input.touches = new [] { new Touch { phase = TouchPhase.Began } };
					break;
				case "hit":
					Collider2D c = go ? go.GetComponent<Collider2D> () : null;
					// Refused while the hero is hidden, as a hidden object takes part in no
					// contacts.
					if (!c || !player.gameObject.activeInHierarchy) {
						Console.WriteLine ("the hero can't touch " + nome);
						continue;
					}
					// Triggers get the collider, solid objects a Collision2D naming the object;
					// SendMessage calls the method on each component of the hero that has it.
					if (c.isTrigger)
						player.gameObject.SendMessage ("OnTriggerEnter2D", c);
					else
						player.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = go });
					break;
				case "wait":
					// Seconds become frames of Time.deltaTime: "wait 0.5" gives 0.5 / 0.02 = 25
					// frames. The invariant culture keeps the dot as decimal point whatever the
					// locale, and a negative time runs no frame.
					frames = (int)Math.Round (float.Parse (nome, CultureInfo.InvariantCulture) / Time.deltaTime);
					break;
				case "theme":
					((List<TemaConfig>)Campo (tema, "temas").GetValue (tema)) [int.Parse (nome)].apply = true;
					Campo (tema, "Apply").SetValue (tema, true);
					break;
				case "show":
					// Achar also reaches inactive objects, which the Find above skipped.
					go = Achar (nome);
					if (!go) {
						Console.WriteLine ("no object " + nome);
						continue;
					}
					Show (go);
					// Printing changes nothing, so no frame runs, though Status still prints.
					frames = 0;
					break;
				default:
					Console.WriteLine ("unknown command: " + linha);
					continue;
				}
				for (int i = 0; i < frames; i++)
					Engine.Frame ();
				// Touches last only for the frames of the command that set them.
				Input.touches = new Touch[0];
				Status ();
			} catch (Exception e) {
				// The engine invokes script methods through MethodInfo, so their exceptions arrive
				// wrapped; GetBaseException gives the innermost message.
				Console.WriteLine ("error: " + e.GetBaseException ().Message);
			}
		}
	}

	static void Status ()
	{
		if (hud == null) {
			Console.WriteLine ("loading");
			return;
		}
		// Lists each of the 13 groups whose first object is shown, such as "4" while only the Menu
		// panel is up.
		string grupos = string.Join (",", Enumerable.Range (0, 13).Where (i => hud._objetos [i]._objetos.Count > 0 && hud._objetos [i]._objetos [0].activeInHierarchy));
		// The level in play is the first whose object is active itself; none gives "-".
		Fase fase = hud._worlds.SelectMany (w => w._worlds).FirstOrDefault (f => f._Fase.activeSelf);
		// coin_TXT holds the menu total first, then the in-level count.
		Console.WriteLine ("coins " + hud.coin_TXT [0].text + "/" + hud.coin_TXT [1].text + " | " + hud.World_Txt.text + " | shown " + grupos
			+ " | level " + (fase == null ? "-" : fase._Fase.name) + " | hero " + player.transform.position + " v" + player._rb.velocity
			+ " | camera " + hud.MainCamera.position);
	}

	static void Show (GameObject go)
	{
		Console.WriteLine (go.name + (go.activeSelf ? " active" : " inactive") + " at " + go.transform.position + ", tag " + go.tag);
		// Public fields of each component, static ones too, except name and gameObject, which
		// Object and Component declare; properties are not fields and never appear.
		foreach (Component c in go.GetComponents<Component> ())
			Console.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (", ", c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.Where (f => f.DeclaringType != typeof (Component) && f.DeclaringType != typeof (UnityEngine.Object)).Select (f => f.Name + "=" + Texto (f.GetValue (c)))));
	}

	static string Texto (object v)
	{
		// Strings are enumerable too, so they are excluded; other collections print
		// space-separated in brackets, nested ones recursively, so precos gives [0 150].
		if (v is IEnumerable && !(v is string))
			return "[" + string.Join (" ", ((IEnumerable)v).Cast<object> ().Select (Texto)) + "]";
		return v == null ? "null" : v.ToString ();
	}

	static FieldInfo Campo (object o, string nome)
	{
		// Non-public instance fields only; an unknown name gives null, and the GetValue or
		// SetValue that follows then throws.
		return o.GetType ().GetField (nome, BindingFlags.Instance | BindingFlags.NonPublic);
	}

	static GameObject O (string nome, GameObject pai, float x = 0, float y = 0, bool ativo = true)
	{
		GameObject go = new GameObject (nome);
		// The parent is set before the position, so x and y are relative to it.
		if (pai != null)
			go.transform.parent = pai.transform;
		go.transform.localPosition = new Vector3 (x, y, 0);
		// An inactive object still exists and stays in objs; only its own flag is off.
		go.SetActive (ativo);
		objs.Add (go);
		return go;
	}

	static GameObject Grupo (List<Objetos> grupos, int index, GameObject go)
	{
		// Status reads only the first object added to each group as the group's visibility.
		grupos [index]._objetos.Add (go);
		return go;
	}

	static Image Img (GameObject go)
	{
		return go.AddComponent<Image> ();
	}

	static Button Btn (string nome, GameObject pai, Action click)
	{
		Button b = O (nome, pai).AddComponent<Button> ();
		Img (b.gameObject);
		// The level buttons pass null, which adds no call, so clicking them runs nothing.
		b.onClick.AddListener (click);
		return b;
	}

	static Text Txt (string nome, GameObject pai, string texto)
	{
		Text t = O (nome, pai).AddComponent<Text> ();
		t.text = texto;
		return t;
	}

	// The object of that name, inactive too: the shown one first, then one whose parent is shown.
	static GameObject Achar (string nome)
	{
		// OrderBy is stable, so ties keep creation order. With the menu panel hidden and the pause
		// panel shown, "Menu" gives the pause button rather than the panel.
		return objs.Where (o => o.name == nome).OrderBy (o => o.activeInHierarchy ? 0 : o.transform.parent == null || o.transform.parent.gameObject.activeInHierarchy ? 1 : 2).FirstOrDefault ();
	}

	static Image[] I (string nome)
	{
		// An unknown name throws; an object without an Image gives an array holding null.
		return new [] { Achar (nome).GetComponent<Image> () };
	}

	static GameObject Colisor (string nome, GameObject pai, float x, float y, string layer, bool trigger)
	{
		GameObject go = O (nome, pai, x, y);
		go.AddComponent<BoxCollider2D> ().isTrigger = trigger;
		// NameToLayer gives a new index to a name it has not seen, so each layer name here gets
		// one.
		go.layer = LayerMask.NameToLayer (layer);
		return go;
	}

	static void Cena0 ()
	{
		// Scene 0 holds only LoadGame.
		O ("LoadGame", null).AddComponent<LoadGame> ();
	}

	// One level: its points, ground, a coin, the camera zones, a Troca wall that hides a barrier, a
	// win and a death object.
	static GameObject Nivel (string nome, List<SpriteRenderer> moedas)
	{
		// Every level starts hidden; all of them are built into scene 1 at once.
		GameObject nivel = O (nome, null, 0, 0, false);
		nivel.AddComponent<Verify> ();
		O ("Ponto Camera", nivel, 0, 2);
		O ("Ponto Inicial", nivel, 0, 0.5f);
		// Centre (20, -0.25) and size 50 by 0.5: the floor spans x -5 to 45 and y -0.5 to 0, so
		// its top is at y 0.
		Colisor ("Chao", nivel, 20, -0.25f, "Ground", false).GetComponent<BoxCollider2D> ().size = new Vector2 (50, 0.5f);
		GameObject moeda = Colisor ("Moeda", nivel, 3, 1, "Default", true);
		moeda.tag = "Coin";
		moeda.AddComponent<Coin> ();
		// Each level's coin renderer goes to moedas in build order, for Tema.coins.
		moedas.Add (moeda.AddComponent<SpriteRenderer> ());
		Colisor ("Follow", nivel, 2, 1, "Follow", true);
		Colisor ("Desfollow", nivel, 16, 1, "Desfollow", true);
		Props parede = Colisor ("Parede", nivel, 10, 1, "Troca", false).AddComponent<Props> ();
		parede.factor = -1;
		parede.layerActive = O ("Barreira", nivel, 10, 3);
		nivel.AddComponent<Proprieties> ().objs = new [] { parede.layerActive };
		Colisor ("Vitoria", nivel, -6, 1, "Win", false);
		Colisor ("Morte", nivel, 14, -3, "Death", false);
		return nivel;
	}

	static TemaConfig NovoTema (string nome, bool semLoja)
	{
		// The ad ids follow name-unity, name-banner and name-interstitial, so Classico's equal the
		// ids the ad components start with in Cena1.
		TemaConfig t = new TemaConfig { name = nome, UNITYID = nome + "-unity", BANNERID = nome + "-banner", INTERSTITIALID = nome + "-interstitial",
			desativarLoja = semLoja, font = new Font { name = nome + " font" } };
		// Every public Sprite field gets one named after theme and field, so show tells which
		// theme set an image.
		foreach (FieldInfo f in typeof (TemaConfig).GetFields ())
			if (f.FieldType == typeof (Sprite))
				f.SetValue (t, new Sprite { name = nome + " " + f.Name });
		// Two animators per theme, one for each character in CharacterManager.
		t._animators.Add (new RuntimeAnimatorController { name = nome + " Heroi" });
		t._animators.Add (new RuntimeAnimatorController { name = nome + " Ninja" });
		return t;
	}

	static void Cena1 ()
	{
		List<Objetos> g = new List<Objetos> ();
		// Thirteen groups, the indices 0 to 12 that Status walks.
		for (int i = 0; i < 13; i++)
			g.Add (new Objetos ());
		GameObject sistema = O ("GameManager", null);
		hud = sistema.AddComponent<HUDManager> ();
		hud._objetos = g;
		hud.estrelaAberta = new Sprite { name = "estrela aberta" };
		hud.estrelaFechada = new Sprite { name = "estrela fechada" };
		Propaganda propaganda = sistema.AddComponent<Propaganda> ();
		propaganda.UnityId = "Classico-unity";
		propaganda.managerAcess = hud;
		AdmobMIRETRA banner = sistema.AddComponent<AdmobMIRETRA> ();
		banner.BannerAdUnitID = "Classico-banner";
		AdmobMIRETRA_Interstitial interstitial = sistema.AddComponent<AdmobMIRETRA_Interstitial> ();
		interstitial.InterstitialAdUnitID = "Classico-interstitial";
		CharacterManager personagens = sistema.AddComponent<CharacterManager> ();
		personagens._animators.Add (new RuntimeAnimatorController { name = "Heroi" });
		personagens._animators.Add (new RuntimeAnimatorController { name = "Ninja" });
		// Character 0 is free and character 1 costs 150 coins.
		personagens.precos = new [] { 0, 150 };
		personagens.managerAcess = hud;

		// The hero starts hidden, in group 6.
		GameObject heroi = Grupo (g, 6, O ("Player", null, 0, 0.5f, false));
		player = heroi.AddComponent<Player> ();
		player.X = 5;
		player.Y = 8;
		player._rb = heroi.AddComponent<Rigidbody2D> ();
		// Kinematic, so the frame loop never moves it by _rb.velocity.
		player._rb.isKinematic = true;
		player._anim = heroi.AddComponent<Animator> ();
		player.audioAcess = heroi.AddComponent<AudioManager> ();
		player.audioAcess.source = heroi.AddComponent<AudioSource> ();
		player.audioAcess.pulo = new AudioClip { name = "pulo" };
		// With the hero at y 0.5, the check sits at y 0, the floor's top, where OverlapCircle
		// finds the floor.
		player.groundCheck = O ("GroundCheck", heroi, 0, -0.5f).transform;
		player.groundCheckRadius = 0.1f;
		// Ground is the first new layer name asked for after Default's 0, so it gets 1 and the
		// mask is 1 << 1 = 2; the level colliders then take Follow 2, Desfollow 3, Troca 4, Win 5
		// and Death 6.
		player.whatIsGround = 1 << LayerMask.NameToLayer ("Ground");
		personagens.playerAcess = player;
		hud.PlayerAcess = player;
		hud.Player = heroi.transform;
		sistema.AddComponent<Swipe> ().playerAcess = player;

		GameObject camera = O ("Main Camera", null, 0, 2);
		PlayerCamera seguir = camera.AddComponent<PlayerCamera> ();
		seguir._camera = camera.AddComponent<Camera> ();
		seguir.Target = heroi;
		seguir.Ajuste = new Vector2 (-3, 0);
		// Coin.localAlvo names Direito, so picked-up coins fly toward it, at (7, 6) while the
		// camera is at its start, and it moves with the camera.
		O ("Esquerdo", camera, -7, 4);
		O ("Direito", camera, 7, 4);
		hud.MainCamera = camera.transform;

		GameObject canvas = O ("Canvas", null);
		GameObject menu = Grupo (g, 4, O ("Menu", canvas));
		Img (O ("Fundo", menu));
		Img (O ("Logo", menu));
		Btn ("Jogar", menu, () => hud.Menu (true));
		Btn ("Creditos", menu, () => hud.Creditos (true));
		Btn ("Loja", menu, () => hud.CharacterSelection (true));
		Btn ("Video", menu, propaganda.callUnityAds);
		Text total = Txt ("Moedas", menu, "0");

		GameObject selecao = Grupo (g, 0, O ("Selecao", canvas, 0, 0, false));
		// Both arrows start non-interactable, so clicks on them are refused until interactable is
		// set.
		hud.Setas = new [] { Btn ("SetaEsquerda", selecao, () => hud.ChangeWorld ("-")), Btn ("SetaDireita", selecao, () => hud.ChangeWorld ("+")) };
		foreach (Button seta in hud.Setas)
			seta.interactable = false;
		hud.WorldNames = new [] { "Mundo 1", "Mundo 2" };
		hud.World_Txt = Txt ("World_Txt", selecao, "Mundo 1");
		Btn ("Voltar", selecao, () => hud.Menu (false));
		List<Image> abertos = new List<Image> (), trancados = new List<Image> ();
		List<SpriteRenderer> moedas = new List<SpriteRenderer> ();
		// Levels per world: world 1 gets 1-1 and 1-2, world 2 gets 2-1; only world 1's panel
		// starts shown.
		int[] niveis = { 2, 1 };
		for (int w = 0; w < niveis.Length; w++) {
			Worlds mundo = new Worlds { _world_ui = O ("Mundo " + (w + 1), selecao, 0, 0, w == 0).transform };
			for (int l = 0; l < niveis [w]; l++) {
				string n = (w + 1) + "-" + (l + 1);
				GameObject slot = O ("Slot " + n, mundo._world_ui.gameObject);
				abertos.Add (Btn ("Fase " + n, slot, null).GetComponent<Image> ());
				// The padlock starts shown on every level but the first of each world: on 1-2, not
				// on 1-1 or 2-1.
				trancados.Add (Img (O ("Cadeado " + n, slot, 0, 0, l > 0)));
				GameObject estrelas = O ("Estrelas " + n, slot);
				for (int k = 1; k <= 3; k++)
					Img (O ("Estrela " + n + " " + k, estrelas)).sprite = hud.estrelaFechada;
				// Only level 1-2 is flipped.
				mundo._worlds.Add (new Fase { _Fase = Nivel ("Nivel " + n, moedas), isFlipped = n == "1-2" });
			}
			hud._worlds.Add (mundo);
		}

		GameObject jogo = Grupo (g, 1, O ("Jogo", canvas, 0, 0, false));
		Grupo (g, 2, Btn ("Pause", jogo, () => hud.PauseGame (true)).gameObject);
		GameObject pausa = Grupo (g, 3, O ("PainelPause", jogo, 0, 0, false));
		Btn ("Continuar", pausa, () => hud.PauseGame (false));
		Btn ("Reload", pausa, () => hud.Death ("Reload"));
		Btn ("Menu", pausa, () => hud.Death ("Voltar"));
		GameObject hudMoedas = Grupo (g, 12, O ("HudMoedas", jogo, 0, 0, false));
		Img (hudMoedas);
		// The menu total first, then the in-level count.
		hud.coin_TXT = new [] { total, Txt ("Moedas Fase", hudMoedas, "0") };
		Grupo (g, 5, Btn ("Play", jogo, hud.StartGame).gameObject);
		Grupo (g, 8, O ("Dica", jogo));
		Btn ("Fechar Creditos", Grupo (g, 9, O ("Creditos Painel", canvas, 0, 0, false)), () => hud.Creditos (false));
		GameObject loja = Grupo (g, 10, O ("Loja Painel", canvas, 0, 0, false));
		Btn ("Personagem 1", loja, () => personagens.EscolherPersonagem (0));
		Btn ("Personagem 2", loja, () => personagens.EscolherPersonagem (1));
		Btn ("Fechar Loja", loja, () => hud.CharacterSelection (false));
		GameObject semDinheiro = Grupo (g, 11, O ("Sem Dinheiro", canvas, 0, 0, false));
		// Hides this panel and reopens the store.
		Btn ("Confirmar", semDinheiro, () => { semDinheiro.SetActive (false); hud.CharacterSelection (true); });
		hud.Fade = O ("Fade", canvas, 0, 0, false);
		Img (hud.Fade);

		// Added after everything it points to; like every component, it wakes on the next frame.
		tema = sistema.AddComponent<Tema> ();
		tema.interstitial = interstitial;
		tema.banner = banner;
		tema.video = propaganda;
		tema.characterManager = personagens;
		tema.coins = moedas.ToArray ();
		tema.botaoAberto = abertos.ToArray ();
		tema.botaoTrancado = trancados.ToArray ();
		tema.trocaDeFonte = new [] { total, hud.coin_TXT [1], hud.World_Txt };
		// uiConfig is private, so it is set by reflection; Loja is the store button, since the
		// store panel is named Loja Painel.
		Campo (tema, "uiConfig").SetValue (tema, new UiConfig { background = I ("Fundo"), logo = I ("Logo"), botãoLoja = I ("Loja"),
			botãoPropaganda = I ("Video"), botãoSetaEsquerda = I ("SetaEsquerda"), botãoSetaDireitas = I ("SetaDireita"),
			botãoCreditos = I ("Creditos"), botãoConfirmar = I ("Confirmar"), Loja = Achar ("Loja"), botaoReload = I ("Reload") [0],
			botaoPause = I ("Pause") [0], HudMoedas = I ("HudMoedas") [0] });
		// Theme 0 keeps the store and theme 1 turns it off, so "theme 1" picks Noite.
		Campo (tema, "temas").SetValue (tema, new List<TemaConfig> { NovoTema ("Classico", false), NovoTema ("Noite", true) });
	}
}
