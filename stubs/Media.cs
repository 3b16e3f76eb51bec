// Stand-in for Unity's Camera, Animator, AudioSource, AudioClip, Sprite and CanvasGroup. Nothing
// is drawn or heard: an animator keeps its parameters, and a played clip is printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.TryGetValue (name, out bool v) && v; }
		// A trigger is shown as set until the animator takes it, which this stand-in never does.
		public void SetTrigger (string name) { bools[name] = true; }
		public override string ToString () { return "anim[" + string.Join (",", bools.Where (b => b.Value).Select (b => b.Key)) + "]"; }
	}

	public class AudioClip : Object
	{
		// Host only: a blank clip with a name.
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play () { PlayOneShot (clip); }
		public void PlayOneShot (AudioClip clip) { if (clip != null) Engine.Print ("[sound] " + clip.name); }
	}

	public class Sprite : Object
	{
		// Host only: a blank sprite with a name.
		public Sprite (string name) { this.name = name; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool blocksRaycasts = true;
		public override string ToString () { return "group(alpha=" + alpha.ToString ("F2") + (blocksRaycasts ? "" : ",no touch") + ")"; }
	}
}
