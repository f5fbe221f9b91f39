/*
 * The behaviour that runs a controller (see BaseBehavior) on its object: it finds the widgets
 * below it by name for the controller and passes its Start and OnDestroy on to the controller's
 * methods of those names. A prefab may name its controller's class in controllerName (full name,
 * e.g. "Base.ArenaRankItem"): it is then made when the object wakes.
 */
using System;
using System.Reflection;
using UnityEngine;

public class LSharpBehavior : BaseBehavior
{
	public string controllerName;
	internal object controller_;

	void Awake()
	{
		if (!string.IsNullOrEmpty(controllerName) && controller_ == null)
			controller_ = Activator.CreateInstance(Resources.FindType(controllerName), new object[] { this });
	}

	void Start()
	{
		Forward("Start");
	}

	void OnDestroy()
	{
		Forward("OnDestroy");
	}

	void Forward(string message)
	{
		MethodInfo m = controller_ == null ? null : controller_.GetType().GetMethod(message,
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m != null)
			m.Invoke(controller_, null);
	}

	/// <summary>The object of that name below this one (depth-first, inactive ones too); null when absent.</summary>
	public GameObject GetCtrl(string name)
	{
		return FindObjBJUtility.FindChild(gameObject, name);
	}

	T Get<T>(string name)
	{
		GameObject go = GetCtrl(name);
		return go != null ? go.GetComponent<T>() : default(T);
	}

	public UILabel GetLabel(string name)
	{
		return Get<UILabel>(name);
	}

	public UISprite GetSprite(string name)
	{
		return Get<UISprite>(name);
	}

	public UIGrid GetGrid(string name)
	{
		return Get<UIGrid>(name);
	}

	public UIWidget GetWidget(string name)
	{
		return Get<UIWidget>(name);
	}

	public BJLanguageTextPair GetTextPair(string name)
	{
		return Get<BJLanguageTextPair>(name);
	}
}
