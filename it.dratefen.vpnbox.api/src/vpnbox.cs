/*
 * Wraps the VPN box HTTP API as static calls and keeps the latest box state in process-wide static
 * fields. Each public method builds a string dictionary of parameters and passes it, with an
 * API_METHOD value and an optional path segment, to ApiParser.Call. It then hands the httpResponse
 * to jsonResponse, which rejects a non-zero HTTP status, turns the JSON "response" code into an
 * exception through checkResponse and deserializes the body. Init and Status copy the returned
 * key/value data into the static fields. Init sets P2P, which Status and DeviceUpdateConfiguration
 * branch on, so it should run before them, since P2P starts as true.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Security.Cryptography;
using DratefenUtility;
using it.dratefen.utility;
using it.dratefen.logger;

namespace it.dratefen.vpnbox.api
{
    public class VPNBox
    {
        /// <summary>
        /// Derived from P2P, so Init or Config changing P2P flips this too; the two can never both
        /// be true.
        /// </summary>
        public static bool SL { get { return !P2P; } }
        /// <summary>
        /// Set only by Devices and ClientDevices, right after a successful HTTP call and before the
        /// body is parsed, so it can advance even when parsing then throws.
        /// </summary>
        public static DateTime LastRefresh { get { return _lastcheck; } }
        /// <summary>
        /// Reflects only the most recent jsonResponse call, because jsonResponse resets ParserError
        /// to null on entry.
        /// </summary>
        public static bool HasParserError { get { return !string.IsNullOrEmpty(ParserError); } }

        /// <summary>
        /// Defaults to true until Init or Config reads the real mode.
        /// </summary>
        public static bool P2P = true;
        public static bool Configured = false;
        public static bool Client = true;
        public static String Version = "UNKNOWN";
        public static String Model = "UNKNOWN";
        public static String MAC = "UNKNOWN";

        public static String DNS = "UNKNOWN";
        public static String IP = "UNKNOWN";
        public static String GW = "UNKNOWN";
        public static String NetMask = "UNKNOWN";

        public static String Name = "UNKNOWN";
        public static String Load = "UNKNOWN";
        public static String RAM = "UNKNOWN";
        public static String BW = "UNKNOWN";
        public static String TEMP = "UNKNOWN";

        public static String DATETIME = "UNKNOWN";

        public static String CURRENT_IP = "UNKNOWN";
        public static String CURRENT_NETMASK = "UNKNOWN";
        public static bool DHCP = false;
        public static bool LAN = false;

        public static String BLACKLIST = "";

        public static String SL_SERVER = "UNKNOWN";
        public static String SL_VPN = "UNKNOWN";

        /// <summary>
        /// Status sets this from whether the status data contains LICENSE_VALID; the other LICENSE_
        /// fields keep their previous values when it turns false.
        /// </summary>
        public static bool LICENSED_NEEDED = true;
        public static bool LICENSE_VALID = false;
        public static int LICENSE_DEVICES = 0;
        public static String LICENSE_NAME = "UNKNOWN";
        public static bool LICENSE_EXPIRED = true;

        public static List<User> Users = null;
        public static List<Group> Groups = null;

        /// <summary>
        /// Filled by the JSON error handler in jsonResponse; when several members fail during one
        /// deserialization, the last failure wins.
        /// </summary>
        public static string ParserError = null;
        private static DateTime _lastcheck;

        /// <summary>
        /// Returns the SHA-1 digest of the UTF-8 bytes as lowercase hex: 20 bytes become 40
        /// characters, and a byte 0x0A is written "0a". Every password sent to the server by this
        /// class goes through here.
        /// </summary>
        public static string EncodePassword(string password)
        {
            SHA1 sha = new SHA1Managed();

            return string.Join("", sha.ComputeHash(Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2")).ToArray());
        }

        public static String unBase64(String encodedString)
        {
            // Null and empty both map to an empty string; any other input that is not valid Base64
            // makes Convert.FromBase64String throw a FormatException.
            if (String.IsNullOrEmpty(encodedString)) return "";
            
            byte[] b = Convert.FromBase64String(encodedString);
            return System.Text.Encoding.UTF8.GetString(b);
        }

        public static String Base64(String plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        public static void Init()
        {
            Logger.Add(LogLevel.INFO, "INIT...");

            // Reads identity and mode from the box; every key below must be present or the
            // dictionary indexer throws KeyNotFoundException.
            apiGenericDictionary data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.CLIENT_MODE));
            checkResponse(data.response);

            Name = data.data["name"];
            // Compares against the permission code strings in VPNBOX, so only an exact "2" marks
            // this session as a client.
            Client = data.data["permission"] == VPNBOX.CLIENT_PERMISSION;
            P2P = data.data["mode"] == VPNBOX.MODE_P2P;
            // Mode "0" leaves Configured false and also makes P2P false, so the SL branch below
            // runs for a new box too and expects "server" and "vpn" keys.
            Configured = data.data["mode"] != VPNBOX.MODE_NEW;
            Version = data.data["version"];
            Model = data.data["model"];
            MAC = data.data["mac"];
            DATETIME = data.data["datetime"];

            if (!P2P)
            {
                SL_SERVER = data.data["server"];
                SL_VPN = data.data["vpn"];
            }
        }

        public static T jsonResponse<T>(httpResponse request)
        {
            // Cleared first so a stale parser error from an earlier call is not reported for this
            // one.
            ParserError = null;

            // Zero is the only HTTP status accepted here; any other value is logged and surfaces
            // as a generic communication exception.
            if (request.httpstatus != 0)
            {
                Logger.Add(LogLevel.ERROR, String.Format("HTTP STATUS ERROR {0}", request.httpstatus));
                throw new Exception("Communication error with the server (HTTP)");
            }

            // The handler marks each JSON error as handled, so deserialization skips the bad
            // member and continues instead of throwing; the failure is only visible afterwards
            // through ParserError.
            var jsonerrorsettings = new JsonSerializerSettings
            {
                Error = (currentObject, errorContext) =>
                {
                    Logger.Add(LogLevel.ERROR, "JSON ERROR: " + errorContext.ErrorContext.Path);      
                    Logger.Add(LogLevel.ERROR, "JSON ERROR: " + errorContext.ErrorContext.Error.Message);

                    try
                    {
                        // When the object being filled is a Device, the error is reported by its
                        // tag, IMEI and MAC so the offending device can be found; for any other
                        // type the cast throws and the raw error message is kept instead.
                        Device d = (Device)errorContext.CurrentObject;
                        ParserError = String.Format("{0} IMEI {1} MAC {2}", d.tag, d.imei, d.mac);
                    }
                    catch (Exception)
                    {
                        ParserError = errorContext.ErrorContext.Error.Message;
                    }

                    errorContext.ErrorContext.Handled = true;
                }
            };

            // The status code is checked before full deserialization, so a server error throws its
            // mapped message even when the body would not fit T. If no "response" property exists,
            // LoadFragment returns 0, which counts as success.
            checkResponse(LoadFragment<int>("response", request.response));
            T data = JsonConvert.DeserializeObject<T>(request.response, jsonerrorsettings);

            // A null result, such as from an empty body or a JSON null, is treated as invalid data
            // rather than returned.
            if (data == null)
            {
                Logger.Add(LogLevel.ERROR, String.Format("JSON ENCODIG ERROR \r\n{0}\r\n", request.response));
                throw new Exception("Communication error with the server (Invalid data).");
            }

            return data;
        }

        /// <summary>
        /// Maps each known return code to its own exception message; zero returns normally and any
        /// unknown code, for example 7, still throws with the generic "Execution error [7]".
        /// </summary>
        private static void checkResponse(int code)
        {
            if (code == VPNBOX.EXIT_SUCCESS)
            {
                return;
            }

            switch (code)
            {
                case VPNBOX.RETURN_ERROR: throw new Exception(String.Format("General execution error [{0}]", code));
                case VPNBOX.RETURN_INVALID_DATA: throw new Exception(String.Format("Error, invalid data sent [{0}]", code));
                case VPNBOX.RETURN_AUTHENTICATION_FAILED: throw new Exception(String.Format("Error, authentication fail [{0}]", code));
                case VPNBOX.RETURN_INSUFFICIENT_PERMISSION: throw new Exception(String.Format("Error, insufficient permission [{0}]", code));
                case VPNBOX.RETURN_QUERY_ERROR: throw new Exception(String.Format("Error, database error [{0}]", code));
                case VPNBOX.RETURN_RECORD_NOT_FOUND: throw new Exception(String.Format("Error, record not found [{0}]", code));
                default: throw new Exception(String.Format("Execution error [{0}]", code));
            }
        }

        /// <summary>
        /// Streams the JSON tokens and deserializes the value of the first property whose name
        /// matches case-insensitively, at any nesting depth, so a nested property with the same
        /// name can match before a later top-level one. Returns default(T) when no property
        /// matches; any parse failure is logged with the full data and rethrown as a generic JSON
        /// communication error.
        /// </summary>
        public static T LoadFragment<T>(string propertyname, string data)
        {
            try
            {
                using (JsonTextReader r = new JsonTextReader(new System.IO.StringReader(data)))
                {
                    while (r.Read())
                    {
                        if (r.TokenType == JsonToken.PropertyName)
                        {
                            if (r.Value.ToString().ToLower() == propertyname.ToLower())
                            {
                                // Moves from the property name onto its value so the serializer
                                // reads the value, not the name.
                                r.Read();

                                JsonSerializer serializer = new JsonSerializer();
                                return serializer.Deserialize<T>(r);
                            }
                        }
                    }

                    return default(T);
                }
            }
            catch
            {
                Logger.Add(LogLevel.ERROR, String.Format("JSON ERROR {0}", propertyname));
                Logger.Add(LogLevel.ERROR, String.Format("JSON ERROR DATA {0}", data));
                throw new Exception("Communication error with the server (JSON)");
            }
        }

        public static void Config(string title, int mode, bool lan, string password, string device,  bool dhcp, string ip, string dns, string gw, string netmask)
        {
            var parameters = new Dictionary<string, string>();

            Logger.Add(LogLevel.INFO, "CONFIG...");

            // CONFIG is always sent as "2"; the network fields are added only when the ip
            // condition below holds.
            parameters.Add("CONFIG", "2");
            parameters.Add("NAME", title);
            parameters.Add("MODE", mode.ToString());
            parameters.Add("LAN", lan ? "1" : "0");

            // When this holds, netmask, gw and dns are added as given, including null values.
            if (ip != null || ip == "")
            {
                parameters.Add("IP", ip);
                parameters.Add("DHCP", dhcp ? "1" : "0");
                parameters.Add("NETMASK", netmask);
                parameters.Add("GW", gw);
                parameters.Add("DNS", dns);
            }

            // The box configuration is applied first; if it throws, neither password update below
            // is sent.
            apiGeneric data = jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.SYSTEM_CONFIG_ALL, parameters));
            checkResponse(data.response);

            //
            // Update User
            //

            if (device.Length > 0)
            {
                Logger.Add(LogLevel.INFO, "DEVICE PASSWORD...");

                parameters.Clear();
                parameters.Add("password", EncodePassword(device));             

                // The hashed password is sent as an update of the user named by VPNBOX.DEVICE,
                // passed as the path segment.
                apiGeneric datad = jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.UPDATE_USER, parameters, VPNBOX.DEVICE));
                checkResponse(datad.response);
            }

            if (password.Length > 0)
            {
                Logger.Add(LogLevel.INFO, "SUPERVISOR PASSWORD...");

                parameters.Clear();
                parameters.Add("password", EncodePassword(password));

                apiGeneric datas = jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.UPDATE_USER, parameters, VPNBOX.SUPERVISOR));
                checkResponse(datas.response);
            }

            //
            // Update stored data
            // 

            Client = false;
            // Updates the cached flags locally instead of re-reading them with Init; mode 1
            // matches MODE_P2P.
            P2P = mode == 1;
        }

        public static void GetDeviceBy(string imei)
        {
            Logger.Add(LogLevel.INFO, "GET DEVICE BY IMEI...");
            // The result is parsed only for its error code and then discarded, so this call either
            // throws or returns with no data.
            jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.SYSTEM_GET_DEVICE_BY,null, imei));
        }

        public static void Status()
        {
            Logger.Add(LogLevel.INFO, "STATUS...");

            // Unlike Init, no separate checkResponse call follows, because jsonResponse already
            // throws on a non-zero response code.
            var data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.SYSTEM_STATUS));

            DNS = data.data["DNS"];
            IP = data.data["IP"];
            GW = data.data["GW"];
            NetMask = data.data["NETMASK"];           
            Name = data.data["NAME"];
            Load = data.data["LOAD"];
            RAM = data.data["RAM"];
            BW = data.data["BW"];
            TEMP = data.data["TEMP"];
            DHCP = data.data["DHCP"] == "1";
            LAN = data.data["LAN"] == "1";
            CURRENT_IP = data.data["CURRENT_IP"];
            CURRENT_NETMASK = data.data["CURRENT_NETMASK"];
            DATETIME = data.data["DATETIME"];

            //
            // Licensing
            //

            if (data.data.ContainsKey("LICENSE_VALID"))
            {
                LICENSED_NEEDED = true;
                LICENSE_VALID = data.data["LICENSE_VALID"].ToLower() == "true";
                // Convert.ToInt16 throws OverflowException above 32767 and FormatException for
                // non-numeric text.
                LICENSE_DEVICES = Convert.ToInt16(data.data["LICENSE_DEVICES"]);
                LICENSE_NAME = data.data["LICENSE_NAME"];
                // Convert.ToBoolean accepts "true" or "false" in any letter case and throws
                // FormatException for anything else, such as "1".
                LICENSE_EXPIRED = Convert.ToBoolean(data.data["LICENSE_EXPIRED"]);
            }
            else {
                LICENSED_NEEDED = false;
            }            

            //
            // Blacklist
            //

            if (!P2P && data.data.ContainsKey("BLACKLIST"))
            {
                BLACKLIST = data.data["BLACKLIST"];
            }
        }

        public static List<IPAddr> Blacklist_test()
        {
            var ret = new List<IPAddr>();
            
            var list = BLACKLIST.Split(new char[] { ',' });
            foreach (string s in list)
            {
                var i = s.Split(new char[] { '|' });
                if (i.Length == 2)
                {
                    ret.Add(new IPAddr
                    {
                        IP = i[0],
                        Netmask = i[1]
                    });
                }
            }

            return ret;
        }

        public static void AddBlackList_test()
        {
            Logger.Add(LogLevel.INFO, "BLACKLIST ADD...");

            var parameters = new Dictionary<string, string>();

            // One parameter per local interface address, keyed by IP; a repeated IP would make
            // Dictionary.Add throw ArgumentException.
            var ips = DratefenUtility.HelperNetwork.NetworkInterfacesIpList();
            foreach (IPAddr ip in ips)
            {
                parameters.Add(ip.IP, ip.Netmask);
            }

            // The response is not passed to jsonResponse, so neither a server error code nor an
            // HTTP error raises an exception here.
            ApiParser.Call(API_METHOD.SYSTEM_BLACKLIST_ADD, parameters);
        }

        public static void AddLicense(string license)
        {
            Logger.Add(LogLevel.INFO, "LICENSE ADD...");

            var parameters = new Dictionary<string, string>();

            // The license text is sent Base64-encoded from its UTF-8 bytes; as with the blacklist
            // call, the response is not parsed.
            parameters.Add("license", Base64(license));
            
            ApiParser.Call(API_METHOD.SYSTEM_LICENSE, parameters);
        }

        public static void UsersList()
        {
            Logger.Add(LogLevel.INFO, "USER LIST...");

            apiUsers data = jsonResponse<apiUsers>(ApiParser.Call(API_METHOD.ALL_USERS));
            Users = data.data;
        }

        public static void GroupList()
        {
            Logger.Add(LogLevel.INFO, "GROUP LIST...");

            apiGroups data = jsonResponse<apiGroups>(ApiParser.Call(API_METHOD.ALL_GROUPS));
            Groups = data.data;
        }

        public static void UpdateUser(string username, string password, int groupid, string ip, string netmask) 
        {
            Logger.Add(LogLevel.INFO, "UPDATE USER...");

            var p = new Dictionary<string, string>();

            // The password field is omitted for null or empty input, so only group, ip and netmask
            // are sent in that case.
            if (password != "" && password != null) { p.Add("password", EncodePassword(password)); }
            p.Add("group", groupid.ToString());
            p.Add("ip", ip);
            p.Add("netmask", netmask);

            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.UPDATE_USER, p, username));
        }

        public static void UsersAdd(string username, string password, int groupid, string ip, string netmask)
        {
            Logger.Add(LogLevel.INFO, "USER ADD...");

            var p = new Dictionary<string, string>();

            p.Add("username", username);
            p.Add("password", EncodePassword(password));
            p.Add("group", groupid.ToString());
            p.Add("ip", ip);
            p.Add("netmask", netmask);

            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.ADD_USER, p));
        }

        public static void UsersDelete(string username)
        {
            Logger.Add(LogLevel.INFO, "USER DELETE...");

            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.DELETE_USER, null, username));
        }

        public static void GroupDelete(int groupid)
        {
            Logger.Add(LogLevel.INFO, "GROUP DELETE...");

            // Delete calls carry the target in the path segment and send no parameters.
            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.DELETE_GROUP, null, groupid.ToString()));
        }

        public static int GroupAdd(string group)
        {
            Logger.Add(LogLevel.INFO, "GROUP ADD...");

            var parameters = new Dictionary<string, string>();

            parameters.Add("group", group);

            apiGenericDictionary data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.ADD_GROUP, parameters));
            // Convert.ToInt32 throws FormatException if the returned id is not numeric.
            return Convert.ToInt32(data.data["id"]);
        }

        public static void GroupUpdate(int group, string name)
        {
            Logger.Add(LogLevel.INFO, "GROUP UPDATE...");

            var parameters = new Dictionary<string, string>();

            parameters.Add("group", name);

            // The group id travels in the path segment while the new name is sent under the
            // "group" key, the same key GroupAdd uses for the name.
            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.UDPATE_GROUP, parameters, group.ToString()));
        }
       
        public static List<Device> GroupDevices(int group)
        {
            Logger.Add(LogLevel.INFO, "GROUP DEVICE...");

            // Same probe-then-parse pattern as Devices: the type of "data" decides whether the
            // body is read as a device list.
            httpResponse http = ApiParser.Call(API_METHOD.GROUP_DEVICES, null, group.ToString());
            if (http.httpstatus != 0)
            {
                throw new Exception("Communication error with the server (HTTP)");
            }

            // LoadFragment<object> yields a JArray for a JSON array, another JToken type for any
            // other value, or null when "data" is missing, in which case the ?. leaves s null.
            String s = LoadFragment<object>("data", http.response)?.GetType().ToString();
            if (s == "Newtonsoft.Json.Linq.JArray")
            {
                apiDevices response = jsonResponse<apiDevices>(http);
                return response.data;
            }

            // Parsed only to raise any server error code; if none is raised, an empty list is
            // returned.
            jsonResponse<apiGenericDictionary>(http);
            return new List<Device>();
        }

        public static List<Device> GroupFreeDevices(int group)
        {
            Logger.Add(LogLevel.INFO, "GROUP FREE DEVICE...");

            httpResponse http = ApiParser.Call(API_METHOD.GROUP_DEVICES_FREE, null, group.ToString());
            if (http.httpstatus != 0)
            {
                throw new Exception("Communication error with the server (HTTP)");
            }

            String s = LoadFragment<object>("data", http.response)?.GetType().ToString();
            if (s == "Newtonsoft.Json.Linq.JArray")
            {
                apiDevices response = jsonResponse<apiDevices>(http);
                return response.data;
            }

            jsonResponse<apiGenericDictionary>(http);
            return new List<Device>();
        }

        public static void GroupAssociate(int group, string device)
        {
            Logger.Add(LogLevel.INFO, "GROUP ASSOCIATE...");

            // Group and device are joined into one path segment, so group 5 and device "abc"
            // become "5/abc".
            var response = jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.GROUP_ASSOCIATE,null, group + "/" + device));
            checkResponse(response.response);
        }

        public static void GroupDisassociate(string association)
        {
            Logger.Add(LogLevel.INFO, "GROUP DISASSOCIATE...");

            var response = jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.GROUP_DIASASSOCIATE, null, association));
            checkResponse(response.response);
        }

        public static List<Device> Devices()
        {
            Logger.Add(LogLevel.INFO, "DEVICES...");

            httpResponse http = ApiParser.Call(API_METHOD.ALL_DEVICES);
            if (http.httpstatus != 0)
            {
                throw new Exception("Communication error with the server (HTTP)");
            }

            // Stamped here, after the HTTP check and before parsing, so LastRefresh records the
            // last reply from the server rather than the last successful parse.
            _lastcheck = DateTime.Now;

            String s = LoadFragment<object>("data", http.response)?.GetType().ToString();
            if (s == "Newtonsoft.Json.Linq.JArray")
            {
                apiDevices response = jsonResponse<apiDevices>(http);
                return response.data;
            }

            // When "data" is not an array, this call either throws on the server error code or
            // confirms success, and an empty list is returned instead of null.
            jsonResponse<apiGenericDictionary>(http);
            return new List<Device>();
        }

        public static void DeviceStatusUpdate(string device, int status)
        {
            Logger.Add(LogLevel.INFO, "DEVICE STATUS UPDATE...");

            var parameters = new Dictionary<string, string>();

            parameters.Add("status", status.ToString());

            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.DEVICE_UPDATE, parameters, device));
        }

        public static void DeviceUptimeReset(string device)
        {
            Logger.Add(LogLevel.INFO, "DEVICE UPTIME RESET...");

            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.DEVICE_RESET_UPTIME, null, device));
        }

        public static void DeviceCommand(string device, string cmd, string code)
        {
            Logger.Add(LogLevel.INFO, "DEVICE COMMAND...");

            var parameters = new Dictionary<string, string>();

            // Both values must be non-null, since calling ToString on null throws
            // NullReferenceException.
            parameters.Add("cmd", cmd.ToString());
            parameters.Add("code", code.ToString());

            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.DEVICE_COMMAND, parameters, device));
        }

        public static void DeviceUpdateConfiguration(string device, string tag, string ip, string netmask, int l2 = 0, string l2_start = null, string l2_end = null)
        {
            Logger.Add(LogLevel.INFO, "DEVICE UPDATE...");

            var parameters = new Dictionary<string, string>();

            parameters.Add("tag", tag);

            // ip and netmask are sent only when HelperValidator accepts ip; otherwise the device
            // keeps whatever address the server holds.
            if (HelperValidator.IsValidString(ip))
            {
                parameters.Add("ip", ip);
                parameters.Add("netmask", netmask);
            }

            // Both modes send the CONFIGURATION_UPDATED status; only P2P mode adds the l2 range,
            // where l2_start and l2_end default to null values.
            if (P2P == false)
            {
                parameters.Add("status", VPNBOX.DEVICE_STATUS_CONFIGURATION_UPDATED.ToString());
            }
            else
            {
                parameters.Add("status", VPNBOX.DEVICE_STATUS_CONFIGURATION_UPDATED.ToString());
                parameters.Add("l2", l2.ToString());
                parameters.Add("l2_start", l2_start);
                parameters.Add("l2_end", l2_end);
            }

            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.DEVICE_UPDATE, parameters, device));
        }

        public static void DeviceDelete(string device)
        {
            Logger.Add(LogLevel.INFO, "DEVICE DELETE...");

            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.DEVICE_DELETE, null, device));
        }

        public static List<Device> ClientDevices()
        {
            Logger.Add(LogLevel.INFO, "CLIENT DEVICE...");

            // Same list handling as Devices, but through the client endpoint, and it also stamps
            // LastRefresh.
            httpResponse http = ApiParser.Call(API_METHOD.CLIENT_DEVICES_V1);
            if (http.httpstatus != 0)
            {
                throw new Exception("Communication error with the server (HTTP)");
            }

            _lastcheck = DateTime.Now;

            String s = LoadFragment<object>("data", http.response)?.GetType().ToString();
            if (s == "Newtonsoft.Json.Linq.JArray")
            {
                apiDevices response = jsonResponse<apiDevices>(http);
                return response.data;
            }

            jsonResponse<apiGenericDictionary>(http);
            return new List<Device>();
        }

        /// <summary>
        /// Registers this device and returns the id from the reply; that id is the path segment
        /// that Polling, PollingIO, SLConfigPoll and Connect expect.
        /// </summary>
        public static String Register(string tag, string imei, string mac, string ip, string netmask)
        {
            Logger.Add(LogLevel.INFO, "REGISTER DEVICE...");

            var p = new Dictionary<string, string>();

            p.Add("tag", tag);
            p.Add("mac", mac);
            p.Add("imei", imei);
            p.Add("ip", ip);
            p.Add("netmask", netmask);
            
            apiGenericDictionary data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.CLIENT_DEVICE_REGISTER_V1, p));
            return data.data["id"];            
        }

        public static String Polling(string id)
        {
            Logger.Add(LogLevel.INFO, "POLLING DEVICE...");
            
            // Throws KeyNotFoundException if the poll reply carries no "status" key.
            apiGenericDictionary data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.CLIENT_DEVICE_POLL_V1, null, id));
            return data.data["status"];
        } 

        public static String PollingIO(string id, Dictionary<string, io> io)
        {
            Logger.Add(LogLevel.INFO, "POLLING IO DEVICE...");

            // Issues the same poll request as Polling; the io dictionary is not sent.
            apiGenericDictionary data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.CLIENT_DEVICE_POLL_V1, null, id));
            return data.data["status"];
        }

        /// <summary>
        /// Uses the same poll request as Polling but returns the whole key/value reply instead of
        /// only the status.
        /// </summary>
        public static Dictionary<string, string> SLConfigPoll(string id)
        {
            Logger.Add(LogLevel.INFO, "POLLING DEVICE...");

            apiGenericDictionary data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.CLIENT_DEVICE_POLL_V1, null, id));
            return data.data;
        }

        public static Dictionary<string, string> Connect(string id)
        {
            Logger.Add(LogLevel.INFO, "CONNECT DEVICE...");

            // Returns the reply dictionary as is; the keys it holds are defined by the server.
            apiGenericDictionary data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.CLIENT_CONNECT_V1, null, id));
            return data.data; 
        }

        public static Dictionary<string, string> Logging()
        {
            Logger.Add(LogLevel.INFO, "LOGGING...");

            apiGenericDictionary data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.SYSTEM_LOGS));
            return data.data;            
        }

        public static String Backup()
        {
            Logger.Add(LogLevel.INFO, "BACKUP...");

            apiGenericDictionary data = jsonResponse<apiGenericDictionary>(ApiParser.Call(API_METHOD.SYSTEM_BACKUP));
            // The backup is returned as an opaque string, and Restore sends that same string back
            // unchanged.
            return data.data["backup"];            
        }

        public static void Restore(string backup)
        {
            Logger.Add(LogLevel.INFO, "RESTORE...");

            var p = new Dictionary<string,string>();

            p.Add("backup", backup);

            // Only the server's response code is checked; no local state is reloaded after the
            // restore.
            jsonResponse<apiGeneric>(ApiParser.Call(API_METHOD.SYSTEM_RESTORE, p));
        }
    }
}
