/*
 * Carries a dictionary from string keys to extraction results; the constructor stores the
 * reference it is given and P0 returns that same reference, so later changes to that dictionary
 * show through.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Analysis {
	public class ExtractionsAvailableEventArgs : global::System.EventArgs {

		public ExtractionsAvailableEventArgs (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0)
		{
			this.p0 = p0;
		}

		global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0;
		public global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> P0 {
			get { return p0; }
		}
	}
}
