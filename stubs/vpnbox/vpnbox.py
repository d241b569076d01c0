#!/usr/bin/env python3
# Stand-in for the VPN Box appliance. A small HTTPS server on localhost that does the box's work for
# every route ApiParser.Call maps, answering {"response": code, "data": ...} with the codes of
# VPNBOX's Return Codes, and holding users, groups, devices and settings in memory.
#   vpnbox.py --port N --cert C --key K --supervisor PW --device PW [--data FILE] [--mode 1|2]
#   vpnbox.py poll --port N --cert C --device PW --data FILE   (polls for the file's devices each minute)
# The licence is always refused. Passwords are stored as SHA-1 hex, as VPNBox.EncodePassword sends them.
import argparse, base64, datetime, hashlib, json, os, re, ssl, sys, threading, time, urllib.request
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

OK, ERROR, INVALID, AUTH, PERMISSION, NOT_FOUND = 0, 1, 2, 3, 4, 6
lock = threading.Lock()
state = {}


class Fail(Exception):
    pass


def sha1(text):
    return hashlib.sha1(text.encode()).hexdigest()


def now():
    return datetime.datetime.utcnow().strftime("%Y-%m-%d %H:%M:%S")


def need(body, *names):
    if any(body.get(n) is None for n in names):
        raise Fail(INVALID)
    return [body[n] for n in names]


def number(value):
    if not re.fullmatch(r"-?\d+", str(value)):
        raise Fail(INVALID)
    return int(value)


def device(id):
    if id not in state["devices"]:
        raise Fail(NOT_FOUND)
    return state["devices"][id]


def group(id):
    if id not in state["groups"]:
        raise Fail(NOT_FOUND)
    return id


def listing(devices):
    # The box answers an empty object, not an empty array, when there is nothing to list.
    out = [dict(d, groups=sum(1 for a in state["assoc"] if a[1] == d["id"])) for d in devices]
    return out or {}


def in_group(gid):
    return [state["devices"][d] for g, d in state["assoc"] if g == gid and d in state["devices"]]


def flat(record):
    return {k: (None if v is None else str(v)) for k, v in record.items() if not isinstance(v, dict)}


def next_id(table):
    return str(max([int(k) for k in table] + [0]) + 1)


def client_mode(user, body):
    s = state["settings"]
    return {"name": s["NAME"], "permission": user["permission"], "mode": s["MODE"], "version": "1.0-standin",
            "model": "VPN Box stand-in", "mac": "02:00:00:00:00:01", "datetime": now(),
            "server": "127.0.8.1", "vpn": user.get("vpn") or ""}


def config(user, body):
    for key in ("NAME", "MODE", "LAN", "IP", "DHCP", "NETMASK", "GW", "DNS"):
        if body.get(key) is not None:
            state["settings"][key] = body[key]
    return {}


def status(user, body):
    s = dict(state["settings"])
    s.update(LOAD="0.10", RAM="20%", BW="0", TEMP="40", CURRENT_IP=s["IP"], CURRENT_NETMASK=s["NETMASK"],
             DATETIME=now(), LICENSE_VALID="false", LICENSE_DEVICES="0", LICENSE_NAME="", LICENSE_EXPIRED="true",
             BLACKLIST=state["blacklist"])
    return s


def logging(user, body):
    return {str(i): line for i, line in enumerate(state["log"])}


def backup(user, body):
    saved = {k: v for k, v in state.items() if k != "log"}
    return {"backup": base64.b64encode(json.dumps(saved).encode()).decode()}


def restore(user, body):
    try:
        saved = json.loads(base64.b64decode(need(body, "backup")[0]))
        saved["users"], saved["devices"]
    except (ValueError, KeyError, TypeError):
        raise Fail(INVALID)
    state.update(saved)
    return {}


def blacklist(user, body):
    state["blacklist"] = ",".join("%s|%s" % (ip, mask) for ip, mask in body.items())
    return {}


