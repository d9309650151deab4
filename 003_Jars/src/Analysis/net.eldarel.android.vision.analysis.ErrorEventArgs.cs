/*
 * Carries one error object, set once in the constructor and returned unchanged by the read-only P0
 * property, null included.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Analysis {
	public class ErrorEventArgs : global::System.EventArgs {

		public ErrorEventArgs (global::Net.Eldarel.Android.Vision.EldarelVisionError p0)
		{
			this.p0 = p0;
		}

		global::Net.Eldarel.Android.Vision.EldarelVisionError p0;
		public global::Net.Eldarel.Android.Vision.EldarelVisionError P0 {
			get { return p0; }
		}
	}
}
