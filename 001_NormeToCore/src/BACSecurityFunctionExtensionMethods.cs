/*
 * Converts between the DDBAC.Net security functions and TANMethod objects. One function or a whole
 * list becomes TANMethods carrying each function's Id and Name, and a TANMethod is mapped back by
 * matching its TypeId against the functions' Ids.
 */
using System.Collections.Generic;
using System.Linq;
using DDBAC.Net;

namespace NormeTo.Core
{
    public static class BACSecurityFunctionExtensionMethods
    {
        public static TANMethod ToTANMethod(this BACSecurityFunction bacSecurityFunction)
        {
            if (bacSecurityFunction != null)
            {
                return new TANMethod(bacSecurityFunction.Id, bacSecurityFunction.Name);
            }
            // A null function still yields a TANMethod, with empty Id and name, so callers never
            // get null here.
            return new TANMethod(string.Empty, string.Empty);
        }

        public static IList<TANMethod> ToTANMethods(this IList<BACSecurityFunction> bacSecurityFunctions)
        {
            var tanMethodList = new List<TANMethod>();
            foreach (var bacSecurityFunction in bacSecurityFunctions)
            {
                // Keeps input order and count: null entries become empty TANMethods rather than
                // being skipped.
                tanMethodList.Add(ToTANMethod(bacSecurityFunction));
            }
            return tanMethodList;
        }

        public static BACSecurityFunction FromTANMethod(this IList<BACSecurityFunction> bacSecurityFunctions, TANMethod tanMethod)
        {
            if (bacSecurityFunctions != null && tanMethod != null)
            {
                // Returns the first function whose Id equals TypeId, or null when none matches.
                return bacSecurityFunctions.FirstOrDefault(securityFunction => securityFunction.Id.Equals(tanMethod.TypeId));
            }
            return null;
        }
    }
}
