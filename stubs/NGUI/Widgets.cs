// Stand-in for NGUI's widgets, panels, toggles, buttons and UICamera: they keep what the scripts set; the host reads them.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100, height = 100;
	public Vector2 localSize { get { return new Vector2(width, height); } }
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public Color effectColor;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class SpringPanel : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	public static Camera mainCamera;
	// The collider of the last touch or click; the host sets it before it calls a button's method.
	public static RaycastHit lastHit;

	void Awake()
	{
		if (mainCamera == null) mainCamera = GetComponent<Camera>();
	}
}

// A button's click: the script and the method that NGUI calls when the button is clicked.
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
	public void Execute() { target.GetType().GetMethod(methodName).Invoke(target, null); }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}
