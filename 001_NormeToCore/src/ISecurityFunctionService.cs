/*
 * Decides whether security functions are checked for a bank code and whether one is blocked,
 * either for Dravavan or for a bank code. Each check accepts the function as an object or by name.
 */
using DDBAC.Net;

namespace NormeTo.Core
{
    public interface ISecurityFunctionService
    {
        bool ShouldCheckSecurityFunctions(string bankCode);
        bool ShouldBlockSecurityFunctionForDravavan(BACSecurityFunction securityFunction);
        bool ShouldBlockSecurityFunctionForDravavan(string securityFunctionName);
        bool ShouldBlockSecurityFunction(string bankCode, BACSecurityFunction securityFunction);
        bool ShouldBlockSecurityFunction(string bankCode, string securityFunctionName);
    }
}
