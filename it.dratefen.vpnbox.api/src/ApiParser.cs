using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Net.Security;
using it.dratefen.logger;

namespace it.dratefen.vpnbox.api {
    //Contiene il parser delle chiamate API, per uniformare il comportamento vesro le API dello SMARTVPN
    internal class ApiParser {
        /// <summary>
        /// These codes are written into httpResponse.httpstatus, and callers compare against them
        /// rather than against the HTTP status, which is only logged.
        /// </summary>
        private const int RESULT_OK = 0;
        private const int RESULT_HTTP_ERROR = 1;
        private const int RESULT_HTTP_CODE_ERROR = 2;

        private const int RESULT_ERROR_READING_RESPONSE = 1;
        /// <summary>
        /// The value is in milliseconds, so each request may wait up to 20 seconds before a timeout
        /// lands in the outer catch of http.
        /// </summary>
        private static int REQUEST_TIMEOUT = 20000;

        /// <summary>
        /// This is a static backing field, so Debug looks like an instance property but setting it
        /// on any ApiParser changes it for all of them.
        /// </summary>
        private static bool _debug = false;
        public bool Debug { get { return _debug; } set { _debug = value; } }

        public static httpResponse Call(API_METHOD method, Dictionary<string, string> parameters = null, string methodparams = "") {
            string base_url = string.Format("https://{0}/", ConnectionManager.Host);
            string json = null;

            Logger.Add(LogLevel.DEBUG, "API NAME "+method.ToString());
            

            if (parameters != null) {
                // This produces a flat JSON object of string values, for example
                // {"name":"test_group"}, so every value is sent as a JSON string even when it
                // holds a number.
                json = Newtonsoft.Json.JsonConvert.SerializeObject(parameters);
            }

            // Several methods share a path and differ only in verb or in the methodparams and body
            // the caller sends; for example, ADD_USER and UPDATE_USER both POST to admin/users/.
            if (method == API_METHOD.CLIENT_MODE) {
                return http(base_url + "client/mode" + methodparams, "GET", json);
            } else if (method == API_METHOD.SYSTEM_CONFIG_ALL) {
                // SYSTEM_CONFIG_ALL and SYSTEM_STATUS use the same path, and only the verb tells a
                // write from a read.
                return http(base_url + "admin/system" + methodparams, "POST", json);
            } else if (method == API_METHOD.SYSTEM_STATUS) {
                return http(base_url + "admin/system" + methodparams, "GET", json);
            } else if (method == API_METHOD.SYSTEM_LOGS) {
              return http(base_url + "admin/system/logging" + methodparams, "GET", json);
            } else if (method == API_METHOD.ALL_USERS) {
                return http(base_url + "admin/users/" + methodparams, "GET", json);
            } else if (method == API_METHOD.UPDATE_USER) {
                return http(base_url + "admin/users/" + methodparams, "POST", json);
            } else if (method == API_METHOD.ADD_USER) {
                return http(base_url + "admin/users/" + methodparams, "POST", json);
            } else if (method == API_METHOD.DELETE_USER) {
                return http(base_url + "admin/users/" + methodparams, "DELETE", json);
            } else if (method == API_METHOD.ALL_GROUPS) {
                return http(base_url + "admin/groups/" + methodparams, "GET", json);
            } else if (method == API_METHOD.DELETE_GROUP) {
                return http(base_url + "admin/groups/" + methodparams, "DELETE", json);
            } else if (method == API_METHOD.ADD_GROUP) {
                return http(base_url + "admin/groups/" + methodparams, "POST", json);
            } else if (method == API_METHOD.UDPATE_GROUP) {
                return http(base_url + "admin/groups/" + methodparams, "POST", json);
            } else if (method == API_METHOD.GROUP_DEVICES) {
                return http(base_url + "admin/groups/devices/" + methodparams, "GET", json);
            } else if (method == API_METHOD.GROUP_DEVICES_FREE) {
                return http(base_url + "admin/groups/devices-free/" + methodparams, "GET", json);
            } else if (method == API_METHOD.GROUP_ASSOCIATE) {
                return http(base_url + "admin/groups/associate/" + methodparams, "POST", json);
            } else if (method == API_METHOD.GROUP_DIASASSOCIATE) {
              return http(base_url + "admin/groups/associate/" + methodparams, "DELETE", json);
            } else if (method == API_METHOD.ALL_DEVICES) {
              return http(base_url + "admin/devices" + methodparams, "GET", json);
            } else if (method == API_METHOD.DEVICE_DELETE) {
              return http(base_url + "admin/devices/" + methodparams, "DELETE", json);
            } else if (method == API_METHOD.DEVICE_UPDATE) {
              return http(base_url + "admin/devices/" + methodparams, "POST", json);
            } else if (method == API_METHOD.DEVICE_RESET_UPTIME) {
              return http(base_url + "admin/devices/reset/" + methodparams, "GET", json);
            } else if (method == API_METHOD.DEVICE_COMMAND) {
              return http(base_url + "admin/devices/command/" + methodparams, "POST", json);
            } else if (method == API_METHOD.CLIENT_DEVICE_REGISTER_V1) {
              return http(base_url + "client/devices/v1" + methodparams, "POST", json);
            } else if (method == API_METHOD.CLIENT_DEVICE_POLL_V1) {
              return http(base_url + "client/devices/v1/" + methodparams, "POST", json);
            } else if (method == API_METHOD.CLIENT_DEVICES_V1) {
              return http(base_url + "client/devices/v1" + methodparams, "GET", json);
            } else if (method == API_METHOD.CLIENT_CONNECT_V1) {
              return http(base_url + "client/devices/v1/connect/" + methodparams, "GET", json);
            } else if (method == API_METHOD.SYSTEM_BACKUP) {
              return http(base_url + "admin/system/backup" + methodparams, "GET", json);
            } else if (method == API_METHOD.SYSTEM_RESTORE) {
              return http(base_url + "admin/system/restore" + methodparams, "POST", json);
            } else if (method == API_METHOD.SYSTEM_BLACKLIST_ADD) {
              // These three branches ignore methodparams, so only the JSON body carries data.
              return http(base_url + "admin/system/blacklist", "POST", json); 
            } else if (method == API_METHOD.SYSTEM_BLACKLIST_UPDATE) {
              return http(base_url + "admin/system/blacklist/update", "POST", json);
            } else if (method == API_METHOD.SYSTEM_LICENSE) {
              return http(base_url + "admin/system/license", "POST", json);
            } else if (method == API_METHOD.SYSTEM_GET_DEVICE_BY) {
              return http(base_url + "admin/devices/by/" + methodparams, "GET", json);
            }
            return null;
        }

