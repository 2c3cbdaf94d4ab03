// Stand-in for Unity's Object (UnityEngine): "fake null" for destroyed objects, Instantiate (clones a
// GameObject tree with its serialized fields, references inside the tree remapped), Destroy (deferred to the
// end of the frame), Find*; plus ScriptableObject and SerializeField.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get => m_Name; set => m_Name = value; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool IsNull(Object o) => o is null || o.m_Destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		// ---- Destroy ----
		public static void Destroy(Object obj) => Engine.s_Destroys.Add(obj);
		public static void DestroyObject(Object obj) => Destroy(obj);

		/// <summary>
		/// A component as target fails the cast here, whereas Unity accepts it and keeps the
		/// component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).m_DontDestroy = true;

		// ---- Find ----
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.s_Components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();

		// ---- Instantiate ----
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);
		/// <summary>
		/// A component passed here fails the ScriptableObject cast in Clone, whereas Unity clones
		/// the component's GameObject and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, false, default, default);

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject;
			if (src == null)
			{
				Object copy = ((ScriptableObject)original).CloneSelf();
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject root = CloneTree(src, map, pairs);
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			root.name = src.name + "(Clone)";
			Transform t = root.transform;
			t.m_Parent = null;
			if (!place) { position = src.transform.position; rotation = src.transform.rotation; }
			t.position = position;
			t.rotation = rotation;
			Engine.RegisterTree(root);
			return root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name, false);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Tag = src.m_Tag;
			map[src] = go;
			foreach (Component c in src.m_Components)
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				if (copy is Transform tr) go.m_Transform = tr;
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in src.transform.m_Children) CloneTree(child.gameObject, map, pairs);
			return go;
		}

		// Engine/kit types: every instance field not [NonSerialized]; user scripts: the [SerializeField] ones.
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					// Public fields of user scripts without [SerializeField] are not copied,
					// whereas Unity copies them too.
					if (!engine && !f.IsDefined(typeof(SerializeField))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static bool IsEngineType(Type t)
		{
			string asm = t.Assembly.GetName().Name;
			return asm == "UnityEngine" || asm == "UnityKit";
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) copy.Add(Remap(e, map));
				return copy;
			}
			// Any other reference, such as an instance of a serializable plain class, is shared
			// with the original rather than given its own copy as in Unity.
			return v;
		}
	}

	public class ScriptableObject : Object
	{
		internal ScriptableObject CloneSelf()
		{
			var copy = (ScriptableObject)Activator.CreateInstance(GetType(), true);
			CopyFields(this, copy, null);
			return copy;
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
