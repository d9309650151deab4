// Stands in for MvvmCross 5 (MvvmCross.Core.ViewModels): navigation parameters by MvvmCross 5's convention.
// An object passed to ShowViewModel becomes string values, one per public property (simple values as
// invariant text, other objects as JSON). A view model's Init methods get them back: an Init(IMvxBundle) gets
// the bundle, an Init with one complex-typed parameter gets a new object whose properties are filled by name,
// any other Init gets its parameters filled by name (missing ones take their default).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Json;

namespace MvvmCross.Core.ViewModels
{
    static class MvxNavigationParameters
    {
        public static IMvxBundle ToBundle(object parameterValuesObject)
        {
            if (parameterValuesObject == null)
                return null;
            if (parameterValuesObject is IMvxBundle bundle)
                return bundle;
            if (parameterValuesObject is IDictionary<string, string> dictionary)
                return new MvxBundle(dictionary);

            var data = new Dictionary<string, string>();
            foreach (var property in parameterValuesObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                var value = property.GetValue(parameterValuesObject);
                if (value != null)
                    data[property.Name] = ToText(value);
            }
            return new MvxBundle(data);
        }

        public static void CallBundleMethods(object target, string methodName, IMvxBundle bundle)
        {
            var methods = target.GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == methodName && !m.IsGenericMethodDefinition);
            foreach (var method in methods)
                CallBundleMethod(target, method, bundle ?? new MvxBundle());
        }

        static void CallBundleMethod(object target, MethodInfo method, IMvxBundle bundle)
        {
            var parameters = method.GetParameters();
            object[] arguments;
            if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(typeof(MvxBundle)))
                arguments = new object[] { bundle };
            else if (parameters.Length == 1 && !IsSimple(parameters[0].ParameterType))
                arguments = new[] { ReadObject(parameters[0].ParameterType, bundle.Data) };
            else
                arguments = parameters.Select(p => ReadParameter(p, bundle.Data)).ToArray();

            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // Rethrows the Init method's own exception with its stack trace; MvvmCross's
                // CallBundleMethod calls Invoke without unwrapping, so callers there get the
                // TargetInvocationException.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static object ReadParameter(ParameterInfo parameter, IDictionary<string, string> data)
        {
            string text;
            if (data.TryGetValue(parameter.Name, out text))
                return FromText(text, parameter.ParameterType);
            if (parameter.HasDefaultValue)
                return parameter.DefaultValue;
            return DefaultOf(parameter.ParameterType);
        }

        static object ReadObject(Type type, IDictionary<string, string> data)
        {
            // Gives null for a class without a parameterless constructor; MvvmCross's bundle Read
            // calls Activator.CreateInstance directly, which throws in that case.
            if (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            var result = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                string text;
                if (!property.CanWrite || !data.TryGetValue(property.Name, out text))
                    continue;
                try
                {
                    property.SetValue(result, FromText(text, property.PropertyType));
                }
                catch (Exception e)
                {
                    Mvx.Warning("Navigation value {0} of {1} could not be read: {2}", property.Name, type.Name, e.Message);
                }
            }
            return result;
        }

        static bool IsSimple(Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            return typeof(IConvertible).IsAssignableFrom(underlying) || underlying == typeof(Guid) || underlying == typeof(DateTimeOffset);
        }

        static string ToText(object value)
        {
            switch (value)
            {
                case string text:
                    return text;
                case Enum enumValue:
                    return enumValue.ToString();
                case DateTime dateTime:
                    return dateTime.ToString("o", CultureInfo.InvariantCulture);
                case DateTimeOffset dateTimeOffset:
                    return dateTimeOffset.ToString("o", CultureInfo.InvariantCulture);
                case Guid guid:
                    return guid.ToString();
                case IConvertible convertible:
                    return convertible.ToString(CultureInfo.InvariantCulture);
                default:
                    return Json().SerializeObject(value);
            }
        }

        static object FromText(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                if (string.IsNullOrEmpty(text))
                    return null;
                type = underlying;
            }
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            if (type == typeof(Guid))
                return Guid.Parse(text);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(DateTimeOffset))
                return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            // MvvmCross's string-to-type parser has no JSON fallback: it traces the type as
            // unsupported and gives null.
            return Json().DeserializeObject(type, text);
        }

        static object DefaultOf(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;

        static IMvxJsonConverter Json()
        {
            IMvxJsonConverter converter;
            return Mvx.TryResolve(out converter) ? converter : new MvxJsonConverter();
        }
    }
}
