/*
 * Holds the document given at construction and exposes it read-only through P0; the value is
 * stored as passed, null included.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Analysis {
	public class AnalyzeDocumentEventArgs : global::System.EventArgs {

		public AnalyzeDocumentEventArgs (global::Net.Eldarel.Android.Vision.IDocument p0)
		{
			this.p0 = p0;
		}

		global::Net.Eldarel.Android.Vision.IDocument p0;
		public global::Net.Eldarel.Android.Vision.IDocument P0 {
			get { return p0; }
		}
	}
}
