/*
 * Turns a view model into screen text and typed text back into values, all by reflection. Render
 * reads each property through TryGet and writes simple values directly. Lists go through
 * AppendItems, which recurses into the lists inside each item and records every shown item under
 * its number in the caller's items dictionary. TryConvert later looks typed numbers up in that
 * same dictionary, so an object can only be picked after a Render has shown and numbered it.
 * Describe and Format supply the one-line text for items and values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;

namespace NormeTo.Console
{
    /// <summary>
    /// A view model as text, by reflection: its public properties with their values (list items numbered, the items
    /// of lists inside items numbered 1.1, 1.2, ...) and its commands. Typed text is turned into property values and
    /// command arguments here: simple values from their text, other objects by the number of a shown list item.
    /// </summary>
    public static class ScreenText
    {
        /// <summary>
        /// Only this many items of one list get numbers; the rest are summed up in a "... (n more)"
        /// line and cannot be picked by number.
        /// </summary>
        private const int MaxItemsShown = 60;
        /// <summary>
        /// Top-level lists are depth 1, so paths reach at most three parts such as 1.1.1; items at
        /// depth 3 do not show their own lists.
        /// </summary>
        private const int MaxDepth = 3;

        /// <summary>
        /// Used for DateTime.Parse (day before month) and for numbers typed with a decimal comma.
        /// </summary>
        private static readonly CultureInfo German = CultureInfo.GetCultureInfo("de-DE");

        public static IList<PropertyInfo> Properties(object viewModel)
        {
            // Delegate-typed properties are left out along with commands, so neither shows as a
            // value.
            return Readable(viewModel.GetType())
                .Where(p => !typeof(ICommand).IsAssignableFrom(p.PropertyType) && !typeof(Delegate).IsAssignableFrom(p.PropertyType))
                .ToList();
        }

        public static IList<PropertyInfo> Commands(object viewModel)
        {
            return Readable(viewModel.GetType()).Where(p => typeof(ICommand).IsAssignableFrom(p.PropertyType)).ToList();
        }

        /// <summary>The property or command a typed name means: its name, case ignored, "Command" may be left out.</summary>
        public static PropertyInfo Named(IEnumerable<PropertyInfo> properties, string name)
        {
            // The exact name is tried first, so typing "save" picks a property Save over
            // SaveCommand.
            return properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? properties.FirstOrDefault(p => string.Equals(p.Name, name + "Command", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The argument type of a command (MvxCommand&lt;T&gt;), or null when it takes none.</summary>
        public static Type ArgumentType(ICommand command)
        {
            // Walks from the concrete type up through its bases and takes the first generic type
            // with exactly one type argument; a null command gives null.
            for (var type = command?.GetType(); type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericArguments().Length == 1)
                    return type.GetGenericArguments()[0];
            }
            return null;
        }

        /// <summary>The screen as text; <paramref name="items"/> gets the shown list items by their numbers.</summary>
        public static string Render(object viewModel, IDictionary<string, object> items, IDictionary<string, string> simpleValues)
        {
            var text = new StringBuilder();
            // The ref counter is shared by all top-level lists, so numbering runs on across
            // properties: a first list shows 1 and 2, the next starts at 3.
            var counter = 0;
            foreach (var property in Properties(viewModel))
            {
                object value;
                string error;
                // A throwing getter shows as "(ExceptionType: message)" and does not stop the rest
                // of the screen.
                if (!TryGet(property, viewModel, out value, out error))
                {
                    text.AppendLine("  " + property.Name + ": (" + error + ")");
                    continue;
                }

                // A string is IEnumerable of chars and is kept out of the list path.
                if (value is IEnumerable list && !(value is string))
                {
                    text.AppendLine("  " + property.Name + ":" + (IsEmpty(list) ? " (none)" : ""));
                    AppendItems(text, list, null, ref counter, "    ", items, 1);
                    continue;
                }

                // A simple declared type, or a null value, goes through Format; any other value is
                // described by its runtime type.
                var shown = IsSimple(property.PropertyType) || value == null ? Format(value) : Describe(value);
                // Records the shown text of every non-list property that could be read, including
                // described objects.
                simpleValues[property.Name] = shown;
                text.AppendLine("  " + property.Name + ": " + Indent(shown, "    "));
            }

            var commands = Commands(viewModel);
            if (commands.Count > 0)
            {
                text.AppendLine("  commands: " + string.Join(", ", commands.Select(c => c.Name + CommandHint(c, viewModel))));
            }
            return text.ToString();
        }

        /// <summary>The text of a simple property value as shown, or null when it is not a simple value.</summary>
        public static string SimpleValue(object viewModel, string propertyName)
        {
            var property = viewModel.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            // Indexers, unreadable properties and non-simple types give null, as does a getter
            // that throws.
            if (property == null || property.GetIndexParameters().Length > 0 || !property.CanRead || !IsSimple(property.PropertyType))
                return null;
            object value;
            return TryGet(property, viewModel, out value, out _) ? Format(value) : null;
        }

        public static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        /// <summary>Turns typed text into a value of <paramref name="type"/>; other objects are named by item number.</summary>
        public static bool TryConvert(string text, Type type, IDictionary<string, object> items, out object value)
        {
            value = null;
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                // Empty text for a nullable type gives null and counts as success.
                if (text.Length == 0)
                    return true;
                type = underlying;
            }

            try
            {
                // Strings, bools, enums and DateTime are handled before the general simple branch
                // because they each need their own parsing; the other simple types go through
                // ParseNumber.
                if (type == typeof(string))
                    value = text;
                else if (type == typeof(bool))
                    value = ParseBool(text);
                else if (type.IsEnum)
                    value = Enum.Parse(type, text, true);
                else if (type == typeof(DateTime))
                    value = DateTime.Parse(text, German);
                else if (IsSimple(type))
                    value = ParseNumber(text, type);
                else
                {
                    object item;
                    // The text is an item number such as "1.2". A null item fits any type. An
                    // unknown or mismatched number fails, unless the target is object, in which
                    // case the raw text becomes the value.
                    if (!items.TryGetValue(text, out item) || (item != null && !type.IsInstanceOfType(item)))
                    {
                        if (type != typeof(object))
                            return false;
                        item = text;
                    }
                    value = item;
                }
                return true;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
            {
                return false;
            }
        }

        public static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return "-";
                case string text:
                    return text.Length == 0 ? "\"\"" : text;
                case DateTime date:
                    // A date at exactly midnight shows as the date alone.
                    return date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case IFormattable formattable:
                    // Invariant culture, so numbers always show with a '.' decimal point.
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        private static IEnumerable<PropertyInfo> Readable(Type type)
        {
            // The getter itself must be public, so a property with a private getter is skipped
            // even when it is public.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0 && !IsFrameworkMember(p));
        }

        // members of the MvvmCross and QuasaDex bases (e.g. RequestedBy) are not part of a screen
        private static bool IsFrameworkMember(PropertyInfo property)
        {
            var assembly = property.DeclaringType.Assembly.GetName().Name;
            // Both tests must hold: the declaring type comes from one of these assemblies and
            // notifies property changes.
            return (assembly == "MvvmCross" || assembly == "QuasaDex") && typeof(System.ComponentModel.INotifyPropertyChanged).IsAssignableFrom(property.DeclaringType);
        }

        private static string CommandHint(PropertyInfo property, object viewModel)
        {
            object value;
            if (!TryGet(property, viewModel, out value, out _) || value == null)
                return "";
            // The hint is the argument type's short name, e.g. " <Int32>".
            var argumentType = ArgumentType((ICommand)value);
            return argumentType != null ? " <" + argumentType.Name + ">" : "";
        }

        private static void AppendItems(StringBuilder text, IEnumerable list, string parent, ref int counter, string indent, IDictionary<string, object> items, int depth)
        {
            var number = 0;
            try
            {
                // Copying first supplies the count for the "more" line. An enumeration that fails
                // on a change lands in the catch below, keeping whatever text was already written.
                var all = list.Cast<object>().ToList();
                foreach (var item in all)
                {
                    if (number == MaxItemsShown)
                    {
                        text.AppendLine(indent + "... (" + (all.Count - number) + " more)");
                        break;
                    }
                    number++;
                    // The parent path is prefixed: parent "2" with counter 0 gives "2.1".
                    var path = (parent == null ? "" : parent + ".") + (++counter).ToString(CultureInfo.InvariantCulture);
                    // Paths are overwritten on each render; entries from earlier renders that no
                    // longer appear are not removed here.
                    items[path] = item;
                    text.AppendLine(indent + path + ". " + Indent(Describe(item), indent + "   "));

                    if (item == null || IsSimple(item.GetType()) || depth >= MaxDepth)
                        continue;
                    // the items of all lists of an item are numbered on: 1.1, 1.2, ...
                    var innerCounter = 0;
                    // Strings and byte arrays are enumerable but are not shown as lists.
                    foreach (var property in Readable(item.GetType()).Where(p => typeof(IEnumerable).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(string) && p.PropertyType != typeof(byte[])))
                    {
                        object value;
                        string error;
                        if (TryGet(property, item, out value, out error) && value is IEnumerable inner && !IsEmpty(inner))
                        {
                            text.AppendLine(indent + "   " + property.Name + ":");
                            // innerCounter is shared by all list properties of this item, so a
                            // second list goes on at 2.3 after 2.1 and 2.2.
                            AppendItems(text, inner, path, ref innerCounter, indent + "     ", items, depth + 1);
                        }
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // the list changed while it was shown; the next screen shows it again
            }
        }

        /// <summary>An object in one line: its own text if it has one, else its simple properties.</summary>
        private static string Describe(object item)
        {
            if (item == null || IsSimple(item.GetType()))
                return Format(item);
            var toString = item.GetType().GetMethod("ToString", Type.EmptyTypes);
            // An overridden ToString is used unless the type is generic; generic types fall
            // through to the property listing.
            if (toString != null && toString.DeclaringType != typeof(object) && !item.GetType().IsGenericType)
                return item.ToString();

            var parts = new List<string>();
            foreach (var property in Readable(item.GetType()).Where(p => IsSimple(p.PropertyType)))
            {
                object value;
                string error;
                // Null values and empty strings are left out, so the text stays short.
                if (TryGet(property, item, out value, out error) && value != null && !(value is string s && s.Length == 0))
                    parts.Add(property.Name + "=" + Format(value));
            }
            // Gives the type name followed by the listed values, e.g. "Name {Count=3, Open=True}".
            return item.GetType().Name + " {" + string.Join(", ", parts) + "}";
        }

        private static bool TryGet(PropertyInfo property, object target, out object value, out string error)
        {
            try
            {
                value = property.GetValue(target);
                error = null;
                return true;
            }
            catch (TargetInvocationException e)
            {
                value = null;
                // The getter's own exception is reported, not the reflection wrapper.
                error = e.InnerException?.GetType().Name + ": " + e.InnerException?.Message;
                return false;
            }
        }

        private static bool IsEmpty(IEnumerable list)
        {
            try
            {
                return !list.Cast<object>().Any();
            }
            catch (InvalidOperationException)
            {
                // A list that changes while it is checked counts as not empty, so its items are
                // still attempted.
                return false;
            }
        }

        private static string Indent(string text, string indent)
        {
            // Line breaks are normalised and each following line is indented under the first one.
            return text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine + indent);
        }

        private static bool ParseBool(string text)
        {
            // Trimmed and compared in lower case, so "Yes" and " ON " are accepted.
            switch (text.Trim().ToLowerInvariant())
            {
                case "true":
                case "yes":
                case "on":
                case "1":
                    return true;
                case "false":
                case "no":
                case "off":
                case "0":
                    return false;
                default:
                    // TryConvert catches this and returns false.
                    throw new FormatException();
            }
        }

        // amounts may be typed as 12.50 or as 12,50
        private static object ParseNumber(string text, Type type)
        {
            // "12,50" has only a comma and is read as German, giving 12.5. "1,234.5" has both
            // marks and is read invariantly, so a decimal becomes 1234.5.
            var culture = text.Contains(",") && !text.Contains(".") ? German : CultureInfo.InvariantCulture;
            return Convert.ChangeType(text.Trim(), type, culture);
        }
    }
}
