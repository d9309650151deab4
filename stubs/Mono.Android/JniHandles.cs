// Stands in for the Xamarin.Android host: the table that plays the JVM's references. Every handle the
// stand-in hands out is tracked here with its Java class name and either its managed peer or the
// value it carries (string, array, list, map). No JVM and no Java object stand behind a handle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Android.Runtime
{
	internal static class JniHandles
	{
		sealed class Entry
		{
			public string ClassName;
			public object Value;
			public IJavaObject Peer;
			public int References;
			public bool IsClass;
		}

		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, Entry> entries = new Dictionary<IntPtr, Entry> ();
		static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<string, Type> managedTypes = new Dictionary<string, Type> ();
		static int scannedAssemblies;
		static long next = 0x10000;

		static IntPtr Allocate (Entry entry)
		{
			var handle = new IntPtr (++next);
			entries.Add (handle, entry);
			return handle;
		}

		public static IntPtr GetClass (string name)
		{
			if (name == null)
				return IntPtr.Zero;
			lock (gate) {
				if (!classes.TryGetValue (name, out var handle)) {
					handle = Allocate (new Entry { ClassName = "java/lang/Class", Value = name, IsClass = true });
					classes.Add (name, handle);
				}
				return handle;
			}
		}

		// A new local reference to a new Java object of the class, carrying the value (or none).
		public static IntPtr NewObject (string className, object value)
		{
			lock (gate)
				return Allocate (new Entry { ClassName = className, Value = value, References = 1 });
		}

		public static bool IsLive (IntPtr handle)
		{
			lock (gate)
				return handle != IntPtr.Zero && entries.ContainsKey (handle);
		}

		public static string ClassOf (IntPtr handle)
		{
			lock (gate)
				return entries.TryGetValue (handle, out var e) ? e.ClassName : null;
		}

		public static object ValueOf (IntPtr handle)
		{
			lock (gate)
				return entries.TryGetValue (handle, out var e) ? e.Value : null;
		}

		public static IJavaObject PeerOf (IntPtr handle)
		{
			lock (gate)
				return entries.TryGetValue (handle, out var e) ? e.Peer : null;
		}

		public static void Register (IntPtr handle, IJavaObject peer)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (gate) {
				if (!entries.TryGetValue (handle, out var e)) {
					e = new Entry { ClassName = GetJniName (peer.GetType (), true) };
					entries.Add (handle, e);
				}
				e.Peer = peer;
			}
		}

		public static void Unregister (IntPtr handle, IJavaObject peer)
		{
			lock (gate) {
				if (!entries.TryGetValue (handle, out var e) || e.Peer != peer)
					return;
				e.Peer = null;
				if (e.References <= 0 && !e.IsClass)
					entries.Remove (handle);
			}
		}

		public static IntPtr AddReference (IntPtr handle)
		{
			lock (gate)
				if (entries.TryGetValue (handle, out var e))
					e.References++;
			return handle;
		}

		// Drops one reference; the object goes when no reference and no peer is left.
		public static void Release (IntPtr handle)
		{
			lock (gate) {
				if (!entries.TryGetValue (handle, out var e) || e.IsClass)
					return;
				e.References--;
				if (e.References <= 0 && e.Peer == null)
					entries.Remove (handle);
			}
		}

		public static string GetJniName (Type type, bool orBase = false)
		{
			for (var t = type; t != null; t = orBase ? t.BaseType : null) {
				var r = t.GetCustomAttribute<RegisterAttribute> (false);
				if (r != null)
					return r.Name;
			}
			return orBase ? "java/lang/Object" : null;
		}

		public static Type FindManagedType (string jniName)
		{
			if (jniName == null)
				return null;
			lock (gate) {
				var assemblies = AppDomain.CurrentDomain.GetAssemblies ();
				if (assemblies.Length != scannedAssemblies) {
					scannedAssemblies = assemblies.Length;
					foreach (var a in assemblies)
						foreach (var t in LoadableTypes (a)) {
							var r = t.GetCustomAttribute<RegisterAttribute> (false);
							if (r != null && !t.IsInterface && typeof (IJavaObject).IsAssignableFrom (t) && !managedTypes.ContainsKey (r.Name))
								managedTypes.Add (r.Name, t);
						}
				}
				if (managedTypes.TryGetValue (jniName, out var found))
					return found;
			}
			lock (TypeManager.Packages)
				foreach (var p in TypeManager.Packages)
					if (jniName.StartsWith (p.Key + "/", StringComparison.Ordinal)) {
						var t = p.Value (jniName);
						if (t != null)
							return t;
					}
			return null;
		}

		static IEnumerable<Type> LoadableTypes (Assembly a)
		{
			if (a.IsDynamic || !a.GetReferencedAssemblies ().Any (n => n.Name == "Mono.Android") && a != typeof (JniHandles).Assembly)
				return Type.EmptyTypes;
			try {
				return a.GetTypes ();
			} catch (ReflectionTypeLoadException e) {
				return e.Types.Where (t => t != null);
			}
		}

		// The managed type whose peer stands for the object: its registered class when that fits,
		// else the requested type, or for interfaces and abstract classes their invoker.
		public static Type PeerType (Type requested, IntPtr handle)
		{
			var registered = FindManagedType (ClassOf (handle));
			if (registered != null && requested.IsAssignableFrom (registered) && !registered.IsAbstract)
				return registered;
			if (requested.IsInterface) {
				var r = requested.GetCustomAttribute<RegisterAttribute> (false);
				var invoker = FindType (requested, r?.Connector) ?? FindType (requested, requested.FullName + "Invoker");
				if (invoker == null)
					throw new NotSupportedException ("No invoker for " + requested.FullName);
				return invoker;
			}
			if (requested.IsAbstract)
				return FindType (requested, requested.FullName + "Invoker") ?? requested;
			return requested;
		}

		// A connector's type: with its assembly when it names one ("Type, Assembly"), as the host
		// resolves it (a wrong assembly name throws), else in the assembly of near or any loaded one.
		internal static Type FindType (Type near, string name)
		{
			if (string.IsNullOrEmpty (name))
				return null;
			if (name.IndexOf (',') >= 0)
				return Type.GetType (name, throwOnError: true);
			var t = near.Assembly.GetType (name);
			if (t != null)
				return t;
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies ())
				if ((t = a.GetType (name)) != null)
					return t;
			return null;
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			if (handle == IntPtr.Zero)
				return null;
			if (PeerOf (handle) is T existing) {
				if (transfer == JniHandleOwnership.TransferLocalRef || transfer == JniHandleOwnership.TransferGlobalRef)
					Release (handle);
				return existing;
			}
			var type = PeerType (typeof (T), handle);
			try {
				return (T) Activator.CreateInstance (type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
			} catch (TargetInvocationException e) when (e.InnerException != null) {
				throw e.InnerException;
			}
		}
	}
}
