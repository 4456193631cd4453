// Stand-in for Unity's Object (Unity-null semantics, Destroy, Instantiate, FindSceneObjectsOfType): not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Fields of the stand-in's own bookkeeping, which Instantiate does not copy.
	[AttributeUsage(AttributeTargets.Field)]
	internal sealed class NoCopyAttribute : Attribute { }

	public class Object
	{
		[NoCopy] internal bool destroyed;
		internal string objName = "";

		public string name
		{
			get { return this is Component c ? (c.go is null ? "" : c.go.objName) : objName; }
			set { if (this is Component c && !(c.go is null)) c.go.objName = value ?? ""; else objName = value ?? ""; }
		}

		// A destroyed object counts as null, as in Unity.
		internal static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = !Alive(a), bn = !Alive(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Takes effect at the end of the frame (or the first frame end once delay seconds of game time passed).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			GameObject owner = obj as GameObject ?? (obj as Component)?.go;
			if (!(owner is null) && owner.isPrefab)
			{
				Debug.Log("Destroying assets is not permitted to avoid data loss (" + obj.name + ").");
				return;
			}
			Engine.QueueDestroy(obj, Time.time + Math.Max(0f, t));
		}

		// Done at the end of the frame by the engine.
		internal virtual void DestroyNow() { destroyed = true; }

		public static Object Instantiate(Object original)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Transform t = Source(original)?.transform;
			return t is null ? Copy(original) : Instantiate(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = Source(original);
			if (src is null) return Copy(original);
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyHierarchy(src, map);
			root.objName = src.objName + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			// The copies join the scene together, then wake as new objects do.
			var copies = new List<GameObject>();
			Collect(root, copies);
			foreach (GameObject g in copies) Engine.AddToScene(g);
			if (!Engine.Building) foreach (GameObject g in copies) Engine.AwakeObject(g);
			return map[original];
		}

		static GameObject Source(Object o) { return o as GameObject ?? (o as Component)?.go; }

		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform c in g.transform.kids) Collect(c.go, into);
		}

		// A plain asset (material, texture, clip...): a field-by-field copy.
		static Object Copy(Object original)
		{
			Object c;
			if (original is Material m) c = new Material(m);
			else
			{
				c = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
				CopyFields(original, c, null);
			}
			c.objName = original.objName + "(Clone)";
			return c;
		}

		// Makes the copies of src, its children and their components, then fills their fields.
		static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = MakeCopies(src, map, pairs);
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			foreach (var p in pairs)
			{
				if (p.Value is Transform t)
				{
					Transform st = (Transform)p.Key;
					t.kids = new List<Transform>();
					foreach (Transform k in st.kids) t.kids.Add((Transform)map[k]);
					t.par = st.par is null ? null : map.TryGetValue(st.par, out Object np) ? (Transform)np : null;
				}
				else if (p.Value is Renderer r && !(r.mat is null)) r.mat = new Material(r.mat);
			}
			return root;
		}

		static GameObject MakeCopies(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.objName, GameObject.Kind.Copy);
			g.tagName = src.tagName;
			g.layer = src.layer;
			g.selfOn = src.selfOn;
			map[src] = g;
			foreach (Component sc in src.comps)
			{
				Component cc = (Component)Activator.CreateInstance(sc.GetType(), true);
				cc.go = g;
				g.comps.Add(cc);
				if (cc is Transform t) g.tr = t;
				map[sc] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(sc, cc));
			}
			foreach (Transform k in src.tr.kids) MakeCopies(k.go, map, pairs);
			return g;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		// Every instance field through the whole type hierarchy, except the stand-in's bookkeeping.
		static List<FieldInfo> FieldsOf(Type type)
		{
			if (fieldCache.TryGetValue(type, out var list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NoCopyAttribute), false)) list.Add(f);
			fieldCache[type] = list;
			return list;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in FieldsOf(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		// References into the copied hierarchy go to the copies; arrays are copied, element by element.
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map != null && map.TryGetValue(o, out Object c) ? c : o;
			if (v is Array a)
			{
				if (a.Rank != 1) return a.Clone();
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			return v;
		}

		// Live scene objects of that type: GameObjects and components alike, on active objects only.
		public static Object[] FindSceneObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in Engine.SceneObjects)
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.comps) if (Alive(c) && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
