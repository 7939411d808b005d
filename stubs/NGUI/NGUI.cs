// Stand-in for the NGUI widgets that src/ uses (not NGUI itself): sprites and labels keep what the
// scripts set on them, UIButton marks a clickable object, and AddChild clones a prefab under a parent.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
	public Color color = Color.white;
	public int width = 100, height = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public void SetDimensions(int w, int h) {
		width = w;
		height = h;
	}
}

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UIButton : MonoBehaviour { }

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		go.transform.parent = parent.transform;
		return go;
	}
}
