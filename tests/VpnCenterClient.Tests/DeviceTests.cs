/*
 * Pins how a device record turns its raw fields into the texts, colours and flags the program
 * shows. Time-dependent checks go through Seen, which sets the list's private last-refresh time to
 * now by reflection and backdates the device's seen stamp from it, so online status depends only
 * on the offset given. The mode test changes the static P2P flag and sets it back afterwards,
 * which holds up only because the assembly runs its tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using it.dratefen.vpnbox.api;
using Xunit;

namespace VpnCenterClient.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// Reflection handle to VPNBox's private static last-refresh time; if that field is renamed
        /// this is null and every test using Seen fails with a null reference.
        /// </summary>
        static readonly FieldInfo LastCheck = typeof(VPNBox).GetField("_lastcheck", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// A device seen the given seconds before the last refresh of the list.
        /// </summary>
        static Device Seen(int secondsBefore)
        {
            DateTime refresh = DateTime.Now;
            // Setting the refresh time to now lets the offset, not the wall clock, decide whether
            // the device counts as online.
            LastCheck.SetValue(null, refresh);
            // The stamp is written in UTC with this exact pattern, so Device must read it that way
            // against the refresh time; Seen(170) gives a stamp 2 minutes 50 seconds before the
            // refresh.
            return new Device { seen = refresh.AddSeconds(-secondsBefore).ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss") };
        }

        [Theory]
        [InlineData(0, "NEW")]
        [InlineData(1, "CONFIGURING...")]
        [InlineData(2, "CONFIGURED")]
        [InlineData(3, "DISABLED")]
        [InlineData(9, "UNKNOWN")]
        public void StatusNames(int status, string expected)
        {
            // Codes 0 to 3 have names; any other code, such as 9, falls to UNKNOWN.
            Assert.Equal(expected, new Device { status = status }.Status());
        }

        [Fact]
        public void OnlineWithinThreeMinutesOfTheRefresh()
        {
            // 170 seconds is inside the three-minute window and 200 outside it; a seen text that
            // is not a date counts as offline, and an offline device is drawn red.
            Assert.True(Seen(170).Online());
            Assert.False(Seen(200).Online());
            Assert.False(new Device { seen = "never" }.Online());
            Assert.Equal(Color.Red, Seen(200).ForeColor());
        }

        [Theory]
        [InlineData(-2, "-")]
        [InlineData(-1, "UNSUPPORTED")]
        [InlineData(98, "NOT REG")]
        [InlineData(99, "NO MODEM")]
        [InlineData(5, "5/7")]
        public void SignalOfAnOnlineDevice(int level, string expected)
        {
            // Seen(0) keeps the device online, which the signal text needs; -2 shows a dash, -1,
            // 98 and 99 are fixed codes, and a plain level is shown out of 7, so 5 gives 5/7.
            Device device = Seen(0);
            device.mobile_sig_lvl = level;
            Assert.Equal(expected, device.Signal());
        }

        [Fact]
        public void OfflineDeviceShowsNoSignalNorUptime()
        {
            // Ten minutes before the refresh is offline, and then signal and uptime both give a
            // dash whatever the fields hold.
            Device device = Seen(600);
            device.mobile_sig_lvl = 5;
            Assert.Equal("-", device.Signal());
            Assert.Equal("-", device.Uptime());
        }

        [Theory]
        [InlineData(1500, null, "Last never , N 3 (up 01:01:00)")]
        [InlineData(1440, null, "Last never , N 3 (up 00:00)")]
        [InlineData(61, "2026-12-01 08:00:00", "N 3 (up 01:01)")]
        public void UptimePutsWholeDaysInFront(int minutes, string reconnect, string expected)
        {
            // Uptime is in minutes: 1500 is one day and one hour, shown as 01:01:00 with the day
            // in front, while 61 gives 01:01. A null reconnect time adds the Last never prefix,
            // and EndsWith leaves the prefix of the dated case unchecked; N is followed by the
            // reconnect count.
            Device device = Seen(0);
            device.conn_uptime = minutes;
            device.conn_last_reconnect = reconnect;
            device.conn_recconnect_count = 3;
            Assert.EndsWith(expected, device.Uptime());
        }

        [Theory]
        [InlineData(true, "1195", 0, "Port: 1195 network 127.0.20.0/255.255.255.0 (VPN 127.0.10.2)")]
        [InlineData(true, "1195", 1, "Port: 1195 network 127.0.20.0/255.255.255.0 - LAYER 2")]
        [InlineData(true, null, 0, "NO CONFIGURATION")]
        [InlineData(false, null, 0, "Network 127.0.20.0/255.255.255.0 (VPN 127.0.10.2)")]
        public void ConfigurationFollowsTheMode(bool p2p, string port, int l2, string expected)
        {
            // With P2P a port is required and shown, and l2 set to 1 replaces the VPN address with
            // LAYER 2; without P2P no port is needed. A device with no addresses gives NO
            // CONFIGURATION in either mode.
            VPNBox.P2P = p2p;
            try
            {
                var device = new Device { port = port, l2 = l2, ip = "127.0.20.0", netmask = "255.255.255.0", vpn = "127.0.10.2" };
                Assert.Equal(expected, device.Configuration());
                Assert.Equal("NO CONFIGURATION", new Device().Configuration());
            }
            finally
            {
                // Put back in finally because P2P is static and the other cases expect it true.
                VPNBox.P2P = true;
            }
        }

        [Fact]
        public void AlarmReadsTheFirstAlarmInput()
        {
            // No io table gives NP and a table without an alarm input gives NA, both grey and not
            // alarmed; DI2 configured as alarm (cfg 1) and active turns the device red with icon
            // 1, while DO1 with cfg 10 does not count as an alarm input.
            var none = new Device();
            var noAlarm = new Device { io = new Dictionary<string, io> { { "DI1", new io { cfg = 0, sts = 1 } } } };
            var alarm = new Device { io = new Dictionary<string, io> { { "DO1", new io { cfg = 10, sts = 0 } }, { "DI2", new io { cfg = 1, sts = 1 } } } };

            Assert.Equal(new object[] { -1, "NP", Color.Gray, false }, new object[] { none.AlarmIcon, none.AlarmLabel, none.AlarmColor, none.Alarm });
            Assert.Equal(new object[] { -1, "NA", Color.Gray, false }, new object[] { noAlarm.AlarmIcon, noAlarm.AlarmLabel, noAlarm.AlarmColor, noAlarm.Alarm });
            Assert.Equal(new object[] { 1, "ON", Color.Red, true }, new object[] { alarm.AlarmIcon, alarm.AlarmLabel, alarm.AlarmColor, alarm.Alarm });
        }

        [Theory]
        [InlineData(0, 0, "OFF", "DI1 INPUT", false)]
        [InlineData(1, 1, "ON", "DI1 ALARM", true)]
        [InlineData(2, 12, "-", "DI1 VPN STATUS", false)]
        [InlineData(5, 50, "?", "DI1 ?", false)]
        public void IoStatesAndConfigurations(int sts, int cfg, string text, string name, bool active)
        {
            // Status 0 and 1 read OFF and ON, 2 a dash and other values a question mark;
            // configurations 0, 1 and 12 name the input while 50 gives ?, and among these cases
            // only status 1 counts as active.
            var entry = new io { sts = sts, cfg = cfg };
            Assert.Equal(text, entry.STSToString());
            Assert.Equal(name, entry.CFGToString("DI1"));
            Assert.Equal(active, entry.STS());
        }
    }
}
