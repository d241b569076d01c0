/*
 * Checks the display strings of a device found by discovery, built from a fixed nine-character
 * message followed by two stored CRC bytes, with fixed hardware address, firmware and mode.
 */
using System.Linq;
using System.Text;
using it.dratefen.discovery;
using Xunit;

namespace VpnCenterClient.Tests
{
    public class DiscoveryTests
    {
        static DiscoveredDevice Device(byte high, byte low)
        {
            // The last two bytes are the CRC stored after the nine message bytes; 0x29 then 0xB1
            // is accepted and the swapped order gives KO, so byte order matters.
            byte[] message = Encoding.ASCII.GetBytes("123456789").Concat(new[] { high, low }).ToArray();
            return new DiscoveredDevice { Message = message, HW = new byte[] { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E }, FW = 2, Extra = 15, Mode = 1, IP = "127.0.0.1" };
        }

        [Fact]
        public void DeviceFromMessageShowsItsCrcAndStrings()
        {
            DiscoveredDevice device = Device(0x29, 0xB1);

            Assert.Equal("OK", device.CRCCheckedString);
            Assert.Equal("00:1A:2B:3C:4D:5E", device.HWString);
            // FW and Extra are joined with a dot, 2 and 15 giving 2.15, and mode 1 reads DHCP.
            Assert.Equal("2.15", device.FWString);
            Assert.Equal("DHCP", device.ModeString);
            Assert.EndsWith(" ms", device.PingString);
        }

        [Fact]
        public void CrcStoredOtherwiseFails()
        {
            Assert.Equal("KO", Device(0xB1, 0x29).CRCCheckedString);
        }

        [Fact]
        public void UnknownModeAndUnansweredPing()
        {
            DiscoveredDevice device = Device(0x29, 0xB1);
            device.Mode = 7;
            // Mode 7 has no name and shows ??, and a device with no IP gets Different Subnet
            // instead of a time in ms.
            device.IP = null;

            Assert.Equal("??", device.ModeString);
            Assert.Equal("Different Subnet", device.PingString);
        }
    }
}
