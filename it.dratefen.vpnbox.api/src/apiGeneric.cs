using System.Collections.Generic;

namespace it.dratefen.vpnbox.api {
    /// <summary>
    /// Risposta generica di una chiamata all'API
    /// </summary>
    public class apiGeneric {
        /// <summary>
        /// Se valorizzato indica una risposta da parte dell'API
        /// </summary>
        public int response { get; set; }
    }

    /// <summary>
    /// Risposta generica di una chiamata all'API
    /// </summary>
    public class apiGenericDictionary {
        /// <summary>
        /// Se valorizzato indica una risposta da parte dell'API
        /// </summary>
        public int response { get; set; }

        /// <summary>
        /// Payload shape for answers whose data is a flat string-to-string JSON object.
        /// </summary>
        public Dictionary<string, string> data { get; set; }
    }
}
