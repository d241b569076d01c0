/*
 * Exercises the PTP helpers that write OpenVPN client files from a dictionary of base64 texts: a
 * temporary set named after the logged-in user under the system temp folder, and a user set named
 * after the device tag in a chosen folder. Each folder test works in its own new temporary
 * directory, and the temporary-set test removes its files at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using it.dratefen.vpnbox.api;
using vpn_center_client;
using ConnectionManager = it.dratefen.vpnbox.api.ConnectionManager;
using Xunit;

namespace VpnCenterClient.Tests
{
    public class PtpTests
    {
        /// <summary>
        /// Values are base64 texts for the helpers to decode; the conf template holds each
        /// placeholder, so the test can see every substitution.
        /// </summary>
        static readonly Dictionary<string, string> Config = new Dictionary<string, string>
        {
            { "ca", VPNBox.Base64("CA") }, { "crt", VPNBox.Base64("CRT") }, { "key", VPNBox.Base64("KEY") },
            { "conf", VPNBox.Base64("remote {SERVER} {PORT} {SERVER_PORT}\nca {PATH_CA}\ncert {PATH_CERT}\nkey {PATH_KEY}\nauth {PATH_AUTHFILE}") }
        };

        static string Folder()
        {
            // A new GUID-named folder per call keeps the tests from seeing each other's files.
            string folder = Path.Combine(Path.GetTempPath(), "ptp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void SaveConfigFillsThePlaceholders()
        {
            // The host is only written into the file; nothing connects to port 9.
            ConnectionManager.Host = "localhost:9";
            ConnectionManager.Username = "someone";
            ConnectionManager.Password = "secret";

            // SERVER becomes the host and both PORT and SERVER_PORT become the device port 1200,
            // while each path points into temp/svc, named after the user and joined with a forward
            // slash.
            string conf = File.ReadAllText(PTP.SaveTempConfig(new Device { port = "1200" }, Config));
            string temp = Path.Combine(Path.GetTempPath(), "svc");

            Assert.Equal(String.Format("remote localhost:9 1200 1200\nca {0}/someone_ca.crt\ncert {0}/someone.crt\nkey {0}/someone.key\nauth {0}/someone.auth", temp), conf);
            // The auth file holds username and password on two lines, and the key file holds the
            // decoded text.
            Assert.Equal("someone\nsecret", File.ReadAllText(Path.Combine(temp, "someone.auth")));
            Assert.Equal("KEY", File.ReadAllText(Path.Combine(temp, "someone.key")));
            PTP.CleanTempConfig("someone");
        }

        [Fact]
        public void NamesLeavingTheFolderAreRefused()
        {
            string folder = Folder();
            // A tag with .. would put the file outside the folder, so the save throws and nothing
            // is written there.
            Assert.Throws<ArgumentException>(() => PTP.SaveUserConfig(new Device { tag = "../escaped" }, Config, folder));
            Assert.False(File.Exists(Path.Combine(folder, "../escaped.ovpn")));
        }

        [Fact]
        public void CleanRemovesExactlyTheSavedFiles()
        {
            string folder = Folder();
            File.WriteAllText(Path.Combine(folder, "Plant.txt"), "kept");
            PTP.SaveUserConfig(new Device { tag = "Plant" }, Config, folder);
            // The Plant.txt written beforehand plus the five files written by the save.
            Assert.Equal(6, Directory.GetFiles(folder).Length);

            // Clean takes the base path without extension and has to leave Plant.txt, which shares
            // the name but was not written by the save.
            PTP.CleanOpenVPNConfig(Path.Combine(folder, "Plant"));

            Assert.Equal(new[] { Path.Combine(folder, "Plant.txt") }, Directory.GetFiles(folder));
        }
    }
}
