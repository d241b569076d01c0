namespace it.dratefen.vpnbox.api {
    /// <summary>
    /// Risposta generica di una chiamata all'API
    /// </summary>
    public class apiResponse {
        /// <summary>
        /// Se valorizzato indica una risposta da parte dell'API
        /// </summary>
        public int response { get; set; }
    }
}
