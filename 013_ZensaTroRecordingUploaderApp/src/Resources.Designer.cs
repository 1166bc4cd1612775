#pragma warning disable 1591

namespace ZensaTro.Recording.UploaderApp.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZensaTro.Recording.UploaderApp.Resources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SOFTWARE\ZensaTro\RecordingUploader.
        /// </summary>
        internal static string ApplicationRegisteryKey {
            get {
                return ResourceManager.GetString("ApplicationRegisteryKey");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZensaTro.
        /// </summary>
        internal static string EventLogName {
            get {
                return ResourceManager.GetString("EventLogName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;events&gt; of the exporter.
        /// </summary>
        internal static string Events {
            get {
                return ResourceManager.GetString("Events");
            }
        }
    }
}
#pragma warning restore 1591
