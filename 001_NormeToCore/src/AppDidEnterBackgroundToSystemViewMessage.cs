/*
 * Adds no members: the constructor only passes the sender to the QuasaDex base message.
 */
using NormeTo.Core;

namespace NormeTo.Core
{
	public class AppDidEnterBackgroundToSystemViewMessage : QuasaDex.Core.Core.NMAppDidEnterBackgroundMessage
	{
        public AppDidEnterBackgroundToSystemViewMessage(object sender) : base(sender)
		{
		}
	}
}
