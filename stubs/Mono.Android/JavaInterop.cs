// Stands in for the Xamarin.Android host (Java.Interop): peer members, argument values and type
// registrations as the generated binding code calls them. No JVM stands behind it: every call into
// the Java side returns the default of its type.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Interop
{
	// Carries Handle (through IJavaObject), which the binding code reads from it.
	public interface IJavaPeerable : IJavaObject
	{
	}

	public struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
	}

	public struct JniArgumentValue
	{
		readonly long value;
		readonly double real;

		public JniArgumentValue (IntPtr value) { this.value = value; real = 0; }
		public JniArgumentValue (int value) { this.value = value; real = 0; }
		public JniArgumentValue (bool value) { this.value = value ? 1 : 0; real = 0; }
		public JniArgumentValue (float value) { this.value = 0; real = value; }
		public JniArgumentValue (double value) { this.value = 0; real = value; }
	}

	public sealed class JniType
	{
		internal JniType (string name)
		{
			// Any name gets a class handle here, even one that names no class; the host looks the
			// class up in the JVM and throws when it is not found.
			PeerReference = new JniObjectReference (JniHandles.GetClass (name));
		}

		public JniObjectReference PeerReference { get; }
	}

	public class JniPeerMembers
	{
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType (jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods ();
			StaticFields = new JniStaticFields ();
		}

		public string JniPeerTypeName { get; }

		public Type ManagedPeerType { get; }

		public JniType JniPeerType { get; }

		public JniInstanceMethods InstanceMethods { get; }

		public JniStaticMethods StaticMethods { get; }

		public JniStaticFields StaticFields { get; }
	}

	public sealed class JniInstanceMethods
	{
		readonly JniPeerMembers members;

		internal JniInstanceMethods (JniPeerMembers members)
		{
			this.members = members;
		}

		// A new Java object of the declaring class (or of this class when the declaring type is a
		// managed subclass without registration of its own).
		public unsafe JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
		{
			var name = JniHandles.GetJniName (declaringType) ?? members.JniPeerTypeName;
			// The constructor signature and parameters are ignored and no Java constructor runs
			// here; in the host they are passed to the Java constructor that builds the object.
			return new JniObjectReference (JniHandles.NewObject (name, null));
		}

		/// <summary>
		/// Empty in this stub; in the host this runs the Java constructor on an object that
		/// StartCreateInstance only allocated.
		/// </summary>
		public unsafe void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
		{
		}

		public unsafe JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
		public unsafe void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
		public unsafe bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
		public unsafe int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
		public unsafe double InvokeVirtualDoubleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
		public unsafe JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
		public unsafe void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
		public unsafe bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
		public unsafe int InvokeAbstractInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
	}

	public sealed class JniStaticMethods
	{
		internal JniStaticMethods ()
		{
		}

		public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => default;
		public unsafe void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) { }
		public unsafe bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => default;
	}

	public sealed class JniStaticFields
	{
		internal JniStaticFields ()
		{
		}

		public JniObjectReference GetObjectValue (string encodedMember) => default;
	}

	public static class TypeManager
	{
		internal static readonly List<KeyValuePair<string, Converter<string, Type>>> Packages = new List<KeyValuePair<string, Converter<string, Type>>> ();

		public static void RegisterPackages (string[] packages, Converter<string, Type>[] lookups)
		{
			lock (Packages) {
				for (int i = 0; i < packages.Length; i++)
					Packages.Add (new KeyValuePair<string, Converter<string, Type>> (packages [i], lookups [i]));
			}
		}

		// mappings are "java/Name:Managed.Type" lines.
		public static string LookupTypeMapping (string[] mappings, string javaType)
		{
			var prefix = javaType + ":";
			foreach (var m in mappings)
				if (m.StartsWith (prefix, StringComparison.Ordinal))
					return m.Substring (prefix.Length);
			return null;
		}
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false)]
	public sealed class JavaTypeParametersAttribute : Attribute
	{
		public JavaTypeParametersAttribute (string[] typeParameters)
		{
			TypeParameters = typeParameters;
		}

		public string[] TypeParameters { get; }
	}
}
