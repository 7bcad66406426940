#!/usr/bin/env python3
"""Stand-in for a GPS receiver on a serial port. Run it on the far end of a pseudo-terminal whose
other end the program opens (see the README):

    socat pty,raw,echo=0,link=COM2 EXEC:"python3 gps.py --lat 39.83 --lon -98.58 --course 45 --speed 30"

Once a second it writes a $GPRMC and a $GPGGA sentence, with valid checksums, for a position that
starts where it is told and moves along the course at the speed (knots). What it writes goes to
standard output (the pseudo-terminal); a copy goes to standard error.
"""
import argparse
import datetime
import math
import sys
import time


def checksum(body):
    value = 0
    for c in body:
        value ^= ord(c)
    return "%02X" % value


def sentence(body):
    return "$%s*%s\r\n" % (body, checksum(body))


def dm(value, degree_digits, positive, negative):
    hemisphere = positive if value >= 0 else negative
    value = abs(value)
    degrees = int(value)
    minutes = (value - degrees) * 60
    return "%0*d%07.4f,%s" % (degree_digits, degrees, minutes, hemisphere)


def main():
    parser = argparse.ArgumentParser(description="GPS receiver stand-in")
    parser.add_argument("--lat", type=float, default=39.8333)
    parser.add_argument("--lon", type=float, default=-98.5833)
    parser.add_argument("--alt", type=float, default=457.0, help="metres")
    parser.add_argument("--course", type=float, default=90.0, help="degrees true")
    parser.add_argument("--speed", type=float, default=30.0, help="knots")
    args = parser.parse_args()
    lat, lon = args.lat, args.lon
    out = sys.stdout.buffer
    while True:
        now = datetime.datetime.utcnow()
        clock = now.strftime("%H%M%S.00")
        rmc = sentence("GPRMC,%s,A,%s,%s,%05.1f,%05.1f,%s,,,A" % (
            clock, dm(lat, 2, "N", "S"), dm(lon, 3, "E", "W"), args.speed, args.course, now.strftime("%d%m%y")))
        gga = sentence("GPGGA,%s,%s,%s,1,08,0.9,%.1f,M,-24.0,M,," % (
            clock, dm(lat, 2, "N", "S"), dm(lon, 3, "E", "W"), args.alt))
        for line in (rmc, gga):
            out.write(line.encode("ascii"))
            out.flush()
            sys.stderr.write(line)
            sys.stderr.flush()
        # One second at the speed, along the course; a knot is 1/60 of a degree of latitude per hour.
        distance = args.speed / 3600.0 / 60.0
        lat += distance * math.cos(math.radians(args.course))
        lon += distance * math.sin(math.radians(args.course)) / math.cos(math.radians(lat))
        time.sleep(1)


if __name__ == "__main__":
    main()
