using UnityEngine;

/// <summary>
/// On-screen button or pedal over its GUITexture: tapCount is the tapCount of the touch on it, and
/// position is that touch's offset from the centre, -1 to 1 on each axis. No touch on it gives 0.
/// </summary>
public class Ago_joystickC : MonoBehaviour {

	public int tapCount;
	public Vector2 position;

	void Update () {

		tapCount = 0;
		position = Vector2.zero;

		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch tocco = Input.GetTouch(i);
			if (guiTexture.HitTest(tocco.position))
			{
				Rect box = guiTexture.GetScreenRect();
				tapCount = tocco.tapCount;
				position = new Vector2((tocco.position.x - box.x) / box.width * 2 - 1, (tocco.position.y - box.y) / box.height * 2 - 1);
			}
		}
	}
}
