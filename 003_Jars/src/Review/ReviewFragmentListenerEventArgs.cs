/*
 * Immutable argument holders, one for each listener callback. Each one keeps the values passed to
 * its constructor and exposes them through read-only properties whose names follow the parameter
 * names. Nothing else in the classes computes or validates these values, so whatever a caller
 * passes, including null, is returned unchanged.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review
{
		public class DocumentReviewedAndAnalyzedEventArgs : global::System.EventArgs
		{
			
			public DocumentReviewedAndAnalyzedEventArgs (global::Net.Eldarel.Android.Vision.IDocument p0)
			{
				this.p0 = p0;
			}
			
			global::Net.Eldarel.Android.Vision.IDocument p0;
			
			public global::Net.Eldarel.Android.Vision.IDocument P0 {
				get { return p0; }
			}
		}
		
		public class DocumentWasRotatedEventArgs : global::System.EventArgs
		{
			
			/// <summary>
			/// Stores the document and the two ints exactly as given. For example, (doc, 3, 7)
			/// yields P0 = doc, P1 = 3 and P2 = 7.
			/// </summary>
			public DocumentWasRotatedEventArgs (global::Net.Eldarel.Android.Vision.IDocument p0, int p1, int p2)
			{
				this.p0 = p0;
				this.p1 = p1;
				this.p2 = p2;
			}
			
			global::Net.Eldarel.Android.Vision.IDocument p0;
			
			public global::Net.Eldarel.Android.Vision.IDocument P0 {
				get { return p0; }
			}
			
			int p1;
			
			public int P1 {
				get { return p1; }
			}
			
			int p2;
			
			public int P2 {
				get { return p2; }
			}
		}
		
		public class ErrorEventArgs : global::System.EventArgs
		{
			
			public ErrorEventArgs (global::Net.Eldarel.Android.Vision.EldarelVisionError p0)
			{
				this.p0 = p0;
			}
			
			global::Net.Eldarel.Android.Vision.EldarelVisionError p0;
			
			public global::Net.Eldarel.Android.Vision.EldarelVisionError P0 {
				get { return p0; }
			}
		}
		
		public class ExtractionsAvailableEventArgs : global::System.EventArgs
		{
			
			/// <summary>
			/// Keeps the dictionary reference as given, so P0 returns that same object, not a copy
			/// taken here.
			/// </summary>
			public ExtractionsAvailableEventArgs (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0)
			{
				this.p0 = p0;
			}
			
			global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0;
			
			public global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> P0 {
				get { return p0; }
			}
		}
		
		public class ProceedToAnalysisScreenEventArgs : global::System.EventArgs
		{
			
			public ProceedToAnalysisScreenEventArgs (global::Net.Eldarel.Android.Vision.IDocument p0)
			{
				this.p0 = p0;
			}
			
			global::Net.Eldarel.Android.Vision.IDocument p0;
			
			public global::Net.Eldarel.Android.Vision.IDocument P0 {
				get { return p0; }
			}
			
			/// <summary>
			/// The two constructors fill different fields. This one sets P00 and P1 and leaves P0
			/// null, while the one-argument constructor sets P0 and leaves P00 and P1 null. Readers
			/// must check the property that matches the constructor that was used.
			/// </summary>
			public ProceedToAnalysisScreenEventArgs (global::Net.Eldarel.Android.Vision.IDocument p00, string p1)
			{
				this.p00 = p00;
				this.p1 = p1;
			}
			global::Net.Eldarel.Android.Vision.IDocument p00;
			
			public global::Net.Eldarel.Android.Vision.IDocument P00 {
				get { return p00; }
			}
			
			string p1;
			
			public string P1 {
				get { return p1; }
			}
		}
		
		public class ProceedToNoExtractionsScreenEventArgs : global::System.EventArgs
		{
			
			public ProceedToNoExtractionsScreenEventArgs (global::Net.Eldarel.Android.Vision.IDocument p0)
			{
				this.p0 = p0;
			}
			
			global::Net.Eldarel.Android.Vision.IDocument p0;
			
			public global::Net.Eldarel.Android.Vision.IDocument P0 {
				get { return p0; }
			}
		}
		
		public class ShouldAnalyzeDocumentEventArgs : global::System.EventArgs
		{
			
			public ShouldAnalyzeDocumentEventArgs (global::Net.Eldarel.Android.Vision.IDocument p0)
			{
				this.p0 = p0;
			}
			
			global::Net.Eldarel.Android.Vision.IDocument p0;
			
			public global::Net.Eldarel.Android.Vision.IDocument P0 {
				get { return p0; }
			}
		}
}
