/*
 * Holds one event-argument type per camera listener callback, so managed subscribers receive the
 * callback parameters through standard EventHandler<T> signatures. Each constructor stores its
 * arguments unchanged in private fields, and the read-only properties P0 and P1 return them in the
 * same order as the callback parameters, so a handler cannot swap in other values. A new instance
 * is built per callback, and the sender is passed to the handler separately.
 */
using System;
using System.Collections.Generic;

namespace Net.Eldarel.Android.Vision.Camera {
	/// <summary>
	/// Both values come from the same listener call; P1 is the callback object received alongside
	/// the document, and handlers can reach it only through this property.
	/// </summary>
	public class CheckImportedDocumentEventArgs : EventArgs {

		public CheckImportedDocumentEventArgs (Net.Eldarel.Android.Vision.IDocument p0, Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		/// <summary>
		/// The fields are assigned only in the constructor, so an instance does not change after
		/// creation.
		/// </summary>
		Net.Eldarel.Android.Vision.IDocument p0;
		public Net.Eldarel.Android.Vision.IDocument P0 {
			get { return p0; }
		}

		Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback p1;
		public Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback P1 {
			get { return p1; }
		}
	}
}


namespace Net.Eldarel.Android.Vision.Camera {
	public class DocumentAvailableEventArgs : EventArgs {

		public DocumentAvailableEventArgs (Net.Eldarel.Android.Vision.IDocument p0)
		{
			this.p0 = p0;
		}

		Net.Eldarel.Android.Vision.IDocument p0;
		public Net.Eldarel.Android.Vision.IDocument P0 {
			get { return p0; }
		}
	}
}


namespace Net.Eldarel.Android.Vision.Camera {
	public class ErrorEventArgs : EventArgs {

		public ErrorEventArgs (Net.Eldarel.Android.Vision.EldarelVisionError p0)
		{
			this.p0 = p0;
		}

		Net.Eldarel.Android.Vision.EldarelVisionError p0;
		public Net.Eldarel.Android.Vision.EldarelVisionError P0 {
			get { return p0; }
		}
	}
}


namespace Net.Eldarel.Android.Vision.Camera {
	public class ExtractionsAvailableEventArgs : EventArgs {

		/// <summary>
		/// The dictionary reference is stored as passed, without copying, so P0 shows whatever the
		/// dictionary holds at the moment the handler reads it.
		/// </summary>
		public ExtractionsAvailableEventArgs (global::System.Collections.Generic.IDictionary<string, Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0)
		{
			this.p0 = p0;
		}

		global::System.Collections.Generic.IDictionary<string, Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0;
		public global::System.Collections.Generic.IDictionary<string, Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> P0 {
			get { return p0; }
		}
	}
}


namespace Net.Eldarel.Android.Vision.Camera {
	public class ProceedToMultiPageReviewScreenEventArgs : EventArgs {

		public ProceedToMultiPageReviewScreenEventArgs (Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0)
		{
			this.p0 = p0;
		}

		Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0;
		public Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument P0 {
			get { return p0; }
		}
	}
}


namespace Net.Eldarel.Android.Vision.Camera {
	public class QRCodeAvailableEventArgs : EventArgs {

		public QRCodeAvailableEventArgs (Net.Eldarel.Android.Vision.Document.QRCodeDocument p0)
		{
			this.p0 = p0;
		}

		Net.Eldarel.Android.Vision.Document.QRCodeDocument p0;
		public Net.Eldarel.Android.Vision.Document.QRCodeDocument P0 {
			get { return p0; }
		}
	}
}
