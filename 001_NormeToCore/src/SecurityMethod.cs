/*
 * Security method: unspecified, PIN, or an RDH1, RDH2 or RDH10 key file.
 */
namespace NormeTo.Core
{
    public enum SecurityMethod
    {
        Unspecified,
        Pin,
        RDH1KeyFile,
        RDH2KeyFile,
        RDH10KeyFile
    }
}
