/*
 * Runs an end-to-end sequence against a live box. It logs in as supervisor from environment
 * variables, reads status and writes a configuration, creates a user and a group, and exercises
 * the group and device calls on the first registered device. It then repeats a client call as the
 * new user, switches back, and deletes the group and user. The order matters: the id from GroupAdd
 * feeds the later group calls, and cleanup runs only at the end, so any exception part way through
 * leaves the test user or group on the box.
 */
using it.dratefen.vpnbox.api;
using System;
using System.Collections.Generic;

namespace it.dratefen.vpnbox.api {
    /// <summary>
    /// The box is named by the settings VPNBOX_HOST (address and port) and VPNBOX_PASSWORD (the
    /// supervisor's password, which Config below sets to "dratefen").
    /// </summary>
    class TestApi {
        public static void Run() {

            ConnectionManager.Host = Environment.GetEnvironmentVariable("VPNBOX_HOST");
            ConnectionManager.Username = "supervisor";
            ConnectionManager.Password = Environment.GetEnvironmentVariable("VPNBOX_PASSWORD");

            VPNBox.Init();

            VPNBox.Status();

            VPNBox.Config("TEST CONFG", 1, true, "dratefen", "device", true, "192.168.128.1", "192.168.128.2", "192.168.128.3", "0.0.0.0");

            VPNBox.UsersList();
            VPNBox.GroupList();
            VPNBox.UsersAdd("test_user", "test_password", 0, "127.0.0.1", "0.0.0.0");
            VPNBox.UpdateUser("test_user", "test_user", 1, "127.0.0.1", "0.0.0.0");

            List<Device> devices = VPNBox.Devices();

            // This is thrown after the user has been added, so a box with no devices keeps
            // test_user.
            if (devices.Count == 0) {
                throw new Exception("NESSUN DEVICE REGISTRATO");
            }
            String deviceid = devices[0].id;

            int idgroup = VPNBox.GroupAdd("test_group");
            VPNBox.GroupUpdate(idgroup, "test_group_changed");
            VPNBox.GroupDevices(idgroup);
            VPNBox.GroupFreeDevices(idgroup);
            VPNBox.GroupAssociate(idgroup, deviceid);
            // Disassociation takes group and device as one "group/device" path segment, unlike
            // GroupAssociate, which receives them as two arguments.
            VPNBox.GroupDisassociate(idgroup + "/" + deviceid);

            VPNBox.DeviceStatusUpdate(deviceid, 0);

            // ConnectionManager is static, so this switches the identity for every later request
            // until it is reset below.
            ConnectionManager.Username = "test_user";
            ConnectionManager.Password = "test_user";
            VPNBox.ClientDevices();

            // The supervisor credentials are restored so that the cleanup calls run with the same
            // identity that created the group and user.
            ConnectionManager.Host = Environment.GetEnvironmentVariable("VPNBOX_HOST");
            ConnectionManager.Username = "supervisor";
            ConnectionManager.Password = Environment.GetEnvironmentVariable("VPNBOX_PASSWORD");

            
            VPNBox.GroupDelete(idgroup);            
            VPNBox.UsersDelete("test_user");

        }
    }
}
