/*
 * Checks that an ImportBehaviour left on a GameObject logs its error once per engine frame. It
 * does this by sending Console.Out to a StringWriter around two Engine.Frame calls and counting
 * the matching lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ImportBehaviourTests
{
	[Fact]
	public void LogsItsErrorEveryFrameWhileLeftInTheScene ()
	{
		Tiled2Unity.ImportBehaviour import = new GameObject ("Mapa").AddComponent<Tiled2Unity.ImportBehaviour> ();
		import.ImportName = "fase1.tmx";
		StringWriter saida = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (saida);
		Engine.Frame ();
		Engine.Frame ();
		Console.SetOut (console);
		string[] erros = saida.ToString ().Split ('\n').Where (l => l.StartsWith ("Error: ImportBehaviour fase1.tmx left in scene")).ToArray ();
		Assert.Equal (2, erros.Length);
		Assert.Contains ("remove this object from scene Mapa", erros [0]);
	}
}
