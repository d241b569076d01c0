#!/usr/bin/env bash
# Installs what is missing, builds the client and readies the stand-ins of stubs/, then:
#   bash run.sh test            builds and runs the tests
#   bash run.sh start [DEVICE]  starts the VPN Box stand-in with stubs/vpnbox/devices.json, polls for its
#                               devices each minute and starts the client (DEVICE: IMEI, MAC or id to
#                               connect to); VPNBOX_MODE=2 starts the box in single-LAN mode
set -euo pipefail
cd "$(dirname "$0")"
top=$PWD
build=$top/build
export MONO_IOMAP=all MONO_REGISTRY_PATH=$build/registry

missing=""
for package in mono-devel xvfb xauth ca-certificates-mono openssl; do
  dpkg -s $package >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

# The stand-in OpenVPN install folder, found through Mono's registry (Software\OpenVPN).
mkdir -p "$build/openvpn/bin" "$build/openvpn/config" "$build/openvpn/log" "$build/registry/LocalMachine/software/openvpn"
cc -o "$build/openvpn/bin/openvpn" stubs/openvpn/openvpn.c
printf '<values>\n<value name="" type="string">%s</value>\n</values>\n' "$build/openvpn" \
  > "$build/registry/LocalMachine/software/openvpn/values.xml"

# The box's certificate for localhost, trusted on this machine for Mono.
if [ ! -f "$build/vpnbox.crt" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
    -keyout "$build/vpnbox.key" -out "$build/vpnbox.crt" 2>/dev/null
fi
mkdir -p /usr/local/share/ca-certificates
if ! cmp -s "$build/vpnbox.crt" /usr/local/share/ca-certificates/vpnbox-standin.crt; then
  cp "$build/vpnbox.crt" /usr/local/share/ca-certificates/vpnbox-standin.crt
  update-ca-certificates >/dev/null && cert-sync --quiet /etc/ssl/certs/ca-certificates.crt
fi

case "${1:-}" in
  test)
    xvfb-run -a -s "-screen 0 1024x768x24" dotnet test tests/VpnCenterClient.Tests
    ;;
  start)
    dotnet build -v q VpnCenterClient
    box="--port 8443 --cert $build/vpnbox.crt --device device --data stubs/vpnbox/devices.json"
    python3 stubs/vpnbox/vpnbox.py $box --key "$build/vpnbox.key" --supervisor supervisor ${VPNBOX_MODE:+--mode $VPNBOX_MODE} &
    sleep 1
    python3 stubs/vpnbox/vpnbox.py poll $box &
    trap 'kill $(jobs -p) 2>/dev/null' EXIT
    client="mono VpnCenterClient/bin/Debug/net48/VpnCenterClient.exe ${2:-}"
    if [ -n "${DISPLAY:-}" ]; then $client; else xvfb-run -a -s "-screen 0 1024x768x24" $client; fi
    ;;
  *)
    echo "usage: bash run.sh test | start [DEVICE]" >&2
    exit 2
    ;;
esac
