/*
 * Remittance form items expose only a ValueChanged event for listeners.
 */
using System;

namespace NormeTo.Core
{
	public interface INewRemittanceItem
	{
		event EventHandler ValueChanged;
	}
}
