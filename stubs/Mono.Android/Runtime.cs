// Stands in for the Xamarin.Android host (Android.Runtime): JNI entry points as the generated binding
// code calls them. Handles come from the stand-in's reference table; strings, arrays, lists and maps
// round-trip through them; method and field calls into the absent Java side return the default of
// their type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Java.Interop;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector)
		{
			Name = name;
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }

		public string Signature { get; }

		public string Connector { get; }

		public bool DoNotGenerateAcw { get; set; }
	}

	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType)
			: base (jniPeerTypeName, managedPeerType)
		{
		}
	}

	public struct JValue
	{
		readonly IntPtr value;

		public JValue (IntPtr value) { this.value = value; }
		public JValue (int value) { this.value = new IntPtr (value); }
		public JValue (IJavaObject value) { this.value = value == null ? IntPtr.Zero : value.Handle; }
	}

	public static class JNINativeWrapper
	{
		// Java never calls back here, so the callback is handed back as it is.
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}

	public static class JNIEnv
	{
		static readonly Dictionary<string, IntPtr> ids = new Dictionary<string, IntPtr> ();

		static IntPtr Id (string kind, IntPtr klass, string name, string sig)
		{
			lock (ids) {
				var key = kind + ":" + klass + ":" + name + sig;
				if (!ids.TryGetValue (key, out var id))
					ids.Add (key, id = new IntPtr (ids.Count + 1));
				return id;
			}
		}

		static void Consume (IntPtr handle, JniHandleOwnership transfer)
		{
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JniHandles.Release (handle);
		}

		public static IntPtr NewString (string text) => text == null ? IntPtr.Zero : JniHandles.NewObject ("java/lang/String", text);

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var text = JniHandles.ValueOf (value) as string;
			Consume (value, transfer);
			return text;
		}

		public static void DeleteLocalRef (IntPtr handle) => JniHandles.Release (handle);

		public static IntPtr NewGlobalRef (IntPtr handle) => JniHandles.AddReference (handle);

		public static void DeleteGlobalRef (IntPtr handle) => JniHandles.Release (handle);

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : JniHandles.AddReference (value.Handle);

		public static IntPtr GetObjectClass (IntPtr handle) => JniHandles.GetClass (JniHandles.ClassOf (handle) ?? "java/lang/Object");

		// Java class hierarchies are unknown here: any live object passes.
		public static bool IsInstanceOf (IntPtr handle, IntPtr klass) => JniHandles.IsLive (handle) && klass != IntPtr.Zero;

		public static string GetClassNameFromInstance (IntPtr handle) => JniHandles.ClassOf (handle)?.Replace ('/', '.');

		/// <summary>
		/// Any name and signature get an ID here, the same one for repeated requests; JNI throws
		/// NoSuchMethodError for a method the class lacks.
		/// </summary>
		public static IntPtr GetMethodID (IntPtr klass, string name, string sig) => Id ("m", klass, name, sig);

		public static IntPtr GetStaticFieldID (IntPtr klass, string name, string sig) => Id ("f", klass, name, sig);

		public static IntPtr GetStaticObjectField (IntPtr klass, IntPtr fieldId) => IntPtr.Zero;

		public static long GetStaticLongField (IntPtr klass, IntPtr fieldId) => 0;

		public static void SetStaticField (IntPtr klass, IntPtr fieldId, long value) { }

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) { }
		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) { }
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue[] parms) { }

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => IntPtr.Zero;
		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue[] parms) => IntPtr.Zero;

		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod) => false;
		public static unsafe bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => false;
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue[] parms) => false;

		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod) => 0;
		public static unsafe int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue[] parms) => 0;

		// What the host registers when Java first uses the class of a managed peer: for each Java method of
		// the binding interfaces the type implements, the callback its connector names
		// ("GetXHandler:Invoker.Type, Assembly", nested types written Outer/Inner; without a type the peer's
		// own), keyed "name.(sig)ret". The connector's type is resolved with its assembly, so a connector
		// naming an assembly that doesn't exist fails here.
		public static IDictionary<string, Delegate> RegisterJniNatives (Type type)
		{
			var natives = new Dictionary<string, Delegate> ();
			foreach (var face in type.GetInterfaces ())
				foreach (var method in face.GetMethods ()) {
					var r = method.GetCustomAttribute<RegisterAttribute> (false);
					if (string.IsNullOrEmpty (r?.Connector))
						continue;
					var parts = r.Connector.Split (new[] { ':' }, 2);
					var declaring = parts.Length > 1 ? JniHandles.FindType (face, parts [1].Replace ('/', '+')) ?? throw new TypeLoadException (parts [1]) : type;
					var handler = declaring.GetMethod (parts [0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
						?? throw new MissingMethodException (r.Connector);
					natives [r.Name + "." + r.Signature] = (Delegate) handler.Invoke (null, null);
				}
			return natives;
		}

		// Peers made on the managed side (the mono/…Implementor classes and managed subclasses).
		public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, params JValue[] constructorParameters)
			=> JniHandles.NewObject (jniClassName, null);

		/// <summary>
		/// No Java constructor runs, so the signature and arguments are ignored; the host invokes
		/// that constructor on the new instance.
		/// </summary>
		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
		{
		}

		public static IntPtr NewArray<T> (T[] array)
		{
			if (array == null)
				return IntPtr.Zero;
			// The class name comes from the .NET type name, so an int[] is filed as "[Int32", not
			// JNI's "[I".
			return JniHandles.NewObject ("[" + typeof (T).Name, (T[]) array.Clone ());
		}

		public static void CopyArray<T> (IntPtr src, T[] dest)
		{
			if (dest == null)
				throw new ArgumentNullException (nameof (dest));
			if (JniHandles.ValueOf (src) is Array a)
				for (int i = 0; i < a.Length && i < dest.Length; i++)
					dest [i] = Convert<T> (a.GetValue (i));
		}

		public static void CopyArray<T> (T[] src, IntPtr dest)
		{
			if (src == null)
				throw new ArgumentNullException (nameof (src));
			if (JniHandles.ValueOf (dest) is Array a)
				for (int i = 0; i < a.Length && i < src.Length; i++)
					a.SetValue (src [i], i);
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			var source = JniHandles.ValueOf (array_ptr) as Array;
			Array result = null;
			if (source != null) {
				result = Array.CreateInstance (element_type, source.Length);
				for (int i = 0; i < source.Length; i++)
					result.SetValue (source.GetValue (i), i);
			}
			Consume (array_ptr, transfer);
			return result;
		}

		internal static T Convert<T> (object value) => value == null ? default : (T) value;
	}

	public static class JavaList
	{
		public static IList FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			// Returns a copied ArrayList, so writes to it don't reach the handle's list, unlike
			// the host, whose JavaList is a live wrapper of the Java list.
			var items = JniHandles.ValueOf (handle) as IList;
			var result = items == null ? new ArrayList () : new ArrayList (items);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JniHandles.Release (handle);
			return result;
		}

		public static IntPtr ToLocalJniHandle (IList items)
		{
			if (items == null)
				return IntPtr.Zero;
			var copy = new List<object> ();
			foreach (var item in items)
				copy.Add (item);
			return JniHandles.NewObject ("java/util/ArrayList", copy);
		}
	}

	public static class JavaList<T>
	{
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			// A copied List<T> here, not a live wrapper of the Java list as in the host; items are
			// cast, so an item of another type throws InvalidCastException.
			var result = new List<T> ();
			if (JniHandles.ValueOf (handle) is IList items)
				foreach (var item in items)
					result.Add (JNIEnv.Convert<T> (item));
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JniHandles.Release (handle);
			return result;
		}

		public static IntPtr ToLocalJniHandle (IList<T> items)
		{
			if (items == null)
				return IntPtr.Zero;
			var copy = new List<object> ();
			foreach (var item in items)
				copy.Add (item);
			return JniHandles.NewObject ("java/util/ArrayList", copy);
		}
	}

	public static class JavaDictionary
	{
		public static IDictionary FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			// A copied Hashtable rather than the host's live JavaDictionary; only values stored by
			// ToLocalJniHandle below (a list of key-value pairs) are read, so a handle carrying a
			// list gives an empty dictionary.
			var result = new Hashtable ();
			if (JniHandles.ValueOf (handle) is List<KeyValuePair<object, object>> pairs)
				foreach (var p in pairs)
					result [p.Key] = p.Value;
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JniHandles.Release (handle);
			return result;
		}

		public static IntPtr ToLocalJniHandle (IDictionary dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			var pairs = new List<KeyValuePair<object, object>> ();
			foreach (DictionaryEntry e in dictionary)
				pairs.Add (new KeyValuePair<object, object> (e.Key, e.Value));
			return JniHandles.NewObject ("java/util/HashMap", pairs);
		}
	}

	public static class JavaDictionary<K, V>
	{
		public static IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var result = new Dictionary<K, V> ();
			if (JniHandles.ValueOf (handle) is List<KeyValuePair<object, object>> pairs)
				foreach (var p in pairs)
					result [JNIEnv.Convert<K> (p.Key)] = JNIEnv.Convert<V> (p.Value);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JniHandles.Release (handle);
			return result;
		}

		public static IntPtr ToLocalJniHandle (IDictionary<K, V> dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			var pairs = new List<KeyValuePair<object, object>> ();
			foreach (var e in dictionary)
				pairs.Add (new KeyValuePair<object, object> (e.Key, e.Value));
			return JniHandles.NewObject ("java/util/HashMap", pairs);
		}
	}

	public static class InputStreamAdapter
	{
		public static IntPtr ToLocalJniHandle (Stream stream) => stream == null ? IntPtr.Zero : JniHandles.NewObject ("java/io/InputStream", stream);
	}
}
