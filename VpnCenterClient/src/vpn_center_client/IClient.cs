/*
 * Defines a client contract whose single member reports connection state as a boolean.
 */
using vpn_center.controls;
using vpn_center_client.controls;
using vpn_center_login;

namespace vpn_center_client
{
    public interface IClient
    {
        bool IsConnected();
    }
}
