using System;


namespace it.dratefen.vpnbox.api {
    /// <summary>
    /// Container Generico per le risposte HTTP
    /// </summary>
    public class httpResponse {
        /// <summary>
        /// Campo di ritorno per gestire la risposta dei dati proveniente dalla chiamata HTTP.
        /// Esso è popolato con i codici "RESULT" presenti nella classe ApiParser
        /// </summary>
        public int httpstatus { get; set; }
        /// <summary>
        /// Campo per la gestione della risposta generica proveniente dall'API.
        /// Se valorizzato con un json, quello sarà il formato di uscita
        /// </summary>
        public String response { get; set; }
        /// <summary>
        /// Campo di errore proveniente dall'API
        /// </summary>
        public String error { get; set; }
        /// <summary>
        /// Campo di risposta qualora la risposta giunta dallo SmartVPN sia un json
        /// </summary>
        public object json { get; set; }
    }
}
