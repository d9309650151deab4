/*
 * Provides a pass-through MvvmCross value converter that traces each value crossing a binding in
 * either direction and hands it back unchanged. A non-null converter parameter is used as the
 * trace tag; otherwise an untagged trace is written.
 */
using System;
using System.Globalization;

using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace NormeTo.Core
{
    public class LoggingConverter<TPropertyValue> : MvxValueConverter<TPropertyValue, TPropertyValue> where TPropertyValue : class
    {
        protected override TPropertyValue Convert(TPropertyValue value, Type targetType, object parameter, CultureInfo culture)
        {
            // note: the type of the value can be used with "value.GetType()"
            
            if (parameter != null)
            {
                // The parameter's text becomes the tag, so several bindings using this converter
                // can be told apart in the trace output.
                Mvx.TaggedTrace(parameter.ToString(), "Convert called with value: {0}", value);
            }
            else
            {
                Mvx.Trace("Convert called with value: {0}", value);
            }

            return value;
        }

        protected override TPropertyValue ConvertBack(TPropertyValue value, Type targetType, object parameter, CultureInfo culture)
        {
            // note: the type of the value can be used with "value.GetType()"

            if (parameter != null)
            {
                Mvx.TaggedTrace(parameter.ToString(), "ConvertBack called with value: {0}", value);
            }
            else
            {
                Mvx.Trace("ConvertBack called with value: {0}", value);
            }

            // Returning the same value keeps the binding's result as it would be without the
            // converter.
            return value;
        }
    }
}
