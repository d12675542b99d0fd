#pragma warning disable 1591

namespace tallaFen.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        /// <summary>
        /// Built on the first read of ResourceManager and reused for every later read.
        /// </summary>
        private static global::System.Resources.ResourceManager _resMgr;
        
        private static global::System.Globalization.CultureInfo _resCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (((_resMgr == null))) {
                    // The base name must match the embedded resource name
                    // "tallaFen.Properties.Resources", so renaming the namespace or the resource
                    // file breaks lookups.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("tallaFen.Properties.Resources", typeof(Resources).Assembly);
                    _resMgr = temp;
                }
                return _resMgr;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _resCulture;
            }
            // Only stored here; it stays null until a caller assigns it.
            set {
                _resCulture = value;
            }
        }
    }
}
#pragma warning restore 1591
