// Stand-in of Unity's player loop: scenes from Scenes.txt, the frame order of the messages, coroutines,
// Destroy, DontDestroyOnLoad, Instantiate and the placeholders for unwritten scenes and art; with the API
// the player and the tests drive it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Runtime
	{
		class Spec
		{
			public string Path;
			public bool Inactive;
			public List<string> Components = new List<string>();
			public Dictionary<string, string[]> Elements = new Dictionary<string, string[]>();
		}

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> destroyLater = new List<KeyValuePair<Object, float>>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, List<Spec>> scenes = new Dictionary<string, List<Spec>>();
		static readonly Dictionary<string, List<Spec>> prefabSpecs = new Dictionary<string, List<Spec>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Assembly[] assemblies = new Assembly[0];
		static string pendingScene;
		static AsyncOperation pendingOperation;

		/// <summary>The folder of PlayerPrefs, the device id and the device storage: CARDCLUB_DATA, else ~/.cardclub.</summary>
		public static string DataFolder = Environment.GetEnvironmentVariable("CARDCLUB_DATA")
			?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cardclub");
		public static string LoadedScene = "";
		public static bool QuitRequested;

		/// <summary>
		/// Reads the scene table: "scene Name", then "Path: Component, ... [field=value]" lines (a "-" before the path
		/// leaves the object inactive); "prefab Name: Component, ..." and "prefab Name/Child: Component, ...", in child order.
		/// A field= gives a number or text field its value, a GameObject or Component field the object at @Path, an
		/// array or list field its element names (Name1|Name2), or an event list the method it calls (Type.method).
		/// </summary>
		public static void Init(string scenesFile, params Assembly[] scriptAssemblies)
		{
			assemblies = scriptAssemblies.Concat(new[] { typeof(Runtime).Assembly }).ToArray();
			List<Spec> current = null;
			foreach (string raw in File.ReadAllLines(scenesFile)) {
				string line = raw.Trim();
				if (line == "" || line.StartsWith("#"))
					continue;
				if (line.StartsWith("scene ")) {
					string name = line.Substring(6).Trim();
					sceneOrder.Add(name);
					scenes[name] = current = new List<Spec>();
					continue;
				}
				bool isPrefab = line.StartsWith("prefab ");
				if (isPrefab)
					line = line.Substring(7);
				int colon = line.IndexOf(':');
				Spec spec = new Spec { Path = (colon < 0 ? line : line.Substring(0, colon)).Trim() };
				if (spec.Path.StartsWith("-")) {
					spec.Inactive = true;
					spec.Path = spec.Path.Substring(1);
				}
				foreach (string word in (colon < 0 ? "" : line.Substring(colon + 1)).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
					if (word.Contains("="))
						spec.Elements[word.Split('=')[0]] = word.Split('=')[1].Split('|');
					else
						spec.Components.Add(word);
				}
				if (isPrefab) {
					string root = spec.Path.Split('/')[0];
					if (!prefabSpecs.ContainsKey(root))
						prefabSpecs[root] = new List<Spec>();
					prefabSpecs[root].Add(spec);
				} else
					current.Add(spec);
			}
		}

		/// <summary>Destroys every object, DontDestroyOnLoad ones too (for the tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray())
				DestroyNow(go);
			roots.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			destroyLater.Clear();
			pendingScene = null;
			pendingOperation = null;
			QuitRequested = false;
			Time.time = 0;
		}

		public static Type FindType(string name)
		{
			foreach (Assembly a in assemblies) {
				Type t = a.GetType(name) ?? a.GetTypes().FirstOrDefault(x => x.Name == name);
				if (t != null)
					return t;
			}
			throw new ArgumentException("no component type " + name);
		}

		// ---- scenes

		public static IList<string> Scenes { get { return sceneOrder; } }

		internal static void RequestScene(string name, AsyncOperation operation)
		{
			if (!scenes.ContainsKey(name))
				throw new ArgumentException("Scene '" + name + "' is not in the build (Scenes.txt)");
			pendingScene = name;
			pendingOperation = operation;
		}

		internal static bool IsLoading { get { return pendingScene != null; } }

		/// <summary>Loads a scene at once: every object not kept by DontDestroyOnLoad goes, then the scene's objects wake.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name))
				throw new ArgumentException("Scene '" + name + "' is not in the build (Scenes.txt)");
			foreach (GameObject go in roots.Where(g => !g.keep).ToArray())
				DestroyNow(go);
			LoadedScene = name;
			List<GameObject> made = scenes[name].Select(spec => Build(spec, false)).ToList();
			foreach (GameObject go in made)
				Wake(go);
		}

		static GameObject Build(Spec spec, bool prefab)
		{
			string[] parts = spec.Path.Split('/');
			GameObject go = prefab ? prefabs[parts[0]] : roots.FirstOrDefault(r => r.name == parts[0] && !r.keep) ?? NewRoot(parts[0]);
			for (int i = 1; i < parts.Length; i++)
				go = go.transform.Find(parts[i]).gameObject;
			foreach (string c in spec.Components)
				AddComponent(go, FindType(c), false);
			foreach (Component c in go.components.ToArray()) {
				foreach (var kv in spec.Elements) {
					FieldInfo f = c.GetType().GetField(kv.Key);
					GameObject target = f != null && kv.Value[0].StartsWith("@") ? ByPath(kv.Value[0].Substring(1), prefab) : null;
					if (target != null)
						f.SetValue(c, f.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(f.FieldType));
					else if (f != null && (f.FieldType.IsPrimitive || f.FieldType == typeof(string)))
						f.SetValue(c, Convert.ChangeType(kv.Value[0], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
					else if (f != null && f.GetValue(c) is IList && kv.Value[0].Contains("."))
						((IList)f.GetValue(c)).Add(Callback(f.FieldType.GetGenericArguments()[0], go, kv.Value[0]));
				}
				Placeholders(c, spec.Elements, 0);
			}
			if (spec.Inactive)
				go.activeSelf_ = false;
			return go;
		}

		/// <summary>An event bound in the inspector (an onClick, an onChange): Type.method of that script on the object or its nearest parent.</summary>
		static object Callback(Type eventType, GameObject go, string target)
		{
			Type type = FindType(target.Split('.')[0]);
			Transform t = go.transform;
			while (!t.go.components.Any(type.IsInstanceOfType))
				t = t.parent_;
			ConstructorInfo ctor = eventType.GetConstructors()[0];
			Delegate callback = Delegate.CreateDelegate(ctor.GetParameters()[0].ParameterType, t.go.components.First(type.IsInstanceOfType), target.Split('.')[1]);
			return ctor.Invoke(new object[] { callback });
		}

		/// <summary>An object of the scene or prefab being built, by its path from a root (active or not).</summary>
		static GameObject ByPath(string path, bool prefab)
		{
			string[] parts = path.Split('/');
			GameObject go = prefab ? prefabs[parts[0]] : roots.First(r => r.name == parts[0] && !r.keep);
			for (int i = 1; i < parts.Length; i++)
				go = go.transform.Find(parts[i]).gameObject;
			return go;
		}

		static GameObject NewRoot(string name)
		{
			GameObject go = new GameObject(name, false);
			roots.Add(go);
			return go;
		}

		/// <summary>Null GameObject or Component fields (public or [SerializeField]) get a blank child named after the field.</summary>
		static void Placeholders(Component c, Dictionary<string, string[]> elements, int depth)
		{
			// Unity leaves such fields null; here only fields of classes from the first assembly
			// given to Init are filled, to four levels of nested placeholders.
			if (depth > 3 || !(c is MonoBehaviour))
				return;
			for (Type t = c.GetType(); t.Assembly == assemblies[0]; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null)
						continue;
					Type ft = f.FieldType;
					Type element = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
					if (element == null && IsObjectType(ft)) {
						f.SetValue(c, Fill(c, f.Name, ft, depth));
					} else if (element != null && IsObjectType(element)) {
						string[] names = elements.ContainsKey(f.Name) ? elements[f.Name] : new string[0];
						Array items = Array.CreateInstance(element, names.Length);
						for (int i = 0; i < names.Length; i++)
							items.SetValue(Fill(c, names[i], element, depth), i);
						f.SetValue(c, ft.IsArray ? items : Activator.CreateInstance(ft, items));
					}
				}
			}
		}

		static bool IsObjectType(Type t)
		{
			return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
		}

		static object Fill(Component owner, string name, Type type, int depth)
		{
			GameObject child = owner.transform.Find(name).gameObject;
			if (type == typeof(GameObject))
				return child;
			Component made = child.GetComponent(type);
			Placeholders(made, new Dictionary<string, string[]>(), depth + 1);
			return made;
		}

		internal static GameObject Blank(string name, Transform parent)
		{
			GameObject go = new GameObject(name, parent.go.prefab);
			SetParent(go.transform, parent);
			return go;
		}

		public static GameObject LoadPrefab(string name)
		{
			if (!prefabs.ContainsKey(name)) {
				if (!prefabSpecs.ContainsKey(name))
					return null;
				prefabs[name] = new GameObject(name, true);
				foreach (Spec spec in prefabSpecs[name])
					Build(spec, true);
			}
			return prefabs[name];
		}

		// ---- objects

		internal static void AddRoot(GameObject go)
		{
			roots.Add(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			return AddComponent(go, type, true);
		}

		/// <summary>A component a script asks for and the object lacks: added with its placeholders, then woken.</summary>
		internal static Component AddMissing(GameObject go, Type type)
		{
			Component c = AddComponent(go, type, false);
			Placeholders(c, new Dictionary<string, string[]>(), 0);
			if (Live(go) && go.activeInHierarchy && c is MonoBehaviour)
				WakeBehaviour((MonoBehaviour)c);
			return c;
		}

		static Component AddComponent(GameObject go, Type type, bool wake)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (wake && Live(go) && go.activeInHierarchy && c is MonoBehaviour)
				WakeBehaviour((MonoBehaviour)c);
			return c;
		}

		static bool Live(GameObject go)
		{
			return !go.prefab && !go.destroyed;
		}

		static void Wake(GameObject go)
		{
			if (!Live(go) || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				WakeBehaviour(b);
			foreach (Transform child in go.transform)
				Wake(child.go);
		}

		static void WakeBehaviour(MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b.enabled_)
				Call(b, "OnEnable", null);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf_ == value)
				return;
			bool was = go.activeInHierarchy;
			if (!value)
				Sleep(go, true);
			go.activeSelf_ = value;
			if (value && !was)
				Wake(go);
		}

		static void Sleep(GameObject go, bool top)
		{
			if (!Live(go) || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
				coroutines.RemoveAll(co => co.owner == b);
				if (b.enabled_)
					Call(b, "OnDisable", null);
			}
			foreach (Transform child in go.transform)
				Sleep(child.go, false);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.enabled_ == value)
				return;
			b.enabled_ = value;
			if (b is MonoBehaviour && Live(b.go) && b.go.activeInHierarchy)
				Call(b, value ? "OnEnable" : "OnDisable", null);
		}

		internal static void SetParent(Transform t, Transform parent)
		{
			if (t.parent_ != null)
				t.parent_.children.Remove(t);
			else
				roots.Remove(t.go);
			// The local position is kept, so the world position moves; Unity's parent setter keeps
			// the world position instead.
			t.parent_ = parent;
			if (parent != null)
				parent.children.Add(t);
			else if (!t.go.prefab)
				roots.Add(t.go);
		}

		internal static void KeepOnLoad(Object obj)
		{
			GameObjectOf(obj).transform.root.go.keep = true;
		}

		internal static GameObject GameObjectOf(Object obj)
		{
			return obj is GameObject ? (GameObject)obj : ((Component)obj).go;
		}

		internal static void Destroy(Object obj, float delay)
		{
			destroyLater.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !toDestroy.Contains(obj))
				toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is Component) {
				Component c = (Component)obj;
				if (c is MonoBehaviour)
					Finish((MonoBehaviour)c);
				c.go.components.Remove(c);
				c.destroyed = true;
				return;
			}
			GameObject go = (GameObject)obj;
			Sleep(go, true);
			Ending(go);
			SetParent(go.transform, null);
			roots.Remove(go);
			MarkDestroyed(go);
		}

		static void Ending(GameObject go)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				if (b.awoken)
					Call(b, "OnDestroy", null);
			foreach (Transform child in go.transform)
				Ending(child.go);
		}

		static void Finish(MonoBehaviour b)
		{
			coroutines.RemoveAll(co => co.owner == b);
			if (Live(b.go) && b.go.activeInHierarchy && b.enabled_)
				Call(b, "OnDisable", null);
			if (b.awoken)
				Call(b, "OnDestroy", null);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
				coroutines.RemoveAll(co => co.owner == c);
			}
			foreach (Transform child in go.transform.children.ToArray())
				MarkDestroyed(child.go);
		}

		/// <summary>A deep copy; references inside the copied hierarchy point at the copies.</summary>
		internal static Object Instantiate(Object original, Transform parent)
		{
			GameObject source = GameObjectOf(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			foreach (Object o in map.Values.ToArray())
				if (o is Component)
					Remap((Component)o, map);
			copy.name = source.name + "(Clone)";
			SetParent(copy.transform, parent);
			Wake(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.components.Clear();
			go.activeSelf_ = source.activeSelf_;
			map[source] = go;
			foreach (Component c in source.components) {
				// Every field, private and unserialised too, is shallow-copied, and plain class
				// objects are shared; Unity copies only serialised fields and gives serialisable
				// classes their own copies.
				Component copy = (Component)c.ShallowCopy();
				copy.go = go;
				if (copy is MonoBehaviour)
					((MonoBehaviour)copy).awoken = ((MonoBehaviour)copy).started = false;
				if (copy is Transform) {
					((Transform)copy).parent_ = null;
					typeof(Transform).GetField("children", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, new List<Transform>());
				}
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = Copy(child.go, map);
				childCopy.transform.parent_ = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.Name == "go" || f.Name == "children" || f.Name == "parent_")
						continue;
					object value = f.GetValue(c);
					if (value is Object && map.ContainsKey((Object)value))
						f.SetValue(c, map[(Object)value]);
					else if (value is Array) {
						// Arrays and lists are copied, as Unity copies serialized fields.
						Array items = (Array)((Array)value).Clone();
						for (int i = 0; i < items.Length; i++)
							if (items.GetValue(i) is Object && map.ContainsKey((Object)items.GetValue(i)))
								items.SetValue(map[(Object)items.GetValue(i)], i);
						f.SetValue(c, items);
					} else if (value is IList && value.GetType().IsGenericType) {
						IList items = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in (IList)value)
							items.Add(item is Object && map.ContainsKey((Object)item) ? map[(Object)item] : item);
						f.SetValue(c, items);
					}
				}
			}
		}

		internal static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			IEnumerable<GameObject> level = roots.Where(g => g.activeSelf_);
			if (parts.Length == 1)
				return All(level).FirstOrDefault(g => g.name == path);
			GameObject go = null;
			foreach (string part in parts) {
				go = level.FirstOrDefault(g => g.name == part);
				if (go == null)
					return null;
				level = go.transform.children.Select(c => c.go).Where(g => g.activeSelf_);
			}
			return go;
		}

		static IEnumerable<GameObject> All(IEnumerable<GameObject> level)
		{
			foreach (GameObject go in level.ToArray()) {
				yield return go;
				foreach (GameObject child in All(go.transform.children.Select(c => c.go).Where(g => g.activeSelf_)))
					yield return child;
			}
		}

		/// <summary>The active objects, depth first, with their paths.</summary>
		public static IEnumerable<KeyValuePair<string, GameObject>> ActiveObjects(GameObject under)
		{
			IEnumerable<GameObject> level = under == null ? roots.Where(g => g.activeSelf_) : new[] { under };
			return Paths(level, under == null ? "" : PathOf(under.transform.parent));
		}

		static IEnumerable<KeyValuePair<string, GameObject>> Paths(IEnumerable<GameObject> level, string prefix)
		{
			foreach (GameObject go in level.ToArray()) {
				string path = prefix == "" ? go.name : prefix + "/" + go.name;
				yield return new KeyValuePair<string, GameObject>(path, go);
				foreach (var child in Paths(go.transform.children.Select(c => c.go).Where(g => g.activeSelf_), path))
					yield return child;
			}
		}

		static string PathOf(Transform t)
		{
			return t == null ? "" : t.parent_ == null ? t.name : PathOf(t.parent_) + "/" + t.name;
		}

		// ---- messages

		/// <summary>Calls a method (public or not) by name; a method returning IEnumerator runs as a coroutine.</summary>
		static object Call(Component c, string method, object[] args)
		{
			int count = args == null ? 0 : args.Length;
			string key = c.GetType().FullName + "." + method + "/" + count;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
				methods[key] = m;
			}
			if (m == null)
				return null;
			object result;
			try {
				result = m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
			// Awake and OnEnable returning IEnumerator also run as coroutines here, though Unity
			// does not run Awake as one.
			if (result is IEnumerator && (method == "Start" || method == "Awake" || method == "OnEnable"))
				StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			return result;
		}

		internal static void SendMessage(GameObject go, string method)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				Call(b, method, null);
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co, 0);
			return co;
		}

		// phase: 0 update, 1 fixed update, 2 end of frame
		static void Step(Coroutine co, int phase)
		{
			while (!co.done && co.stack.Count > 0) {
				if (!Ready(co.wait, phase))
					return;
				co.wait = null;
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					more = false;
					co.stack.Clear();
				}
				if (!more) {
					if (co.stack.Count > 0)
						co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) {
					co.stack.Push((IEnumerator)y);
					continue;
				}
				co.wait = y ?? NextFrame;
				if (y is WaitForSeconds)
					((WaitForSeconds)y).until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			co.done = true;
		}

		static readonly object NextFrame = new object();

		static bool Ready(object wait, int phase)
		{
			if (wait == null)
				return true;
			if (wait == NextFrame)
				return phase == 0;
			if (wait is WaitForSeconds)
				return phase == 0 && Time.time >= ((WaitForSeconds)wait).until;
			if (wait is WaitForEndOfFrame)
				return phase == 2;
			if (wait is WaitForFixedUpdate)
				return phase == 1;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			if (wait is AsyncOperation)
				return ((AsyncOperation)wait).isDone;
			if (wait is Coroutine)
				return ((Coroutine)wait).done;
			return phase == 0;
		}

		static void RunCoroutines(int phase)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.owner != null && !co.owner.destroyed)
					Step(co, phase);
			coroutines.RemoveAll(co => co.done);
		}

		// ---- the frame

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return All(roots.Where(g => g.activeSelf_ && !g.destroyed)).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled_ && !b.destroyed).ToArray();
		}

		/// <summary>One frame: a pending scene load, Start, FixedUpdate, Update, coroutines, LateUpdate, OnPostRender, end of frame, Destroy.</summary>
		public static void Frame(float deltaTime)
		{
			if (pendingScene != null && (pendingOperation == null || pendingOperation.allowSceneActivation)) {
				string name = pendingScene;
				AsyncOperation operation = pendingOperation;
				pendingScene = null;
				pendingOperation = null;
				LoadScene(name);
				if (operation != null)
					operation.isDone = true;
			}
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.awoken && !b.destroyed) {
					b.started = true;
					Call(b, "Start", null);
				}
			// FixedUpdate runs once a frame with the frame's delta time; Unity runs it zero or
			// more times at a fixed step.
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && !b.destroyed)
					Call(b, "FixedUpdate", null);
			RunCoroutines(1);
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && !b.destroyed)
					Call(b, "Update", null);
			RunCoroutines(0);
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && !b.destroyed)
					Call(b, "LateUpdate", null);
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && !b.destroyed && b.go.components.Any(c => c is Camera))
					Call(b, "OnPostRender", null);
			RunCoroutines(2);
			// Destruction happens after end-of-frame coroutines; Unity destroys before rendering,
			// so OnPostRender and WaitForEndOfFrame here still see objects destroyed this frame.
			foreach (var due in destroyLater.Where(d => d.Value <= Time.time).ToArray()) {
				destroyLater.Remove(due);
				Destroy(due.Key);
			}
			while (toDestroy.Count > 0) {
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		/// <summary>Runs frames of 1/30 s, about 30 a second, until that much frame time has passed.</summary>
		public static void RunSeconds(float seconds)
		{
			for (int i = 0; i < seconds * 30 && !QuitRequested; i++) {
				Frame(1f / 30);
				System.Threading.Thread.Sleep(33);
			}
		}

		/// <summary>Runs frames in real time until the condition holds or the time is up; tells which.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(seconds);
			while (!condition()) {
				if (DateTime.UtcNow > end)
					return false;
				Frame(1f / 30);
				System.Threading.Thread.Sleep(10);
			}
			return true;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal bool done;
	}
}
