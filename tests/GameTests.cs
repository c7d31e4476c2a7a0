/*
 * These tests drive the built Example.dll as a child process, with each run in a fresh temp folder
 * seeded with a PlayerPrefs.txt. Each run pipes a script of typed commands into the game's stdin
 * and reads back everything it prints. Status keeps only the "coins"/"loading" status lines, which
 * tests index by position. Pref reads saved values back from the folder afterwards, and Vezes
 * counts how often a message appeared. Reusing a folder across two Rodar calls checks that
 * progress persists between runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Each test runs the built example in a fresh folder with its own typed lines.
public class GameTests
{
	/// <summary>
	/// Script that gets from boot into level 1-1. Tests index status lines as if one is printed at
	/// start and one after each command, so after these four commands the next command's status is
	/// s[5].
	/// </summary>
	static readonly string[] NaFase = { "wait 0.4", "click Jogar", "click Fase 1-1", "wait 1" };

	/// <summary>
	/// Gets a random folder name under the temp path and always writes PlayerPrefs.txt, even when
	/// empty, so the game starts from exactly the given saved state. The folder is left on disk
	/// after the test.
	/// </summary>
	static string Pasta (string prefs = "")
	{
		string pasta = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Directory.CreateDirectory (pasta);
		File.WriteAllText (Path.Combine (pasta, "PlayerPrefs.txt"), prefs);
		return pasta;
	}

	/// <summary>
	/// Sends all commands in one write, joined by newlines, then closes stdin so the game sees end
	/// of input and exits. Stdout is read to the end before WaitForExit, so a full pipe buffer
	/// cannot block both processes. Stderr is not redirected, so it never reaches the returned
	/// text.
	/// </summary>
	static string Rodar (string pasta, params string[] linhas)
	{
		// The dll path is quoted so spaces in the test output folder survive argument parsing.
		ProcessStartInfo info = new ProcessStartInfo ("dotnet", "\"" + Path.Combine (AppContext.BaseDirectory, "Example.dll") + "\"") {
			WorkingDirectory = pasta, RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process p = Process.Start (info)) {
			p.StandardInput.WriteLine (string.Join ("\n", linhas));
			p.StandardInput.Close ();
			string saida = p.StandardOutput.ReadToEnd ();
			p.WaitForExit ();
			return saida;
		}
	}

	static string[] Status (string saida)
	{
		// Dumps from "show", sound messages and ad messages are dropped, so indexes count only
		// status lines.
		return saida.Split ('\n').Where (l => l.StartsWith ("coins ") || l.StartsWith ("loading")).ToArray ();
	}

	static string Pref (string pasta, string chave)
	{
		// Takes the first "key=value" line and returns the text between the first and second '=',
		// e.g. "CoinCount=50" gives "50". It returns null when the key was never saved, which
		// tests assert directly.
		return File.ReadAllLines (Path.Combine (pasta, "PlayerPrefs.txt")).Where (l => l.StartsWith (chave + "=")).Select (l => l.Split ('=') [1]).FirstOrDefault ();
	}

	static int Vezes (string saida, string texto)
	{
		// Escaping makes the text match literally, and Matches counts non-overlapping occurrences.
		return Regex.Matches (saida, Regex.Escape (texto)).Count;
	}

	[Fact]
	public void BootLoadsTheMenuAfterAFraction ()
	{
		// s[1] follows the first 0.2s and is still loading, while s[2], after 0.4s in all, shows
		// the menu.
		string[] s = Status (Rodar (Pasta (), "wait 0.2", "wait 0.2"));
		Assert.Equal ("loading", s [1]);
		Assert.Contains ("| shown 4 |", s [2]);
	}

	[Fact]
	public void LevelSelectShowsSavedProgress ()
	{
		string saida = Rodar (Pasta ("Liberado01=1\nStar00=2\nmundosLiberados=1\nCoinCount=50"), "wait 0.4", "show Cadeado 1-2", "show Estrela 1-1 2", "show Estrela 1-1 3", "show SetaDireita");
		Assert.Contains ("Cadeado 1-2 inactive", saida);
		// '.' does not cross newlines, so the Image line must be exactly two lines below the
		// star's line.
		Assert.Matches ("Estrela 1-1 2 active.*\n.*\n  Image: sprite=estrela aberta", saida);
		Assert.Matches ("Estrela 1-1 3 active.*\n.*\n  Image: sprite=estrela fechada", saida);
		Assert.Contains ("Button: interactable=True", saida);
		Assert.StartsWith ("coins 50/50", Status (saida).Last ());
	}

	[Fact]
	public void FreshStartKeepsLocksAndArrowsLocked ()
	{
		string saida = Rodar (Pasta (), "wait 0.4", "click Jogar", "show Cadeado 1-1", "show Cadeado 1-2", "click SetaDireita");
		Assert.Contains ("Cadeado 1-1 inactive", saida);
		Assert.Contains ("Cadeado 1-2 active", saida);
		Assert.Contains ("no active, interactable button SetaDireita", saida);
		Assert.Contains ("| Mundo 1 |", Status (saida).Last ());
	}

	[Fact]
	public void WorldArrowsWrapBothWays ()
	{
		string[] s = Status (Rodar (Pasta ("mundosLiberados=1"), "wait 0.4", "click Jogar", "click SetaEsquerda", "click SetaDireita", "click SetaDireita"));
		// Skips the start, wait and Jogar statuses, leaving one per arrow click, and field 1 of
		// the '|' split is the world label. With one world unlocked, going left from Mundo 1 wraps
		// to Mundo 2.
		Assert.Equal (new [] { "Mundo 2", "Mundo 1", "Mundo 2" }, s.Skip (3).Select (l => l.Split ('|') [1].Trim ()));
	}

	[Fact]
	public void PickingAFlippedLevelShowsItMirrored ()
	{
		string saida = Rodar (Pasta ("Liberado01=1"), "wait 0.4", "click Jogar", "click Fase 1-2", "wait 1", "show Main Camera", "show Moeda");
		Assert.Contains ("| shown 1,2,5,6,8,12 | level Nivel 1-2 | hero (0.00, 0.50, 0.00) v(0.00, 0.00) | camera (0.00, 2.00, 0.00)", saida);
		Assert.Contains ("projectionMatrix=m00=-1", saida);
		Assert.Contains ("localAlvo=Esquerdo", saida);
	}

	[Fact]
	public void StartFreesTheHeroWhichRuns ()
	{
		// s[5] is after "wait 0.5" before Play, when the hero still stands at its start.
		string[] s = Status (Rodar (Pasta (), NaFase.Concat (new [] { "wait 0.5", "click Play", "wait 1" }).ToArray ()));
		Assert.Contains ("hero (0.00, 0.50, 0.00) v(0.00, 0.00)", s [5]);
		Assert.Contains ("hero (5.10, 0.50, 0.00) v(5.00, 0.00)", s.Last ());
	}

	[Fact]
	public void TapJumpsOnlyWhenRunningAndGrounded ()
	{
		// The touch before Play and the second touch while airborne must both be ignored, so
		// exactly one jump sound plays and the last velocity still has its upward 8.
		string saida = Rodar (Pasta (), NaFase.Concat (new [] { "touch", "click Play", "touch", "touch" }).ToArray ());
		Assert.Equal (1, Vezes (saida, "sound: pulo"));
		Assert.Contains ("v(5.00, 8.00)", Status (saida).Last ());
	}

	[Fact]
	public void TrocaWallTurnsTheHeroRound ()
	{
		string saida = Rodar (Pasta (), NaFase.Concat (new [] { "click Play", "hit Parede", "show Player", "show Barreira" }).ToArray ());
		Assert.Contains ("localScale=(-1.00, 1.00, 1.00)", saida);
		Assert.Contains ("factor=-1", saida);
		Assert.Contains ("Barreira inactive", saida);
		Assert.Contains ("v(-5.00, 0.00)", Status (saida).Last ());
	}

	[Fact]
	public void CameraFollowsOnlyBetweenTheZones ()
	{
		// s[6] is before Follow, s[8] is a second after it, and s[9]/s[10] span the second after
		// Desfollow.
		string[] s = Status (Rodar (Pasta (), NaFase.Concat (new [] { "click Play", "wait 0.5", "hit Follow", "wait 1", "hit Desfollow", "wait 1" }).ToArray ()));
		Func<string, string> camera = l => l.Substring (l.IndexOf ("camera"));
		Assert.Equal ("camera (0.00, 2.00, 0.00)", camera (s [6]));
		Assert.NotEqual (camera (s [6]), camera (s [8]));
		Assert.Equal (camera (s [9]), camera (s [10]));
	}

	[Fact]
	public void CoinFliesToTheHudThenCounts ()
	{
		string saida = Rodar (Pasta (), NaFase.Concat (new [] { "click Play", "hit Moeda", "wait 0.5", "show Moeda" }).ToArray ());
		string[] s = Status (saida);
		// The coin is not counted on touch (s[6]) but only after the 0.5s flight (s[7]).
		Assert.StartsWith ("coins 0/0", s [6]);
		Assert.StartsWith ("coins 0/1", s [7]);
		Assert.Contains ("Moeda inactive", saida);
	}

	[Fact]
	public void WinsUnlockLevelsAndWorldsAndEveryThirdShowsAnInterstitial ()
	{
		string pasta = Pasta ();
		string[] vencer = { "click Play", "hit Moeda", "wait 0.7", "hit Vitoria", "wait 1.2" };
		// Wins level 1-1, which leads into 1-2, wins that, then reopens 1-1 from the level select
		// and wins a third time.
		string saida = Rodar (pasta, NaFase.Concat (vencer).Concat (vencer).Concat (new [] { "click Fase 1-1", "wait 1" }).Concat (vencer).ToArray ());
		Assert.Contains ("coins 1/1 | Mundo 1 | shown 1,2,5,6,8,12 | level Nivel 1-2", saida);
		Assert.Equal (3, Vezes (saida, "achievement_rei_dos_diamantes: +1 steps"));
		Assert.Contains ("coins 2/2 | Mundo 1 | shown 0 | level - |", saida);
		Assert.Contains ("achievement_guerreiro_sayajim: 100%", saida);
		Assert.Equal (1, Vezes (saida, "AdMob interstitial shown"));
		// The interstitial must come after the first achievement message.
		Assert.True (saida.IndexOf ("AdMob interstitial shown") > saida.IndexOf ("guerreiro"));
		Assert.Equal ("3", Pref (pasta, "Star00"));
		Assert.Equal ("3", Pref (pasta, "Star01"));
		Assert.Equal ("1", Pref (pasta, "mundosLiberados"));
		Assert.Equal ("3", Pref (pasta, "CoinCount"));

		// A second run on the same folder reads the prefs the first run saved.
		saida = Rodar (pasta, "wait 0.4", "click Jogar", "show Cadeado 1-2", "click SetaDireita");
		Assert.Contains ("Cadeado 1-2 inactive", saida);
		Assert.Contains ("coins 3/3 | Mundo 2 |", Status (saida).Last ());
	}

	[Fact]
	public void DeathDropsRunCoinsAndReloadsTheLevelReset ()
	{
		string pasta = Pasta ();
		// Collects the coin and hits the wall before dying, so the reload must restore the coin,
		// the barrier and the starting position.
		string saida = Rodar (pasta, NaFase.Concat (new [] { "click Play", "hit Moeda", "wait 0.5", "hit Parede", "hit Morte", "wait 1.1", "show Moeda", "show Barreira" }).ToArray ());
		Assert.Contains ("coins 0/0 | Mundo 1 | shown 1,2,5,6,8 | level Nivel 1-1 | hero (0.00, 0.50, 0.00)", Status (saida).Last ());
		Assert.Contains ("Moeda active at (3.00, 1.00, 0.00), tag Coin", saida);
		Assert.Contains ("Barreira active", saida);
		Assert.Null (Pref (pasta, "CoinCount"));
	}

	[Fact]
	public void DeathAdsInterstitialEverySecondVideoEveryThird ()
	{
		string[] morrer = { "click Play", "hit Morte", "wait 1.1" };
		// What each death prints comes before the status lines 6, 9, 12 and 15.
		string[] antes = Regex.Split (Rodar (Pasta (), NaFase.Concat (morrer).Concat (morrer).Concat (morrer).Concat (morrer).ToArray ()), "^(?:coins |loading).*\n", RegexOptions.Multiline);
		int[] mortes = { 6, 9, 12, 15 };
		// Interstitials appear on the second and fourth deaths, and the video appears only on the
		// third.
		Assert.Equal (new [] { 0, 1, 0, 1 }, mortes.Select (i => Vezes (antes [i], "AdMob interstitial shown")));
		Assert.Equal (new [] { 0, 0, 1, 0 }, mortes.Select (i => Vezes (antes [i], "Unity Ads video shown: defaultZone")));
	}

	[Fact]
	public void PauseFreezesTheHeroAndIgnoresTaps ()
	{
		string saida = Rodar (Pasta (), NaFase.Concat (new [] { "click Play", "click Pause", "wait 0.5", "touch", "click Continuar", "wait 0.2" }).ToArray ());
		string[] s = Status (saida);
		Assert.Contains ("| shown 1,3,6,12 |", s [6]);
		// s[6] is right after Pause and s[8] is after the wait and the tap, so equal hero fields
		// mean nothing moved.
		Assert.Equal (s [6].Substring (s [6].IndexOf ("hero")), s [8].Substring (s [8].IndexOf ("hero")));
		Assert.Equal (0, Vezes (saida, "sound: pulo"));
		Assert.Contains ("| shown 1,2,6,12 | level Nivel 1-1 | hero (1.20, 0.50, 0.00) v(5.00, 0.00)", s.Last ());
	}

	[Fact]
	public void MenuPanelsAndBackToTheMenu ()
	{
		string[] s = Status (Rodar (Pasta (), "wait 0.4", "click Creditos", "click Fechar Creditos", "click Loja", "click Fechar Loja",
			"click Jogar", "click Fase 1-1", "wait 1", "click Pause", "click Menu", "wait 0.6", "click Voltar"));
		// Field 2 minus the word "shown" gives the panel list after Creditos, closing it, Loja,
		// closing it, and Jogar (s[2] to s[6]).
		Assert.Equal (new [] { "9", "4", "10", "4", "0" }, s.Skip (2).Take (5).Select (l => l.Split ('|') [2].Replace ("shown", "").Trim ()));
		// s[11] follows "wait 0.6" after Menu, and s[12] follows Voltar.
		Assert.Contains ("| shown 0 | level - |", s [11]);
		Assert.Contains ("| shown 4 |", s [12]);
	}

	[Fact]
	public void FinishedRewardedVideoAdds100SavedCoins ()
	{
		string pasta = Pasta ();
		string saida = Rodar (pasta, "wait 0.4", "click Video");
		Assert.Contains ("Unity Ads video shown: rewardedVideoZone", saida);
		Assert.StartsWith ("coins 100/100", Status (saida).Last ());
		Assert.Equal ("100", Pref (pasta, "CoinCount"));
	}

	[Fact]
	public void StoreBuysPicksAndRefusesWithTooFewCoins ()
	{
		// Buying drops 200 coins to 50, saves Comprado1 and switches the Player's animator.
		string pasta = Pasta ("CoinCount=200");
		string saida = Rodar (pasta, "wait 0.4", "click Loja", "click Personagem 2", "show Player");
		Assert.Contains ("runtimeAnimatorController=Ninja", saida);
		Assert.StartsWith ("coins 50/50", Status (saida).Last ());
		Assert.Equal ("1", Pref (pasta, "Comprado1"));
		Assert.Contains ("runtimeAnimatorController=Ninja", Rodar (pasta, "wait 0.4", "show Player"));

		pasta = Pasta ();
		saida = Rodar (pasta, "wait 0.4", "click Loja", "click Personagem 2", "show Player");
		// s[3] follows the refused purchase, and the store panel stays shown.
		Assert.Contains ("coins 0/0 | Mundo 1 | shown 11 |", Status (saida) [3]);
		Assert.Contains ("runtimeAnimatorController=Heroi", saida);
		Assert.Null (Pref (pasta, "Comprado1"));
	}

	[Fact]
	public void ThemeAppliesSpritesAdIdsAndAnimators ()
	{
		// Theme 1 swaps sprites, ad unit ids and animator lists to the "Noite" set.
		string saida = Rodar (Pasta (), "wait 0.4", "theme 1", "show Fundo", "show Loja", "show GameManager");
		Assert.Contains ("Image: sprite=Noite backgroundSpr", saida);
		Assert.Contains ("Loja inactive", saida);
		Assert.Contains ("BannerAdUnitID=Noite-banner", saida);
		Assert.Contains ("InterstitialAdUnitID=Noite-interstitial", saida);
		Assert.Contains ("_animators=[Noite Heroi Noite Ninja]", saida);
	}
}
