namespace vpn_center_client.Properties {
    /// <summary>
    /// Strongly typed access to Resources.resx: the program's messages and images.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("vpn_center_client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string PARSER_ERROR {
            get { return ResourceManager.GetString("PARSER_ERROR"); }
        }

        internal static string NOMODEM {
            get { return ResourceManager.GetString("NOMODEM"); }
        }

        internal static string DEVICE_NON_RAGGIUNGIBILE {
            get { return ResourceManager.GetString("DEVICE_NON_RAGGIUNGIBILE"); }
        }

        internal static string DEVICE_NO_CFG {
            get { return ResourceManager.GetString("DEVICE_NO_CFG"); }
        }

        internal static string ERROR_DEVICE_NOT_FOUND {
            get { return ResourceManager.GetString("ERROR_DEVICE_NOT_FOUND"); }
        }

        internal static string ERROR_DEVICE_NOT_ONLINE {
            get { return ResourceManager.GetString("ERROR_DEVICE_NOT_ONLINE"); }
        }

        internal static string SERVIZIO_INSTALLATO {
            get { return ResourceManager.GetString("SERVIZIO_INSTALLATO"); }
        }

        internal static string LOG_NOT_EXIST {
            get { return ResourceManager.GetString("LOG_NOT_EXIST"); }
        }

        internal static string LOG_SAVE_TITLE {
            get { return ResourceManager.GetString("LOG_SAVE_TITLE"); }
        }

        internal static string LOG_SAVE_MESSAGE {
            get { return ResourceManager.GetString("LOG_SAVE_MESSAGE"); }
        }

        internal static string GENERAL_ERROR {
            get { return ResourceManager.GetString("GENERAL_ERROR"); }
        }

        internal static global::System.Drawing.Bitmap PROCESS_PROCESSING {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PROCESS_PROCESSING"); }
        }

        internal static global::System.Drawing.Bitmap alarm_off {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("alarm_off"); }
        }

        internal static global::System.Drawing.Bitmap alarm_on {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("alarm_on"); }
        }

        internal static global::System.Drawing.Bitmap alarm_na {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("alarm_na"); }
        }

        internal static global::System.Drawing.Bitmap alarm_np {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("alarm_np"); }
        }

        internal static global::System.Drawing.Bitmap WebFormTemplate_11274_16x_color1 {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WebFormTemplate_11274_16x_color1"); }
        }

        internal static global::System.Drawing.Bitmap Synchronize_16xMD {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Synchronize_16xMD"); }
        }

        internal static global::System.Drawing.Bitmap StatusAnnotationRed_No_16xMD {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("StatusAnnotationRed_No_16xMD"); }
        }

        internal static global::System.Drawing.Bitmap Library_6213 {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Library_6213"); }
        }

        internal static global::System.Drawing.Bitmap save_16xMD {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("save_16xMD"); }
        }

        internal static global::System.Drawing.Bitmap ZoomNeutral_16xlG {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ZoomNeutral_16xlG"); }
        }

        internal static global::System.Drawing.Bitmap StatusAnnotations_Play_16xLG_color {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("StatusAnnotations_Play_16xLG_color"); }
        }

        internal static global::System.Drawing.Bitmap StatusAnnotations_Stop_16xLG_color {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("StatusAnnotations_Stop_16xLG_color"); }
        }

        internal static global::System.Drawing.Bitmap StandardRefresh_16xMD {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("StandardRefresh_16xMD"); }
        }
    }
}
