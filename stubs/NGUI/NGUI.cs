// Stand-in for NGUI (the UI library): the widgets, buttons, grid and event delegates the game uses.
// No drawing; state only. Not NGUI itself; see README.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIWidget : UIRect { }

public class UIPanel : UIRect { }

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;
	public int fontSize = 16;
	public Color color = Color.white;
	public string text { get { return mText; } set { mText = value ?? string.Empty; } }
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIAtlas : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

// Lays its active children out in rows of maxPerLine (0: one row), in child order.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f, cellHeight = 200f;
	public int maxPerLine;

	public Transform GetChild(int index) { return transform.GetChild(index); }

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
			i++;
		}
	}
}

// A press and release while enabled runs onClick.
public class UIButton : MonoBehaviour
{
	[SerializeField] bool mEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool pressed;

	public bool isEnabled { get { return mEnabled && enabled; } set { mEnabled = value; } }

	protected virtual void OnPress(bool isPressed)
	{
		if (isPressed) { pressed = true; return; }
		if (pressed && isEnabled) EventDelegate.Execute(onClick);
		pressed = false;
	}
}

public static class NGUITools
{
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera cam in Camera.allCameras)
			if ((cam.cullingMask & (1 << layer)) != 0) return cam;
		return null;
	}
}

// Calls a method of a target by name; each parameter's value is the one set on it, or is read, when
// the call runs, from the field or property named by Parameter.field on Parameter.obj.
[Serializable]
public class EventDelegate
{
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		object mValue;
		public object value
		{
			set { mValue = value; }
			get
			{
				if (mValue != null) return mValue;
				if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo f = obj.GetType().GetField(this.field, flags);
				if (f != null) return f.GetValue(obj);
				PropertyInfo p = obj.GetType().GetProperty(this.field, flags);
				return p != null ? p.GetValue(obj, null) : null;
			}
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	public Parameter[] parameters = new Parameter[0];

	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public void Set(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		MethodInfo m = Method();
		parameters = new Parameter[m == null ? 0 : m.GetParameters().Length];
		for (int i = 0; i < parameters.Length; i++) parameters[i] = new Parameter();
	}

	MethodInfo Method()
	{
		return mTarget == null ? null : mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	public bool Execute()
	{
		MethodInfo m = Method();
		if (m == null) return false;
		object[] args = Array.ConvertAll(parameters, p => p.value);
		try { m.Invoke(mTarget, args.Length == 0 ? null : args); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}
