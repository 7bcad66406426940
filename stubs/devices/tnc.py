#!/usr/bin/env python3
"""Stand-in for a TNC on a serial port. Run it on the far end of a pseudo-terminal whose other end
the program opens (see the README):

    socat pty,raw,echo=0,link=COM1 EXEC:"python3 tnc.py --mode kiss --feed packets.txt"

It sends the monitor lines of the --feed file ("SRC>DEST,PATH:payload", one a line, a "*" after a
digipeater that repeated it), one every --pause seconds: in terminal mode as text lines, in KISS
mode as KISS-framed AX.25 UI frames. Everything the program writes to it is printed on standard
error: KISS frames decoded back to monitor lines, other bytes as text with control bytes in hex,
so the TNC set-up sequence and the beacons can be read.
"""
import argparse
import os
import sys
import threading
import time

FEND, FESC, TFEND, TFESC = 0xC0, 0xDB, 0xDC, 0xDD


def encode_address(text, last):
    repeated = text.endswith("*")
    call, _, ssid = text.rstrip("*").upper().partition("-")
    field = bytes((ord(c) << 1) for c in call.ljust(6)[:6])
    byte = 0x60 | ((int(ssid or 0) & 0x0F) << 1) | (0x80 if repeated else 0) | (1 if last else 0)
    return field + bytes([byte])


def encode_frame(line):
    """A monitor line as a KISS frame holding an AX.25 UI frame."""
    header, _, payload = line.partition(":")
    source, _, path = header.partition(">")
    addresses = [path.split(",")[0], source] + [p for p in path.split(",")[1:] if p]
    frame = b"".join(encode_address(a, i == len(addresses) - 1) for i, a in enumerate(addresses))
    frame += bytes([0x03, 0xF0]) + payload.encode("latin-1")
    escaped = frame.replace(bytes([FESC]), bytes([FESC, TFESC])).replace(bytes([FEND]), bytes([FESC, TFEND]))
    return bytes([FEND, 0x00]) + escaped + bytes([FEND])


def decode_frame(frame):
    """A KISS frame body (port/command byte first) back to a monitor line, or None."""
    data = bytearray()
    i = 1
    while i < len(frame):
        if frame[i] == FESC and i + 1 < len(frame):
            data.append(FEND if frame[i + 1] == TFEND else FESC)
            i += 2
        else:
            data.append(frame[i])
            i += 1
    addresses, i = [], 0
    while i + 7 <= len(data):
        call = "".join(chr(b >> 1) for b in data[i:i + 6]).strip()
        ssid = (data[i + 6] >> 1) & 0x0F
        text = call + ("-%d" % ssid if ssid else "") + ("*" if len(addresses) >= 2 and data[i + 6] & 0x80 else "")
        addresses.append(text)
        i += 7
        if data[i - 1] & 1:
            break
    if len(addresses) < 2 or data[i:i + 2] != b"\x03\xf0":
        return None
    path = ",".join([addresses[0]] + addresses[2:])
    return "%s>%s:%s" % (addresses[1], path, data[i + 2:].decode("latin-1").rstrip("\r\n"))


def show(raw):
    return "".join(chr(b) if 32 <= b < 127 else "<%02X>" % b for b in raw)


def print_received(source):
    """Prints what the program writes: KISS frames decoded, other bytes as text."""
    pending = bytearray()
    in_frame = False
    while True:
        chunk = os.read(source, 4096)
        if not chunk:
            return
        for b in chunk:
            if b == FEND:
                if in_frame and pending:
                    line = decode_frame(bytes(pending))
                    sys.stderr.write("program sent KISS frame: %s\n" % (line or show(pending)))
                elif pending:
                    sys.stderr.write("program sent: %s\n" % show(pending))
                pending = bytearray()
                in_frame = True
            elif b == 0x0D and not in_frame:
                sys.stderr.write("program sent: %s<0D>\n" % show(pending))
                pending = bytearray()
            else:
                pending.append(b)
        if pending and not in_frame and pending[-1:] in (b"\x03", b"\x1b"):
            sys.stderr.write("program sent: %s\n" % show(pending))
            pending = bytearray()
        sys.stderr.flush()


def main():
    parser = argparse.ArgumentParser(description="TNC stand-in")
    parser.add_argument("--mode", choices=["term", "kiss"], default="term")
    parser.add_argument("--feed", help="file of monitor lines to send")
    parser.add_argument("--pause", type=float, default=2.0, help="seconds between lines")
    args = parser.parse_args()
    threading.Thread(target=print_received, args=(sys.stdin.fileno(),), daemon=True).start()
    out = sys.stdout.buffer
    lines = []
    if args.feed:
        with open(args.feed, encoding="latin-1") as f:
            lines = [l.rstrip("\r\n") for l in f if l.strip()]
    for line in lines:
        time.sleep(args.pause)
        out.write(encode_frame(line) if args.mode == "kiss" else (line + "\r\n").encode("latin-1"))
        out.flush()
        sys.stderr.write("sent %s: %s\n" % (args.mode, line))
        sys.stderr.flush()
    while True:
        time.sleep(3600)


if __name__ == "__main__":
    main()
