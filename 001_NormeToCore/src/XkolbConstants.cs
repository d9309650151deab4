/*
 * Fixed names for building and reading xkolb requests. They cover the transaction names, the XML
 * root element, the header segment with its response segment and version, and the data element
 * names for function, function parameters, client name and client version.
 */
namespace NormeTo.Core
{
    public static class XkolbConstants
    {
        public const string MobileTransactionName = "xkolb_mobile";
        public const string IpCostTransactionName = "xkolb_ipcost";
        public const string TbStatusTransactionName = "xkolb_tb_status";
        public const string CardTransactionName = "xkolb_card";

        public const string XmlRootElementName = "xkolb";

        /// <summary>
        /// The request segment XKOLB and the response segment XIOLB differ in one letter, so each
        /// must be used for its own direction.
        /// </summary>
        public const string DEHeaderSegmentName = "XKOLB";
        public const string DEHeaderResponseSegmentName = "XIOLB";
        public const int DEHeaderSegmentVersion = 1;

        public const string DENameFunction = "Funktion";
        public const string DENameFunctionParameters = "FunktionsspezifischeDaten";
        public const string DENameClientName = "Clientname";
        public const string DENameClientVersion = "Clientversion";
    }
}
