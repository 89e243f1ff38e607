// Stand-in for NGUI's widgets: plain fields, no drawing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public float fillAmount = 1;
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
	public float cellWidth = 200;
}
