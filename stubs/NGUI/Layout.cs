// Stand-in of NGUI's layout helpers: UIGrid and UITable lay their active children out in cells,
// NGUITools.Destroy detaches an object at once, UIPlayTween plays its object's tweens.
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200;
	public float cellHeight = 200;
	public bool repositionNow;

	/// <summary>Children in name order, row by row (maxPerLine 0: one row).</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.name, System.StringComparer.Ordinal)) {
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0);
			i++;
		}
	}

	void Update()
	{
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}
}

public class UITable : UIGrid
{
}

public static class NGUITools
{
	public static void Destroy(Object obj)
	{
		if (obj is GameObject)
			((GameObject)obj).transform.parent = null;
		Object.Destroy(obj);
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	/// <summary>Plays the tweens of tweenTarget (of this object when none is set).</summary>
	public void Play(bool forward)
	{
		foreach (UITweener tween in (tweenTarget != null ? tweenTarget : gameObject).GetComponents<UITweener>())
			tween.PlayForward();
	}
}

public class UIDragDropItem : MonoBehaviour
{
}