def license(user, body):
    raise Fail(INVALID)


def user_out(u):
    g = u.get("group_id")
    return {"username": u["username"], "group_id": g, "group": state["groups"].get(str(g), ""),
            "permission": u["permission"], "vpn": u.get("vpn"), "ip": u.get("ip"), "netmask": u.get("netmask")}


def users(user, body):
    return [user_out(u) for u in state["users"].values()]


def user_fields(u, body):
    if body.get("password"):
        u["password"] = body["password"]
    if body.get("group") is not None:
        u["group_id"] = str(number(body["group"]))
    for key in ("ip", "netmask"):
        if body.get(key) is not None:
            u[key] = body[key]


def user_add(user, body):
    name, = need(body, "username", "password")[:1]
    if name in state["users"]:
        raise Fail(INVALID)
    u = {"username": name, "permission": "2", "vpn": "127.0.9.%d" % (len(state["users"]) + 1)}
    user_fields(u, body)
    state["users"][name] = u
    return {}


def user_update(user, body, name):
    if name not in state["users"]:
        raise Fail(NOT_FOUND)
    user_fields(state["users"][name], body)
    return {}


def user_delete(user, body, name):
    if state["users"].pop(name, None) is None:
        raise Fail(NOT_FOUND)
    return {}


def groups(user, body):
    return [{"id": int(k), "name": v} for k, v in state["groups"].items()]


def group_add(user, body):
    id = next_id(state["groups"])
    state["groups"][id] = need(body, "group")[0]
    return {"id": id}


def group_update(user, body, id):
    state["groups"][group(id)] = need(body, "group")[0]
    return {}


def group_delete(user, body, id):
    del state["groups"][group(id)]
    state["assoc"] = [a for a in state["assoc"] if a[0] != id]
    return {}


def group_devices(user, body, id):
    return listing(in_group(group(id)))


def group_free(user, body, id):
    taken = [d["id"] for d in in_group(group(id))]
    return listing([d for d in state["devices"].values() if d["id"] not in taken])


def associate(user, body, gid, did):
    pair = [group(gid), device(did)["id"]]
    if pair not in state["assoc"]:
        state["assoc"].append(pair)
    return {}


def disassociate(user, body, gid, did):
    if [gid, did] not in state["assoc"]:
        raise Fail(NOT_FOUND)
    state["assoc"].remove([gid, did])
    return {}


def devices_all(user, body):
    return listing(state["devices"].values())


def device_update(user, body, id):
    d = device(id)
    for key in ("status", "l2"):
        if body.get(key) is not None:
            d[key] = number(body[key])
    for key in ("tag", "ip", "netmask", "l2_start", "l2_end"):
        if key in body:
            d[key] = body[key]
    if d["status"] == 1 and not d.get("port"):
        # Configuring a device gives it its port and VPN address.
        d["port"] = str(1194 + int(id))
        d["vpn"] = "127.0.10.%d" % (int(id) % 250 + 1)
    return {}


def device_delete(user, body, id):
    del state["devices"][device(id)["id"]]
    state["assoc"] = [a for a in state["assoc"] if a[1] != id]
    return {}


def device_reset(user, body, id):
    device(id).update(conn_uptime=0, conn_recconnect_count=0, conn_last_reconnect=None)
    return {}


def device_command(user, body, id):
    cmd, code = need(body, "cmd", "code")
    device(id).setdefault("commands", []).append([cmd, code])
    return {}


def device_by(user, body, imei):
    for d in state["devices"].values():
        if d["imei"] == imei:
            return flat(d)
    raise Fail(NOT_FOUND)


