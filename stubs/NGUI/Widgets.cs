// Stand-in for the NGUI UI kit's widgets and tools (NGUI is not here): nothing is drawn; the widgets hold
// what the scripts set on them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UILabel : UIWidget
{
	public string text = "";
}

// disabling a button turns off its collider, so that it takes no touch
public class UIButton : MonoBehaviour
{
	public string normalSprite = "";

	public bool isEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return enabled && (c == null || c.enabled);
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else enabled = value;
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public int depth;
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	// kept within 0..1
	public float value
	{
		get { return mValue; }
		set { mValue = value < 0f ? 0f : value > 1f ? 1f : value; }
	}
}

// lays its active children out in a row
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow) Reposition();
	}

	public void Reposition()
	{
		repositionNow = false;
		int i = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * i++, 0f, 0f);
	}
}

// no scene here holds a table: a dragged item only finds none above it
public class UITable : MonoBehaviour
{
	public bool repositionNow;
}

public class UIRoot : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour { }

public class SpringPosition : MonoBehaviour { }

// the object that dragged items are parented to while they are dragged, if the scene has one
public class UIDragDropRoot : MonoBehaviour
{
	public static Transform root;

	void OnEnable()
	{
		root = transform;
	}

	void OnDisable()
	{
		if (root == transform) root = null;
	}
}

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public static class NGUITools
{
	// instantiates the prefab under parent, keeping the prefab's name
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.name = prefab.name;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static GameObject AddChild(GameObject parent, Component prefab)
	{
		return AddChild(parent, prefab.gameObject);
	}

	// destroys and unparents at once
	public static void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (; trans != null; trans = trans.parent)
		{
			T found = trans.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}

	// nothing is drawn here, so no widget has to be told of its new parent
	public static void MarkParentAsChanged(GameObject go) { }
}
