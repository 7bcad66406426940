#!/usr/bin/env python3
"""Stand-in for an APRS-IS server, for running Balloon Finder without the Internet.

Listens on 127.0.0.1 (port on the command line, 14580 by default). Each client gets a "#" banner
at connect and a "#" comment line at least every 20 s. The "user CALL pass N [filter ...]" logon is
answered with "# logresp CALL verified|unverified, server STANDIN", verified when N is the APRS-IS
passcode of CALL. Packet lines a logged-on client sends go to the other logged-on clients, and the
lines of the file named with --feed (one packet a line) go to every client from its logon on, one
every --pause seconds. Every line received is printed.

    python3 stubs/aprsis/aprsis_server.py [--port 14580] [--feed packets.txt] [--pause 2]
"""
import argparse
import datetime
import socket
import threading
import time

SERVER_NAME = "STANDIN"
clients = []
clients_lock = threading.Lock()


def passcode(callsign):
    """The APRS-IS passcode: a 15-bit hash of the callsign without its SSID."""
    call = callsign.upper().split("-")[0]
    value = 0x73E2
    for i in range(0, len(call), 2):
        value ^= ord(call[i]) << 8
        if i + 1 < len(call):
            value ^= ord(call[i + 1])
    return value & 0x7FFF


class Client:
    def __init__(self, conn, address):
        self.conn = conn
        self.address = address
        self.callsign = None
        self.send_lock = threading.Lock()

    def send(self, line):
        try:
            with self.send_lock:
                self.conn.sendall((line + "\r\n").encode("latin-1", "replace"))
            return True
        except OSError:
            return False


def logon(client, line, feed, pause):
    words = line.split()
    call = words[1] if len(words) > 1 else ""
    given = words[words.index("pass") + 1] if "pass" in words[:-1] else ""
    verified = given.lstrip("-").isdigit() and int(given) == passcode(call)
    client.callsign = call.upper()
    print("logon from %s: %s (%s)" % (client.address[0], line, "verified" if verified else "unverified"), flush=True)
    client.send("# logresp %s %s, server %s" % (call, "verified" if verified else "unverified", SERVER_NAME))
    if feed:
        threading.Thread(target=feed_client, args=(client, feed, pause), daemon=True).start()


def feed_client(client, path, pause):
    with open(path, encoding="latin-1") as f:
        for line in f:
            line = line.rstrip("\r\n")
            if not line:
                continue
            time.sleep(pause)
            if client not in clients or not client.send(line):
                return
            print("fed to %s: %s" % (client.callsign, line), flush=True)


def handle(client, feed, pause):
    buffer = b""
    try:
        client.send("# aprsis stand-in 1.0")
        while True:
            data = client.conn.recv(4096)
            if not data:
                break
            buffer += data
            while b"\n" in buffer:
                raw, buffer = buffer.split(b"\n", 1)
                line = raw.decode("latin-1").strip("\r")
                if not line:
                    continue
                print("received from %s: %s" % (client.callsign or client.address[0], line), flush=True)
                if line.startswith("user ") and client.callsign is None:
                    logon(client, line, feed, pause)
                elif client.callsign is not None and not line.startswith("#"):
                    with clients_lock:
                        others = [c for c in clients if c is not client and c.callsign is not None]
                    for other in others:
                        other.send(line)
    except OSError:
        pass
    finally:
        with clients_lock:
            clients.remove(client)
        client.conn.close()
        print("disconnected: %s" % (client.callsign or client.address[0]), flush=True)


def keepalive():
    while True:
        time.sleep(15)
        with clients_lock:
            current = list(clients)
        for client in current:
            client.send("# %s %s" % (datetime.datetime.utcnow().strftime("%d %b %Y %H:%M:%S GMT"), SERVER_NAME))


def main():
    parser = argparse.ArgumentParser(description="APRS-IS server stand-in")
    parser.add_argument("--port", type=int, default=14580)
    parser.add_argument("--feed", help="file of packet lines to send to each logged-on client")
    parser.add_argument("--pause", type=float, default=2.0, help="seconds between fed lines")
    args = parser.parse_args()
    server = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(("127.0.0.1", args.port))
    server.listen()
    print("APRS-IS stand-in listening on 127.0.0.1:%d" % args.port, flush=True)
    threading.Thread(target=keepalive, daemon=True).start()
    while True:
        conn, address = server.accept()
        client = Client(conn, address)
        with clients_lock:
            clients.append(client)
        print("connected: %s" % address[0], flush=True)
        threading.Thread(target=handle, args=(client, args.feed, args.pause), daemon=True).start()


if __name__ == "__main__":
    main()