def register(user, body):
    tag, mac, imei, ip, netmask = need(body, "tag", "mac", "imei", "ip", "netmask")
    for d in state["devices"].values():
        if d["mac"] == mac and d["imei"] == imei:
            return {"id": d["id"]}
    id = next_id(state["devices"])
    state["devices"][id] = {"id": id, "mac": mac, "imei": imei, "tag": tag, "seen": now(), "port": None, "ip": ip,
                            "netmask": netmask, "vpn": None, "status": 0, "up": False, "logged_user": None,
                            "mobile_sig_lvl": -2, "conn_uptime": 0, "conn_last_reconnect": None,
                            "conn_recconnect_count": 0, "io": None, "l2": 0, "l2_start": None, "l2_end": None,
                            "hwver": 0, "fwver": None, "prodname": None, "ethmode": 0}
    return {"id": id}


def poll(user, body, id):
    d = device(id)
    d["seen"], d["up"] = now(), True
    return flat(d)


def client_devices(user, body):
    return listing(in_group(user.get("group_id")))


def pem(kind, owner):
    blob = base64.encodebytes(hashlib.sha256((owner + os.urandom(16).hex()).encode()).digest() * 4).decode()
    return "-----BEGIN %s-----\n%s-----END %s-----\n" % (kind, blob, kind)


def connect(user, body, id):
    if id == "SINGLE-LAN":
        owner, inuse, logged = user["username"], False, ""
    else:
        d = device(id)
        if d not in in_group(user.get("group_id")):
            raise Fail(NOT_FOUND)
        owner, logged = "%s-%s" % (d["tag"], d["id"]), d.get("logged_user") or ""
        inuse = logged not in ("", user["username"])
        d["logged_user"] = user["username"]
    conf = ("client\ndev tun\nproto udp\nremote {SERVER} {PORT}\n# box port {SERVER_PORT}\n"
            "ca \"{PATH_CA}\"\ncert \"{PATH_CERT}\"\nkey \"{PATH_KEY}\"\nauth-user-pass \"{PATH_AUTHFILE}\"\nverb 3\n")
    b64 = lambda text: base64.b64encode(text.encode()).decode()
    return {"ca": b64(pem("CERTIFICATE", "ca")), "crt": b64(pem("CERTIFICATE", owner)),
            "key": b64(pem("PRIVATE KEY", owner)), "conf": b64(conf),
            "already_logged": "true" if inuse else "false", "logged_user": logged}


ROUTES = [
    ("GET", r"client/mode", None, client_mode),
    ("POST", r"admin/system", "1", config),
    ("GET", r"admin/system", "1", status),
    ("GET", r"admin/system/logging", "1", logging),
    ("GET", r"admin/system/backup", "1", backup),
    ("POST", r"admin/system/restore", "1", restore),
    ("POST", r"admin/system/blacklist(?:/update)?", "1", blacklist),
    ("POST", r"admin/system/license", "1", license),
    ("GET", r"admin/users/", "1", users),
    ("POST", r"admin/users/", "1", user_add),
    ("POST", r"admin/users/(.+)", "1", user_update),
    ("DELETE", r"admin/users/(.+)", "1", user_delete),
    ("GET", r"admin/groups/", "1", groups),
    ("POST", r"admin/groups/", "1", group_add),
    ("GET", r"admin/groups/devices/(\d+)", "1", group_devices),
    ("GET", r"admin/groups/devices-free/(\d+)", "1", group_free),
    ("POST", r"admin/groups/associate/(\d+)/(.+)", "1", associate),
    ("DELETE", r"admin/groups/associate/(\d+)/(.+)", "1", disassociate),
    ("POST", r"admin/groups/(\d+)", "1", group_update),
    ("DELETE", r"admin/groups/(\d+)", "1", group_delete),
    ("GET", r"admin/devices", "1", devices_all),
    ("GET", r"admin/devices/reset/(.+)", "1", device_reset),
    ("POST", r"admin/devices/command/(.+)", "1", device_command),
    ("GET", r"admin/devices/by/(.+)", "1", device_by),
    ("POST", r"admin/devices/(.+)", "1", device_update),
    ("DELETE", r"admin/devices/(.+)", "1", device_delete),
    ("POST", r"client/devices/v1", "3", register),
    ("POST", r"client/devices/v1/(.+)", "3", poll),
    ("GET", r"client/devices/v1", "2", client_devices),
    ("GET", r"client/devices/v1/connect/(.+)", "2", connect),
]


