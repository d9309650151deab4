/*
 * Holds either a TAN challenge together with its BACMessage, or a finished result of type T;
 * callers branch on HasChallenge or HasResult, which only test whether the matching value is null.
 */
using System;
using BACMessage = DDBAC.Net.BACMessage;

namespace NormeTo.Core
{
	public class ChallengeOrResult<T>
	{
		/// <summary>
		/// This constructor leaves Result at its default for T.
		/// </summary>
		public ChallengeOrResult(TanChallenge challenge, BACMessage bacMessage)
		{
			Challenge = challenge;
			BACMessage = bacMessage;
		}

		public ChallengeOrResult(T result)
		{
			Result = result;
		}

	    public TanChallenge Challenge { get; private set; }

	    public BACMessage BACMessage { get; private set; }

	    public T Result { get; private set; }

	    public Boolean HasResult
	    {
	        get { return Result != null; }
	    }

	    public Boolean HasChallenge
	    {
	        get { return Challenge != null; }
	    }
	}
}
