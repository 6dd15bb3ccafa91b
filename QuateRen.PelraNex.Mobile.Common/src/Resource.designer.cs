#pragma warning disable 1591

namespace QuateRen.PelraNex.Mobile.Common {
    
    
    /// <summary>
    ///  Helper class that provides access to compiled resource metadata.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("_Microsoft.Android.Resource.Designer", "1.0.0.0")]
    public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
        public Resource() {
        }
    }
}
#pragma warning restore 1591
