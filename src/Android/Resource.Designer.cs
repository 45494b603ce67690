#pragma warning disable 1591

namespace WordSlide.Android {
	
	
	/// <summary>Resource class</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {

        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public static void UpdateIdValues() {
        }
        
        public partial class Attribute {

            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute() {
            }
        }
        
        public partial class Drawable {
            public const int splash = 2130837504;

            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable() {
            }
        }
        
        public partial class Mipmap {
            public const int ic_launcher = 2130903040;

            static Mipmap() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Mipmap() {
            }
        }
        
        public partial class String {
            public const int ApplicationName = 2130968577;
            public const int app_name = 2130968576;

            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String() {
            }
        }

		public partial class Style {
            public const int Theme_Splash = 2131034112;

            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style() {
            }
        }
    }
}
#pragma warning restore 1591
