// Stand-in for Unity's UI (UnityEngine.UI): Graphic with CrossFadeAlpha, Image, Text, Button,
// Scrollbar. Nothing is drawn; the host prints their state.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		[SerializeField] float _alpha = 1;
		float from, to, duration, elapsed = -1;
		bool unscaled;

		/// <summary>
		/// Holds only the faded value. Unity's Graphic has no alpha property, and its
		/// CrossFadeAlpha fades the CanvasRenderer's alpha; here the fade moves only when the host
		/// calls Tick.
		/// </summary>
		public float alpha { get { return _alpha; } }

		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			from = _alpha; to = alpha; this.duration = duration; unscaled = ignoreTimeScale; elapsed = 0;
			// As Unity's tween runner, an inactive graphic takes the end value at once.
			if (duration <= 0 || !gameObject.activeInHierarchy) { _alpha = alpha; elapsed = -1; }
		}

		internal void Tick (float unscaledDelta)
		{
			if (elapsed < 0) return;
			elapsed += unscaled ? unscaledDelta : Time.deltaTime;
			_alpha = Mathf.Lerp (from, to, elapsed / duration);
			if (elapsed >= duration) elapsed = -1;
		}

		protected string Shown { get { return (enabled ? "" : "off ") + "alpha=" + _alpha.ToString ("F2"); } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		[SerializeField] float _fillAmount = 1;
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01 (value); } }
		public override string ToString () { return "image(" + Shown + " fill=" + _fillAmount.ToString ("F3") + (sprite == null ? "" : " " + sprite.name) + ")"; }
	}

	public class Text : Graphic
	{
		public string text = "";
		public override string ToString () { return "text(\"" + text + "\" " + Shown + ")"; }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public override string ToString () { return interactable ? "button" : "button(not interactable)"; }
	}

	public class Scrollbar : Behaviour
	{
		[SerializeField] float _value;
		public float value { get { return _value; } set { _value = Mathf.Clamp01 (value); } }
		public override string ToString () { return "scrollbar(" + _value.ToString ("F3") + ")"; }
	}
}
