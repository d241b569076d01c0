namespace vpn_center_client.controls {
    using System;
    
    
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca delle stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ClientDevices {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ClientDevices() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("vpn_center_client.controls.ClientDevices", typeof(ClientDevices).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche a livello di risorse tramite questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Alarm.
        /// </summary>
        public static string alarm_HeaderText {
            get {
                return ResourceManager.GetString("alarm.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool alarm_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("alarm.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Alarm.
        /// </summary>
        public static string alarms_HeaderText {
            get {
                return ResourceManager.GetString("alarms.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool alarms_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("alarms.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Int32 localizzato simile а 50.
        /// </summary>
        public static int alarms_Width {
            get {
                return ((int)(ResourceManager.GetObject("alarms.Width", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Windows.Forms.AnchorStyles localizzato simile а Top, Right.
        /// </summary>
        public static global::System.Windows.Forms.AnchorStyles btnUpdate_Anchor {
            get {
                return ((global::System.Windows.Forms.AnchorStyles)(ResourceManager.GetObject("btnUpdate.Anchor", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Drawing.ContentAlignment localizzato simile а MiddleLeft.
        /// </summary>
        public static global::System.Drawing.ContentAlignment btnUpdate_ImageAlign {
            get {
                return ((global::System.Drawing.ContentAlignment)(ResourceManager.GetObject("btnUpdate.ImageAlign", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Drawing.Point localizzato simile а 60, 6.
        /// </summary>
        public static global::System.Drawing.Point btnUpdate_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("btnUpdate.Location", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Drawing.Size localizzato simile а 70, 23.
        /// </summary>
        public static global::System.Drawing.Size btnUpdate_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("btnUpdate.Size", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Int32 localizzato simile а 0.
        /// </summary>
        public static int btnUpdate_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("btnUpdate.TabIndex", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Update.
        /// </summary>
        public static string btnUpdate_Text {
            get {
                return ResourceManager.GetString("btnUpdate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Acquire image.
        /// </summary>
        public static string configuration_HeaderText {
            get {
                return ResourceManager.GetString("configuration.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool configuration_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("configuration.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Edit.
        /// </summary>
        public static string edit_HeaderText {
            get {
                return ResourceManager.GetString("edit.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool edit_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("edit.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Export.
        /// </summary>
        public static string export_HeaderText {
            get {
                return ResourceManager.GetString("export.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool export_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("export.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Windows.Forms.AnchorStyles localizzato simile а Top, Bottom, Left, Right.
        /// </summary>
        public static global::System.Windows.Forms.AnchorStyles gridDevices_Anchor {
            get {
                return ((global::System.Windows.Forms.AnchorStyles)(ResourceManager.GetObject("gridDevices.Anchor", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Drawing.Point localizzato simile а 0, 30.
        /// </summary>
        public static global::System.Drawing.Point gridDevices_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("gridDevices.Location", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Drawing.Size localizzato simile а 634, 375.
        /// </summary>
        public static global::System.Drawing.Size gridDevices_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("gridDevices.Size", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Int32 localizzato simile а 1.
        /// </summary>
        public static int gridDevices_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("gridDevices.TabIndex", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Icon.
        /// </summary>
        public static string icon_HeaderText {
            get {
                return ResourceManager.GetString("icon.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool icon_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("icon.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Int32 localizzato simile а 33.
        /// </summary>
        public static int icon_Width {
            get {
                return ((int)(ResourceManager.GetObject("icon.Width", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Service IMEI.
        /// </summary>
        public static string imei_HeaderText {
            get {
                return ResourceManager.GetString("imei.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool imei_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("imei.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a True.
        /// </summary>
        public static bool labelDevices_AutoSize {
            get {
                return ((bool)(ResourceManager.GetObject("labelDevices.AutoSize", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Drawing.Point localizzato simile а 0, 11.
        /// </summary>
        public static global::System.Drawing.Point labelDevices_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("labelDevices.Location", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Drawing.Size localizzato simile а 41, 15.
        /// </summary>
        public static global::System.Drawing.Size labelDevices_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("labelDevices.Size", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Int32 localizzato simile а 1.
        /// </summary>
        public static int labelDevices_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("labelDevices.TabIndex", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Devices:.
        /// </summary>
        public static string labelDevices_Text {
            get {
                return ResourceManager.GetString("labelDevices.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Link.
        /// </summary>
        public static string link_HeaderText {
            get {
                return ResourceManager.GetString("link.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool link_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("link.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a MAC.
        /// </summary>
        public static string mac_HeaderText {
            get {
                return ResourceManager.GetString("mac.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool mac_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("mac.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata simile a (Icona).
        /// </summary>
        public static System.Drawing.Bitmap PROCESS_PROCESSING11 {
            get {
                object obj = ResourceManager.GetObject("PROCESS_PROCESSING11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Seen.
        /// </summary>
        public static string seen_HeaderText {
            get {
                return ResourceManager.GetString("seen.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool seen_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("seen.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Signal.
        /// </summary>
        public static string signal_HeaderText {
            get {
                return ResourceManager.GetString("signal.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool signal_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("signal.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tag.
        /// </summary>
        public static string tag_HeaderText {
            get {
                return ResourceManager.GetString("tag.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool tag_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("tag.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Drawing.Point localizzato simile а 17, 17.
        /// </summary>
        public static global::System.Drawing.Point timerConfiguring_TrayLocation {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("timerConfiguring.TrayLocation", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Drawing.Point localizzato simile а 17, 17.
        /// </summary>
        public static global::System.Drawing.Point timerUpdate_TrayLocation {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("timerUpdate.TrayLocation", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Uptime.
        /// </summary>
        public static string uptime_HeaderText {
            get {
                return ResourceManager.GetString("uptime.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca un valore di tipo System.Boolean localizzato simile a False.
        /// </summary>
        public static bool uptime_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("uptime.UserAddedColumn", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata simile a (Icona).
        /// </summary>
        public static System.Drawing.Bitmap WebFormTemplate_11274_16x_color {
            get {
                object obj = ResourceManager.GetObject("WebFormTemplate_11274_16x_color", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
