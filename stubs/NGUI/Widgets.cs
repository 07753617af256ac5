// Stand-in for NGUI 2 (the Unity UI library): widgets keep their values (text, sprite name, slider
// and scroll values, colour); nothing is drawn. A small working replacement, not NGUI.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] Type mType = Type.Simple;
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public virtual Type type { get { return mType; } set { mType = value; } }
}

public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteList = new List<string>();
	public BetterList<string> GetListOfSprites()
	{
		var list = new BetterList<string>();
		foreach (string s in spriteList) list.Add(s);
		return list;
	}
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float rawValue = 1;
	public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : UIWidget
{
	[SerializeField] float mScroll;
	public float scrollValue { get { return mScroll; } set { mScroll = Mathf.Clamp01(value); } }
}

/// <summary>A list as NGUI's BetterList: size, indexer, Add, Contains.</summary>
public class BetterList<T>
{
	readonly List<T> m_List = new List<T>();
	public int size { get { return m_List.Count; } }
	public T this[int i] { get { return m_List[i]; } set { m_List[i] = value; } }
	public void Add(T item) { m_List.Add(item); }
	public bool Contains(T item) { return m_List.Contains(item); }
}

/// <summary>A scrolled list: its vertical scroll bar and the receiver called when a drag ends.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();
	public UIScrollBar verticalScrollBar;
	public OnDragFinished onDragFinished;
}

/// <summary>Marks a row as dragging its list.</summary>
public class UIDragPanelContents : MonoBehaviour
{
}
