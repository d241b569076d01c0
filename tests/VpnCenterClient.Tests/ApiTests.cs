/*
 * Checks the VPNBox API calls against a Box opened in each test: the test logs in with a role
 * through box.Login, calls VPNBox and checks what the box holds afterwards. The rest feeds JSON
 * straight to jsonResponse and LoadFragment to check how answers and error codes are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using it.dratefen.vpnbox.api;
using Xunit;

namespace VpnCenterClient.Tests
{
    public class ApiTests
    {
        /// <summary>
        /// An answer with httpstatus 0 and the given JSON as body, the status a successful
        /// ApiParser call returns in ClientModeIsRoutedToTheBox.
        /// </summary>
        static httpResponse Answer(string json)
        {
            return new httpResponse { httpstatus = 0, response = json };
        }

        [Fact]
        public void TestApiRunsThroughAgainstTheBox()
        {
            using (var box = new Box("dratefen", null))
            {
                box.Login("device", "device");
                VPNBox.Register("Registered", "356938035643809", "00:1A:2B:3C:4D:09", "127.0.30.0", "255.255.255.0");
                Environment.SetEnvironmentVariable("VPNBOX_HOST", box.Host);
                Environment.SetEnvironmentVariable("VPNBOX_PASSWORD", "dratefen");

                TestApi.Run();

                VPNBox.UsersList();
                VPNBox.GroupList();
                // After the run, the box holds no user test_user and no groups, and its name reads
                // TEST CONFG.
                Assert.DoesNotContain(VPNBox.Users, u => u.username == "test_user");
                Assert.Empty(VPNBox.Groups);
                VPNBox.Status();
                Assert.Equal("TEST CONFG", VPNBox.Name);
            }
        }

        [Fact]
        public void CallsOutsideTestApi()
        {
            using (var box = new Box(mode: "2"))
            {
                box.Login("device", "device");
                string id = VPNBox.Register("New", "356938035643810", "00:1A:2B:3C:4D:10", "127.0.31.0", "255.255.255.0");
                Assert.Equal("0", VPNBox.Polling(id));
                Assert.Equal("0", VPNBox.PollingIO(id, null));

                // box.Login switches the role for the calls that follow, here to supervisor for
                // the administrative ones.
                box.Login("supervisor", "supervisor");
                VPNBox.Init();
                VPNBox.DeviceUpdateConfiguration(id, "Renamed plant's router", "127.0.32.0", "255.255.255.0");
                VPNBox.DeviceCommand(id, "reboot", "1");
                VPNBox.DeviceUptimeReset("1");
                VPNBox.GetDeviceBy("356938035643810");
                Device renamed = VPNBox.Devices().Single(d => d.id == id);
                Assert.Equal(new[] { "Renamed plant's router", "127.0.32.0" }, new[] { renamed.tag, renamed.ip });
                // A device whose configuration was just changed reports IsConfiguring.
                Assert.True(renamed.IsConfiguring());
                // DeviceUptimeReset("1") puts device 1's conn_uptime back to 0.
                Assert.Equal(0, VPNBox.Devices().Single(d => d.id == "1").conn_uptime);

                // A backup taken before the delete brings the device back on restore, and the
                // restore call shows in the box's log.
                string backup = VPNBox.Backup();
                VPNBox.DeviceDelete(id);
                Assert.DoesNotContain(VPNBox.Devices(), d => d.id == id);
                VPNBox.Restore(backup);
                Assert.Contains(VPNBox.Devices(), d => d.id == id);
                Assert.Contains(VPNBox.Logging().Values, line => line.Contains("/admin/system/restore"));

                VPNBox.AddBlackList_test();
                VPNBox.AddLicense("A LICENCE");
                VPNBox.Status();
                Assert.Contains(VPNBox.Blacklist_test(), ip => ip.IP == "127.0.0.1" && ip.Netmask == "255.0.0.0");
                // After AddLicense("A LICENCE") and Status, the license reads as not valid and
                // expired.
                Assert.False(VPNBox.LICENSE_VALID);
                Assert.True(VPNBox.LICENSE_EXPIRED);

                box.Login("device", "device");
                // The device role sees the new tag through SLConfigPoll.
                Assert.Equal("Renamed plant's router", VPNBox.SLConfigPoll(id)["tag"]);
                box.Login("client", "client");
                Dictionary<string, string> connect = VPNBox.Connect("1");
                // The conf comes base64-encoded and still carries the {PATH_CA} placeholder, which
                // is filled in when the file is saved.
                Assert.Contains("{PATH_CA}", VPNBox.unBase64(connect["conf"]));
            }
        }

        [Fact]
        public void ClientModeIsRoutedToTheBox()
        {
            using (var box = new Box())
            {
                box.Login("client", "client");
                httpResponse mode = ApiParser.Call(API_METHOD.CLIENT_MODE);
                Assert.Equal(0, mode.httpstatus);
                // The mode sits under "data" in the answer; the default box answers 1.
                Assert.Equal("1", VPNBox.LoadFragment<Dictionary<string, string>>("data", mode.response)["mode"]);
            }
        }

        [Theory]
        [InlineData(1, "General execution error [1]")]
        [InlineData(2, "Error, invalid data sent [2]")]
        [InlineData(3, "Error, authentication fail [3]")]
        [InlineData(4, "Error, insufficient permission [4]")]
        [InlineData(5, "Error, database error [5]")]
        [InlineData(6, "Error, record not found [6]")]
        [InlineData(7, "Execution error [7]")]
        public void ResponseCodesBecomeErrors(int code, string message)
        {
            // Each response code from 1 to 7 turns into an Exception whose message ends in the
            // code in brackets.
            Exception e = Assert.Throws<Exception>(() => VPNBox.jsonResponse<apiGeneric>(Answer("{\"response\": " + code + ", \"data\": {}}")));
            Assert.Equal(message, e.Message);
        }

        [Fact]
        public void LoadFragmentFindsAPropertyWhateverItsCase()
        {
            // The property is found whatever its case, a missing one gives the type's default,
            // here 0, and cut-off JSON throws with "(JSON)" in the message.
            Assert.Equal(4, VPNBox.LoadFragment<int>("Response", "{\"data\": {\"x\": 1}, \"RESPONSE\": 4}"));
            Assert.Equal(0, VPNBox.LoadFragment<int>("response", "{\"data\": 1}"));
            Exception e = Assert.Throws<Exception>(() => VPNBox.LoadFragment<int>("response", "{\"response\": "));
            Assert.Equal("Communication error with the server (JSON)", e.Message);
        }

        [Fact]
        public void EmptyListsAnswerAnEmptyObject()
        {
            // A box with no data file gives an empty device list.
            using (var box = new Box(data: null))
            {
                box.Login("supervisor", "supervisor");
                Assert.Empty(VPNBox.Devices());
            }
        }
    }
}
