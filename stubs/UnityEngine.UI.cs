// Stand-in for Unity's UI (UnityEngine.UI): texts, images and buttons whose clicks run their listeners.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Font font;
	}
	public class Image : Component
	{
		public Sprite sprite;
	}
	public class Button : Component
	{
		public bool interactable = true;
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent ();
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action calls;
		public void AddListener (Action call) { calls += call; }
		public void Invoke () { if (calls != null) calls (); }
	}
}
