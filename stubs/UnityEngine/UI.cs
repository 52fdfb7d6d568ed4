// Stand-in for Unity's UI components (UnityEngine.UI) and TextMeshPro (TMPro): data only, nothing is drawn.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		private float _fillAmount = 1f;
		public Sprite sprite;
		public Color color = Color.white;

		public float fillAmount
		{
			get { return _fillAmount; }
			set { _fillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		public string text = "";
	}

	public class TMP_InputField : MonoBehaviour
	{
		public string text = "";
	}
}
