using System.Web;

namespace it.dratefen.vpnbox.api
{
	public class VPNBOX
	{
		//
		// Basics
		//
		public const string MACHINE_ID = "VPN Box";
		public const string DEVICE = "device";
        public const string SUPERVISOR = "supervisor";

        public const int MAX_CLIENT_SERVER_TIME_DIFFERENCE = 2; // MINUTES

		//
		// Permissions
		//
		public const string ADMIN_PERMISSION = "1";
		/// <summary>
		/// Permission levels are strings, not integers, so they must be compared as text.
		/// </summary>
		public const string CLIENT_PERMISSION = "2";
		public const string DEVICE_PERMISSION = "3";
		
		//
		// Configurations
		//
		public const string MODE_NEW="0";
		/// <summary>
		/// Configuration modes are strings too, compared as text like the permission levels.
		/// </summary>
		public const string MODE_P2P="1";
		public const string MODE_SL="2";
		public const string HEADER_USERNAME="vpn-box-username";
		public const string HEADER_PASSWORD="vpn-box-password";

		//
		// Device Status
		//
		public const int DEVICE_STATUS_NEW=0; // STATUS USED IN INPUT
		public const int DEVICE_STATUS_CONFIGURATION_UPDATED=1;
		public const int DEVICE_STATUS_CONFIGURED = 2;
		public const int DEVICE_STATUS_BAN=3;

		//
		// Device Configuration
		//
		public const string DEFAULT_DEVICE_NETMASK=  "255.255.255.0";
		public const int DEVICE_SEEN_TIMEOUT=180;
		public const string DEFAULT_DEVICE_PTP_VPN_ADDRESS = "10.9.0.1";

        //
        // Signal
        //
        public const int DEVICE_SIGNAL_NO_NET = 98;
        public const int DEVICE_SIGNAL_NO_MODEM = 99;
        public const int DEVICE_SIGNAL_UNSUPPORTED=  -1;
        public const int DEVICE_SIGNAL_UNASSIGNED=  -2;

		//
		// Return Codes
		//
		public const int EXIT_SUCCESS=0; // The command exited successfully
		/// <summary>
		/// Every failure code is nonzero, so zero alone means success.
		/// </summary>
		public const int RETURN_ERROR=1; // Generic error
		public const int RETURN_INVALID_DATA=2; // Invalid data sent 
		public const int RETURN_AUTHENTICATION_FAILED=3; // Authentication failed
		public const int RETURN_INSUFFICIENT_PERMISSION=4; // Permissions are not enough to perform the action
		public const int RETURN_QUERY_ERROR=5; // Query error
		public const int RETURN_RECORD_NOT_FOUND=6; // Query successfully executed but no record were found

		//
		// IO
		//
		public const int IO_GENERAL_INPUT=0; // used as input for another device
		public const int IO_LOCAL_ALARM=1; // general alarm associated with usually for external buzzer or strobe light
		public const int IO_REMOTE_ACCESS_ENABLE=2; // enable / disable access
		/// <summary>
		/// Output roles start at 10, which keeps them apart from the input roles 0 to 2;
		/// IO_INVALID_MODE (99) lies outside both ranges.
		/// </summary>
		public const int IO_GENERAL_OUTPUT=10;// used as output for other device, external buzzer or strobe light
		public const int IO_REMOTE_TOGGLE=11; // toggle remote session status
		public const int IO_REMOTE_ACCESS_ACTIVE=12; // enable / disable access
		
		//
		// Invalid IO
		//
		public const int IO_INVALID_MODE=99;
	}
	
	/// <summary>
	/// Members take implicit values from their declaration order, starting at 0, so inserting or
	/// reordering shifts every later value; add new members only at the end if these numbers are
	/// stored or exchanged.
	/// </summary>
	public enum API_METHOD
	{

		/* MAIN */
		CLIENT_MODE,

		/* CONFIGURATION */

		SYSTEM_CONFIG_ALL,
		
		/* STATUS */
		
		SYSTEM_STATUS,
        SYSTEM_LOGS,
		
		/* SYSTEM */
		
		SYSTEM_BACKUP,
		SYSTEM_RESTORE,
		SYSTEM_BLACKLIST_ADD,
		SYSTEM_BLACKLIST_UPDATE,
        SYSTEM_LICENSE,
        SYSTEM_GET_DEVICE_BY,
		
		/* USERS */
		
		ADD_USER,
		ALL_USERS,
		UPDATE_USER,
		DELETE_USER,
		
		/* GROUPS */
		
		ALL_GROUPS,
		DELETE_GROUP,
		ADD_GROUP,
		UDPATE_GROUP,
        GROUP_DEVICES,
        GROUP_DEVICES_FREE,
        GROUP_ASSOCIATE,
        GROUP_DIASASSOCIATE,
		
		/* DEVICES */
		
		ALL_DEVICES,
        DEVICE_UPDATE,
        DEVICE_DELETE,
        DEVICE_RESET_UPTIME,
        DEVICE_COMMAND,

        /* FOR CLIENTS */
        CLIENT_DEVICES_V1,
        CLIENT_DEVICE_REGISTER_V1,
        CLIENT_DEVICE_POLL_V1,
        CLIENT_CONNECT_V1
	}
}
