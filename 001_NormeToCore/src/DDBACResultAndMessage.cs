/*
 * Pairs whether the last transaction succeeded with its BACMessage; both are set only by the
 * constructor, since the setters are private.
 */
using DDBAC.Net;

namespace NormeTo.Core
{
  public class DDBACResultAndMessage
  {
    public DDBACResultAndMessage (bool wasLastTransactionSuccessful, BACMessage bacMessage)
    {
      WasLastTransactionSuccessful = wasLastTransactionSuccessful;
      BACMessage = bacMessage;
    }

    public bool WasLastTransactionSuccessful { get; private set; }

    public BACMessage BACMessage { get; private set; }
  }
}
