#pragma warning disable 1591

namespace teltaRo.Android {
	
	
	/// <summary>
	/// Class containing all references to resources in Resources folder
	/// </summary>
    public partial class Resource {
        
        public partial class Color {
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            private Color() {
            }
        }
    }
}
#pragma warning restore 1591
