/*
 * Adapts a Java listener interface to .NET events and registers Java-to-.NET type mappings for one
 * package. A Java-side object is created through JNI. Each interface callback raises the matching
 * handler field, passing the stored sender and an event-args object that wraps the callback's
 * argument. __IsEmpty reports whether no handler is attached. __TypeRegistrations hands
 * TypeManager a lookup delegate for the vision package, which builds its mapping table on the
 * first lookup.
 */
namespace Net.Eldarel.Android.Vision.Analysis {
  [global::Android.Runtime.Register ("mono/net/eldarel/android/vision/analysis/AnalysisFragmentListenerImplementor")]
  internal sealed class IAnalysisFragmentListenerImplementor : global::Java.Lang.Object, IAnalysisFragmentListener {
    object sender;
		
    /// <summary>
    /// Starts a JNI instance of the registered Java class with the no-argument signature and takes
    /// over the local reference. It then finishes creation on that handle and stores sender, which
    /// every raised event reports in place of this object.
    /// </summary>
    public IAnalysisFragmentListenerImplementor (object sender)
        : base (
            global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/net/eldarel/android/vision/analysis/AnalysisFragmentListenerImplementor", "()V"),
            global::Android.Runtime.JniHandleOwnership.TransferLocalRef) {
        global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
        this.sender = sender;
    }
    
    public System.EventHandler<AnalyzeDocumentEventArgs> OnAnalyzeDocumentHandler;
    public void OnAnalyzeDocument (Net.Eldarel.Android.Vision.IDocument p0)
    {
        // Copying the field to a local before the null check means the delegate tested is the one
        // invoked, even if the field is changed in between.
        var __h = OnAnalyzeDocumentHandler;
        if (__h != null)
            __h (sender, new AnalyzeDocumentEventArgs (p0));
    }
    
    public System.EventHandler OnDefaultPDFAppAlertDialogCancelledHandler;
    public void OnDefaultPDFAppAlertDialogCancelled ()
    {
        var __h = OnDefaultPDFAppAlertDialogCancelledHandler;
        if (__h != null)
            __h (sender, new System.EventArgs ());
    }
    
    public System.EventHandler<ErrorEventArgs> OnErrorHandler;
    public void OnError (Net.Eldarel.Android.Vision.EldarelVisionError p0)
    {
        var __h = OnErrorHandler;
        if (__h != null)
            __h (sender, new ErrorEventArgs (p0));
    }
    
    public System.EventHandler<ExtractionsAvailableEventArgs> OnExtractionsAvailableHandler;
    public void OnExtractionsAvailable (System.Collections.Generic.IDictionary<string, Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0)
    {
        var __h = OnExtractionsAvailableHandler;
        if (__h != null)
            __h (sender, new ExtractionsAvailableEventArgs (p0));
    }
    
    public System.EventHandler<ProceedToNoExtractionsScreenEventArgs> OnProceedToNoExtractionsScreenHandler;
    public void OnProceedToNoExtractionsScreen (Net.Eldarel.Android.Vision.IDocument p0)
    {
        var __h = OnProceedToNoExtractionsScreenHandler;
        if (__h != null)
            __h (sender, new ProceedToNoExtractionsScreenEventArgs (p0));
    }
    
    /// <summary>
    /// Returns true only when all five handler fields are null. A null value throws
    /// NullReferenceException.
    /// </summary>
    internal static bool __IsEmpty (IAnalysisFragmentListenerImplementor value)
    {
        return value.OnAnalyzeDocumentHandler == null && value.OnDefaultPDFAppAlertDialogCancelledHandler == null && value.OnErrorHandler == null && value.OnExtractionsAvailableHandler == null && value.OnProceedToNoExtractionsScreenHandler == null;
    }
  }
}
namespace Java.Interop {
  internal class __TypeRegistrations {
    static string[] package_net_eldarel_android_vision_mappings;
    
    /// <summary>
    /// Pairs the one package prefix with its lookup delegate by array position.
    /// </summary>
    public static void RegisterPackages ()
    {
      TypeManager.RegisterPackages (
          new string[]{"net/eldarel/android/vision"},
          new System.Converter<string, System.Type>[]{lookup_net_eldarel_android_vision_package});
    }
    
    static System.Type Lookup (string[] mappings, string javaType)
    {
      // An unmapped Java name returns null without calling Type.GetType. Type.GetType also yields
      // null when the resolved name matches no loaded type.
      var p = TypeManager.LookupTypeMapping (mappings, javaType);
      if (p == null)
        return null;
      return System.Type.GetType (p);
    }
    
    static System.Type lookup_net_eldarel_android_vision_package (string klass)
    {
      // The table is built on first use. Each entry joins a Java class name, with nested classes
      // written using $, to a .NET type name, separated by a colon.
      if (package_net_eldarel_android_vision_mappings == null) {
        package_net_eldarel_android_vision_mappings = new string[]{
          // from: net/eldarel/android/vision/Document $ImportMethod
          "net/eldarel/android/vision/Document$ImportMethod:Net.Eldarel.Android.Vision.DocumentImportMethod",
          // from: net/eldarel/android/vision/Document $Source
          "net/eldarel/android/vision/Document$Source:Net.Eldarel.Android.Vision.DocumentSource",
          // from: net/eldarel/android/vision/Document $Type
          "net/eldarel/android/vision/Document$Type:Net.Eldarel.Android.Vision.DocumentType",
        };
      }
      return Lookup (package_net_eldarel_android_vision_mappings, klass);
    }
    
  }
}
