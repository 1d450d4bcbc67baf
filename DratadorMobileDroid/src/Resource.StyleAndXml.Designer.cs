#pragma warning disable 1591

namespace Dratador.Mobile.Droid {
	
	
	public partial class Resource {
		
		public partial class Style {
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f100000
			public const int Empty = 2131296256;
			
			// aapt resource value: 0x7f100001
			public const int remote_config_defaults = 2131296257;
			
			// aapt resource value: 0x7f100002
			public const int shared_file_paths = 2131296258;
			
			// aapt resource value: 0x7f100003
			public const int xamarin_essentials_fileprovider_file_paths = 2131296259;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
