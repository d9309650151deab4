/*
 * Mirrors the layout of XkolbConstants but uses the XKOLT and XIOLT header segments. Its XML root
 * element name is the same xkolb string, and its data element names match XkolbConstants.
 */
namespace NormeTo.Core
{
    public static class XkoltConstants
    {
        public const string XmlRootElementName = "xkolb";

        public const string DEHeaderSegmentName = "XKOLT";
        public const string DEHeaderResponseSegmentName = "XIOLT";
        public const int DEHeaderSegmentVersion = 1;

        public const string DENameFunction = "Funktion";
        public const string DENameFunctionParameters = "FunktionsspezifischeDaten";
        public const string DENameClientName = "Clientname";
        public const string DENameClientVersion = "Clientversion";
    }
}
