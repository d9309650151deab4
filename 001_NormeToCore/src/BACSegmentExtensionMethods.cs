/*
 * Extension that reports whether a segment carries a given status code. A null segment, or one
 * where the code isn't found, yields false; otherwise the found code is compared with the
 * requested one.
 */
using DDBAC.Net;

namespace NormeTo.Core
{
    public static class BACSegmentExtensionMethods
    {
        public static bool HasStatusCode(this BACSegment segment, int statusCode)
        {
            if (segment is null)
            {
                return false;
            }

            var statusSegment = new BACStatusSegment(segment);

            var code = statusSegment.FindStatusCode(statusCode);
            if (code is null)
            {
                return false;
            }

            return code.Code == statusCode;
        }
    }
}
