#pragma warning disable 1591

namespace NXTether.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NXTether.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream cancel4 {
            get {
                return ResourceManager.GetStream("cancel4", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream cuculus_canorus_cry1 {
            get {
                return ResourceManager.GetStream("cuculus_canorus_cry1", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream decision22 {
            get {
                return ResourceManager.GetStream("decision22", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream decision221 {
            get {
                return ResourceManager.GetStream("decision221", resourceCulture);
            }
        }
        
        internal static byte[] decision3 {
            get {
                object obj = ResourceManager.GetObject("decision3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream decision8 {
            get {
                return ResourceManager.GetStream("decision8", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream Disconnect {
            get {
                return ResourceManager.GetStream("Disconnect", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s1_connection {
            get {
                return ResourceManager.GetStream("s1_connection", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s1_disconnection {
            get {
                return ResourceManager.GetStream("s1_disconnection", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s1_error {
            get {
                return ResourceManager.GetStream("s1_error", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s1_imageTransfer {
            get {
                return ResourceManager.GetStream("s1_imageTransfer", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s1_warning {
            get {
                return ResourceManager.GetStream("s1_warning", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s2_connection {
            get {
                return ResourceManager.GetStream("s2_connection", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s2_disconnection {
            get {
                return ResourceManager.GetStream("s2_disconnection", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s2_error {
            get {
                return ResourceManager.GetStream("s2_error", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s2_imageTrasnsfer {
            get {
                return ResourceManager.GetStream("s2_imageTrasnsfer", resourceCulture);
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream s2_warning {
            get {
                return ResourceManager.GetStream("s2_warning", resourceCulture);
            }
        }
        
        internal static byte[] Shooting {
            get {
                object obj = ResourceManager.GetObject("Shooting", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static global::System.IO.UnmanagedMemoryStream warning1 {
            get {
                return ResourceManager.GetStream("warning1", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
