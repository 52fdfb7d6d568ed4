// Stand-in for Unity's Input System keyboard; the host presses keys for one frame.
namespace UnityEngine.InputSystem
{
	public class KeyControl
	{
		public bool isPressed { get; internal set; }
		public bool wasPressedThisFrame { get; internal set; }
	}

	public class Keyboard
	{
		public static Keyboard current { get; } = new Keyboard();

		/// <summary>
		/// Only these five keys exist here, while the real Keyboard has a control for every key.
		/// </summary>
		public readonly KeyControl f3Key = new KeyControl();
		public readonly KeyControl leftShiftKey = new KeyControl();
		public readonly KeyControl rightShiftKey = new KeyControl();
		public readonly KeyControl shiftKey = new KeyControl();
		public readonly KeyControl ctrlKey = new KeyControl();

		public void Press(params KeyControl[] keys)
		{
			foreach (KeyControl key in keys)
			{
				key.isPressed = key.wasPressedThisFrame = true;
			}
			shiftKey.isPressed = leftShiftKey.isPressed || rightShiftKey.isPressed;
		}

		internal void Release()
		{
			foreach (KeyControl key in new[] { f3Key, leftShiftKey, rightShiftKey, shiftKey, ctrlKey })
			{
				key.isPressed = key.wasPressedThisFrame = false;
			}
		}
	}
}
