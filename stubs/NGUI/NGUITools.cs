// Stand-in for NGUI: layout (UIGrid, UITable) and the helpers NGUITools and NGUIMath.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its children out in cells of cellWidth x cellHeight, maxPerLine to a line (0 = one line).</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;

	public void Reposition()
	{
		List<Transform> list = NGUITools.Children(transform, hideInactive, sorted);
		for (int i = 0; i < list.Count; i++)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int cell = maxPerLine > 0 ? i % maxPerLine : i;
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * cell, 0f - cellHeight * line, z)
				: new Vector3(cellWidth * line, 0f - cellHeight * cell, z);
		}
	}

	public override string ToString() { return "UIGrid items=" + NGUITools.Children(transform, hideInactive, sorted).Count; }
}

/// <summary>Stacks its children top to bottom, each as high as its widgets, padding apart.</summary>
public class UITable : MonoBehaviour
{
	public Vector2 padding;
	public bool sorted;
	public bool hideInactive = true;

	public void Reposition()
	{
		float y = 0f;
		foreach (Transform t in NGUITools.Children(transform, hideInactive, sorted))
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
			float top = (b.center.y + b.extents.y) * t.localScale.y;
			float height = b.extents.y * 2f * t.localScale.y;
			float left = (b.center.x - b.extents.x) * t.localScale.x;
			t.localPosition = new Vector3(padding.x - left, y - padding.y - top, t.localPosition.z);
			y -= height + padding.y * 2f;
		}
	}

	public override string ToString() { return "UITable items=" + NGUITools.Children(transform, hideInactive, sorted).Count; }
}

public static class NGUITools
{
	/// <summary>A copy of prefab made a child of parent, at its origin with unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
		}
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	/// <summary>The T on go or on the nearest of its parents that has one.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] found = t.GetComponents<T>();
			if (found.Length > 0) return found[0];
		}
		return null;
	}

	// The children of t, the inactive ones left out if asked, sorted by name if asked.
	internal static List<Transform> Children(Transform t, bool activeOnly, bool byName)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (!activeOnly || c.gameObject.activeSelf) list.Add(c);
		}
		if (byName) list.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
		return list;
	}
}

public static class NGUIMath
{
	/// <summary>The box around the widgets on t and under it, in t's local space (rotation left out).</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in t.gameObject.GetComponentsInChildren<UIWidget>())
		{
			// Compose the widget's transform up to t.
			Vector3 pos = Vector3.zero, scale = Vector3.one;
			for (Transform p = w.transform; p != t && p != null; p = p.parent)
			{
				Vector3 lp = p.localPosition, ls = p.localScale;
				pos = new Vector3(lp.x + ls.x * pos.x, lp.y + ls.y * pos.y, lp.z + ls.z * pos.z);
				scale = new Vector3(ls.x * scale.x, ls.y * scale.y, ls.z * scale.z);
			}
			Vector2 size = w.LocalSize;
			float hx = Math.Abs(size.x * scale.x) * 0.5f, hy = Math.Abs(size.y * scale.y) * 0.5f;
			Vector3 lo = new Vector3(pos.x - hx, pos.y - hy, pos.z), hi = new Vector3(pos.x + hx, pos.y + hy, pos.z);
			if (!any) { min = lo; max = hi; any = true; continue; }
			min = new Vector3(Math.Min(min.x, lo.x), Math.Min(min.y, lo.y), Math.Min(min.z, lo.z));
			max = new Vector3(Math.Max(max.x, hi.x), Math.Max(max.y, hi.y), Math.Max(max.z, hi.z));
		}
		Bounds b = new Bounds();
		b.center = new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, (min.z + max.z) * 0.5f);
		b.extents = new Vector3((max.x - min.x) * 0.5f, (max.y - min.y) * 0.5f, (max.z - min.z) * 0.5f);
		return b;
	}

	/// <summary>A step of a spring from `from` toward `to`: the gap shrinks by e^(-strength*deltaTime).</summary>
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		float f = 1f - (float)Math.Exp(-strength * deltaTime);
		return new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
	}
}