class Handler(BaseHTTPRequestHandler):
    def handle_any(self):
        path = self.path.split("?")[0].lstrip("/")
        for verb, pattern, permission, handler in ROUTES:
            match = re.fullmatch(pattern, path)
            if verb == self.command and match:
                break
        else:
            return self.send_error(404)
        length = int(self.headers.get("Content-Length") or 0)
        raw = self.rfile.read(length) if length else b""
        with lock:
            user = state["users"].get(self.headers.get("vpn-box-username") or "")
            try:
                body = json.loads(raw or b"{}")
                if not isinstance(body, dict):
                    raise Fail(INVALID)
                if user is None or user["password"] != sha1(self.headers.get("vpn-box-password") or ""):
                    raise Fail(AUTH)
                if permission is not None and user["permission"] != permission:
                    raise Fail(PERMISSION)
                answer = {"response": OK, "data": handler(user, body, *match.groups())}
            except ValueError:
                answer = {"response": INVALID, "data": {}}
            except Fail as failure:
                answer = {"response": failure.args[0], "data": {}}
            state["log"].append("%s %s %s /%s %d" % (now(), user and user["username"], self.command, path, answer["response"]))
        out = json.dumps(answer).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)

    do_GET = do_POST = do_DELETE = handle_any

    def log_message(self, *args):
        pass


def serve(args):
    data = json.load(open(args.data)) if args.data else {}
    state.update(settings={"NAME": "VPN Box", "MODE": "1", "LAN": "1", "DHCP": "0", "IP": "127.0.0.1",
                           "NETMASK": "255.0.0.0", "GW": "127.0.0.1", "DNS": "127.0.0.1"},
                 users={}, groups={}, devices={}, assoc=[], blacklist="", log=[])
    state["settings"].update(data.get("settings", {}))
    if args.mode:
        state["settings"]["MODE"] = args.mode
    state["users"] = {u["username"]: u for u in data.get("users", [])}
    state["users"]["supervisor"] = {"username": "supervisor", "password": sha1(args.supervisor), "permission": "1"}
    state["users"]["device"] = {"username": "device", "password": sha1(args.device), "permission": "3"}
    state["groups"] = data.get("groups", {})
    state["devices"] = {d["id"]: d for d in data.get("devices", [])}
    state["assoc"] = data.get("assoc", [])
    server = ThreadingHTTPServer(("localhost", args.port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(args.cert, args.key)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    print("VPN Box stand-in on https://localhost:%d" % args.port, flush=True)
    server.serve_forever()


def poll_forever(args):
    context = ssl.create_default_context(cafile=args.cert)
    ids = [d["id"] for d in json.load(open(args.data)).get("devices", [])]
    while True:
        for id in ids:
            request = urllib.request.Request("https://localhost:%d/client/devices/v1/%s" % (args.port, id), data=b"{}",
                                             headers={"vpn-box-username": "device", "vpn-box-password": args.device})
            try:
                urllib.request.urlopen(request, context=context).read()
            except OSError as error:
                print("poll %s: %s" % (id, error), file=sys.stderr)
        time.sleep(60)


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("action", nargs="?", default="serve", choices=["serve", "poll"])
    parser.add_argument("--port", type=int, default=8443)
    parser.add_argument("--cert", required=True)
    parser.add_argument("--key")
    parser.add_argument("--supervisor", default="supervisor")
    parser.add_argument("--device", default="device")
    parser.add_argument("--data")
    parser.add_argument("--mode")
    args = parser.parse_args()
    (poll_forever if args.action == "poll" else serve)(args)
