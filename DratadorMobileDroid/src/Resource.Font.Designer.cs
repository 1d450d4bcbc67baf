#pragma warning disable 1591

namespace Dratador.Mobile.Droid {
    
    
    public partial class Resource {
        
        public partial class Drawable {
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public class Font {
            
            // aapt resource value: 0x7f040000
            public const int helvetica = 2130968576;
            
            // aapt resource value: 0x7f040001
            public const int helvetica_bold = 2130968577;
            
            // aapt resource value: 0x7f040002
            public const int sf_pro_display_bold = 2130968578;
            
            // aapt resource value: 0x7f040003
            public const int sf_pro_display_regular = 2130968579;
            
            static Font() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Font() {
            }
        }
    }
}
#pragma warning restore 1591
