/*
 * Holds one discovered network device for data binding. It keeps the raw fields of a discovery
 * reply, builds display strings from them and checks the reply's trailing CRC. Reading PingString
 * sends a fresh ping, which updates Reachable and Roundtrip. HostName starts an asynchronous
 * reverse DNS lookup on first read and shows a placeholder until then; DNSCallback stores the
 * result and raises PropertyChanged so bound views refresh.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.ComponentModel;
using System.IO;
using it.dratefen.logger;
using System.Reflection;

namespace it.dratefen.discovery
{
    public class DiscoveredDevice : System.ComponentModel.INotifyPropertyChanged
    {
        public Int32 ID { get; set; }

        public long Roundtrip { get; set; }
        public Int32 FW { get; set; }
        public byte[] HW =  new byte[6];
        public String IP { get; set; }
        public Int32 Extra { get; set; }
        public Int32 Mode { get; set; }
        public string MachineID { get; set; }
        public byte[] Message { get; set; }
        
        public bool Reachable
        {
            get
            {
                return _reachable;
            }
        }
        /// <summary>
        /// Written only by Ping, so it stays false until a ping has been attempted and succeeded.
        /// </summary>
        bool _reachable;

        /// <summary>
        /// Null means no lookup has started yet; HostName and DNSCallback both write it.
        /// </summary>
        string _hostname;

        public bool CRCChecked
        {
            get
            {
                var  crc16 = new Crc16();

                // Message must be non-null and hold the data followed by two CRC bytes; every read
                // recomputes the CRC and writes a log entry.
                var last = Message.Length-1;

                // Controllo CRC si sensor node
                var mycrc = BitConverter.GetBytes( crc16.Calculate( Message, last - 1));

                // On a little-endian machine mycrc[1] is the high byte, so the high byte is
                // expected first, in Message[last - 1], and the low byte in Message[last].
                bool ret = (mycrc[1] == Message[last - 1]) && (mycrc[0] == Message[last]);

                Logger.Add(LogLevel.INFO, String.Format("CRC PASS {0}: {1}{2}",ret,Message[last - 1],Message[last]));

                return ret;
            }
        }

        public String ModeString
        {
            get
            {
                // Any Mode outside 0 to 2 shows as "??".
                switch (Mode)
                {
                    case 0: return "STATIC";
                    case 1: return "DHCP";
                    case 2: return "NA";
                    default: return "??";
                }
            }
        }

        public string Image
        {
            get
            {
                // Resolved against the entry assembly's folder with a backslash separator.
                return Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Resources\\DeviceIcon.png");
            }
        }

        public string HWString
        {
            get
            {
                // Six bytes become colon-separated hex pairs, e.g. 00:1A:2B:3C:4D:5E.
                return String.Join(":", HW.Select(z => z.ToString("X2")).ToArray());
            }
        }

        public string CRCCheckedString
        {
            get
            {
                if (!CRCChecked) return "KO"; return "OK";
            }
        }

        public string FWString
        {
            get
            {
                // FW 2 with Extra 5 gives "2.5".
                return String.Format("{0}.{1}",FW,Extra);
            }
        }

        public bool Ping()
        {
            try
            {
                System.Net.NetworkInformation.PingReply reply;
                // Send blocks until a reply or timeout; any exception, such as an unparsable IP,
                // counts as unreachable, and Roundtrip keeps its last successful value.
                using (var ping = new System.Net.NetworkInformation.Ping())
                {
                    reply = ping.Send(IP);
                }
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    _reachable = true;

                    Roundtrip = reply.RoundtripTime;
                    return true;
                }
                _reachable = false;
                return false;
            }
            catch (Exception)
            {
                _reachable = false;
                return false;
            }
        }

        public string PingString
        {
            get
            {
                // Every failed ping, whatever its cause, is shown as "Different Subnet".
                if (Ping())
                    return String.Format("{0} ms", Roundtrip);
                else
                    return "Different Subnet";
            }
        }

        public string HostName
        {
            get
            {
                if (_hostname == null)
                {
                    try
                    {
                        // Lanciamo la query per la reverse lookup async...
                        _hostname = "...";
                        Dns.BeginResolve(IP, DNSCallback, null);
                    }
                    catch
                    {
                        // A failed start is cached, so no lookup is ever retried.
                        _hostname = "Error";
                    }

                    return _hostname;
                }
                else
                    return _hostname;
            }
        }

        private void DNSCallback(IAsyncResult ar)
        {
            try
            {
                try
                {
                    // Runs on a thread-pool thread, so PropertyChanged is raised off the reader's
                    // thread.
                    _hostname = Dns.EndResolve(ar).HostName;
                }
                catch
                {
                    _hostname = "ERROR";
                }
            }
            catch (Exception ex)
            {
               _hostname = ex.Message;
            }

            // Chiamiamo il callback del changed util :)
            var handler = PropertyChanged;
            // The local copy keeps the handler from becoming null between this check and the call
            // if the last subscriber leaves.
            if (handler != null)
                handler(this,new PropertyChangedEventArgs("HostName"));
        }

        /// <summary>
        /// Ci si abbona quando si richiede il nome async
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