        //Effettua una chiamata http
        private static httpResponse http(string url, string method, string data) {
          // Every path below assigns httpstatus, so the caller never receives the default 0 of a
          // new object without it having been set.
          httpResponse http_response = new httpResponse();

          try {
              Logger.Add(LogLevel.DEBUG, "".PadLeft(100, '-'));
              Logger.Add(LogLevel.DEBUG, "URL " + url);
              Logger.Add(LogLevel.DEBUG, "METHOD " + method);
              Logger.Add(LogLevel.DEBUG, "USERNAME " + ConnectionManager.Username);
              // Only whether a password is set is logged, never its value.
              Logger.Add(LogLevel.DEBUG, "PASSWORD " + (String.IsNullOrEmpty(ConnectionManager.Password) ? "" : "********"));

              WebRequest request = WebRequest.Create(url);
              request.Method = method;
              request.Timeout = REQUEST_TIMEOUT;
              request.ContentType = "application/json";
              // Caching is disabled so that repeated status and list calls always reach the box
              // instead of reusing an earlier reply.
              request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
              // Credentials travel as two custom headers on every request, which is why
              // reassigning ConnectionManager between calls is enough to switch user.
              request.Headers.Add(VPNBOX.HEADER_USERNAME, ConnectionManager.Username);
              request.Headers.Add(VPNBOX.HEADER_PASSWORD, ConnectionManager.Password);
              // HttpWebRequest cannot send a body with GET, so passing parameters to a GET method
              // makes GetRequestStream throw, and the call ends as RESULT_HTTP_ERROR.
              if (data != null) {
                  //Mettere la request nel body
                  // The body must be written before GetResponse is called, because the request
                  // stream can no longer be opened after the request has been sent.
                  using (Stream stream = request.GetRequestStream()) {
                      // Disposing the writer flushes the text, in UTF-8 by default, and closes the
                      // request stream.
                      using (StreamWriter sw = new StreamWriter(stream)) {
                          sw.Write(data);
                      }
                  }
                  Logger.Add(LogLevel.DEBUG, "DATA" + data);
              }
              else {
                  Logger.Add(LogLevel.DEBUG, "DATA NULL");
              }


            // HttpWebRequest throws WebException from GetResponse for 4xx and 5xx replies, so
            // those reach the outer catch as RESULT_HTTP_ERROR, and only non-error statuses get to
            // the status check below.
            using (Stream sr = request.GetResponse().GetResponseStream()) {
                using (StreamReader reader = new StreamReader(sr)) {
                    try {
                        string responseFromServer = reader.ReadToEnd();
                        // The cast holds because an https URL makes WebRequest.Create return an
                        // HttpWebRequest.
                        HttpStatusCode phstat = ((HttpWebResponse)request.GetResponse()).StatusCode;

                        // Only exactly 200 counts as success, so a 201 or 204 becomes
                        // RESULT_HTTP_CODE_ERROR with response left null even though the body was
                        // read.
                        if (phstat == HttpStatusCode.OK) {
                            http_response.httpstatus = RESULT_OK;
                            http_response.response = responseFromServer;
                            Logger.Add(LogLevel.DEBUG, "HTTP OK");
                            Logger.Add(LogLevel.DEBUG, "RESPONSE: " + responseFromServer);
                        }
                        else {
                            http_response.httpstatus = RESULT_HTTP_CODE_ERROR;
                            http_response.error = "HTTP Error";
                            Logger.Add(LogLevel.DEBUG,"HTTP ERROR STATUS CODE "+phstat.ToString());
                        }
                    }
                    catch (Exception ex) {
                        // This handler covers failures while reading the body or the status after
                        // the connection has succeeded.
                        http_response.httpstatus = RESULT_ERROR_READING_RESPONSE;
                        http_response.error = ex.Message;

                        Logger.Add(LogLevel.ERROR, ex.Message, ex);
                    }
                }
            }
            } catch (Exception e) {
                // This handler covers URL creation, header setup, writing the body, connecting,
                // timeouts and the HTTP error statuses thrown by GetResponse, and error carries
                // the exception message.
                http_response.httpstatus = RESULT_HTTP_ERROR;
                http_response.error = e.Message;
                Logger.Add(LogLevel.ERROR, e.Message, e);
            }
            return http_response;
        }
    }
}
