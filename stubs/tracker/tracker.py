#!/usr/bin/env python3
"""Stand-in for a GH1x00 GPS tracker on its USB serial cable (no such device on these machines).

Runs behind socat on a pseudo-terminal (see run.sh) and answers the program's own line protocol
(GpsSerialPort.cs): one request line in, one reply line out, "OK [data]" or "ERR reason"
("BUSY" while the battery is being measured). Its state (IMEI, firmware version, battery, SIM
PIN/PUK, device-lock PIN with retries, four configurations, three track logs, clock) lives in
memory for as long as the process runs; the starting state comes from the arguments.
"""
import argparse
import datetime
import math
import os
import shlex
import sys
import time
import urllib.parse
import xml.etree.ElementTree as ET

HERE = os.path.dirname(os.path.abspath(__file__))
DEFAULT_CONFIG = os.path.join(HERE, "..", "..", "src", "GH1x00Configurator", "data", "DefaultConfiguration.xml")
TIME_FORMAT = "%Y-%m-%dT%H:%M:%S"


def parse_args(argv):
    p = argparse.ArgumentParser(description=__doc__)
    p.add_argument("--imei", default="352848020000001")
    p.add_argument("--version", default="1.5.2", help="firmware version")
    p.add_argument("--locked", action="store_true", help="start with the device locked by its PIN")
    p.add_argument("--lock-pin", default="1234", help="device-lock PIN")
    p.add_argument("--retries", type=int, default=3, help="device PIN tries left before the PRC is needed")
    p.add_argument("--prc", default="12345678", help="password recovery code (the device PUK)")
    p.add_argument("--sim", choices=["ready", "pin", "puk", "none"], default="ready", help="SIM state")
    p.add_argument("--sim-pin", default="5678", help="the SIM card's PIN")
    p.add_argument("--battery", default="0,85", help="battery status code (0-4) and level (0-100)")
    p.add_argument("--battery-busy", type=int, default=1, help="BUSY replies before each battery result")
    p.add_argument("--clock", default=None, help="device clock at start, UTC yyyy-mm-ddThh:mm:ss (default: 5 min slow)")
    p.add_argument("--points", default="40,120,3", help="points in the event, periodical and alarm logs")
    p.add_argument("--config", default=DEFAULT_CONFIG, help="configuration file the four configurations start from")
    p.add_argument("--delay", type=float, default=0.0, help="seconds to wait before each reply")
    p.add_argument("--answers", type=int, default=-1, help="stop answering after this many replies (-1: never)")
    return p.parse_args(argv)


def load_config(path):
    """[(type, number, code, [values])] from the program's DefaultConfiguration.xml."""
    if os.path.exists(path):
        messages = []
        for m in ET.parse(path).getroot().iter("Message"):
            values = [prm.get("Value", "") for prm in m.iter("Param")]
            messages.append([m.get("Type"), int(m.get("Number", "0")), m.get("Code", ""), values])
        return messages
    # Small fallback while the program's file is missing.
    return [["GeneralSettings", 0, "GEN", ["GH1x00", "0", "1", "60", ""]],
            ["GeoFenceParameters", 0, "GPS", ["1", "0", "0"]],
            ["GeoFence", 1, "ZONE1", ["1", "Home", "54.687200", "25.279700", "50", "5"]]]


def make_log(kind, count, now):
    """Generated points of one log; kind 0 = event, 1 = periodical, 2 = alarm."""
    points = []
    for i in range(count):
        t = now - datetime.timedelta(minutes=(count - i) * (5 if kind == 1 else 13))
        lat = 54.6872 + 0.002 * i * math.cos(i / 9.0)
        lon = 25.2797 + 0.003 * i * math.sin(i / 11.0)
        speed = (i * 7) % 90
        extra = {0: "1:%d;2:%d;" % (i % 2, i % 5), 1: "", 2: "9:1;"}[kind]
        hdop = "" if i % 17 == 16 else "%.1f" % (0.8 + (i % 4) * 0.3)
        points.append(",".join([t.strftime("%Y%m%d%H%M%S"), "%.6f" % lat, "%.6f" % lon,
                                str(110 + i % 30), str(speed), str((i * 23) % 360), str(4 + i % 8),
                                hdop, "1.2", "1.6", str(90 - i % 50), "1", str(10 + i % 20),
                                "%d %d" % (1101, 20001 + i % 3), "24601", str(i % 2), extra]))
    return points


class Tracker:
    def __init__(self, a):
        self.a = a
        self.locked = a.locked
        self.retries = a.retries
        self.sim = a.sim
        self.sim_retries = 3
        self.battery = a.battery.split(",")
        self.battery_wait = a.battery_busy
        start = (datetime.datetime.strptime(a.clock, TIME_FORMAT) if a.clock
                 else datetime.datetime.utcnow() - datetime.timedelta(minutes=5))
        self.clock_offset = start - datetime.datetime.utcnow()
        base = load_config(a.config)
        self.configs = [[[t, n, c, list(v)] for t, n, c, v in base] for _ in range(4)]
        general = self.find(0, "GeneralSettings", 0)
        if general is not None:
            while len(general[3]) < 5:
                general[3].append("")
            # The SIM PIN the device holds: right when the SIM is ready, stale otherwise.
            general[3][4] = a.sim_pin if self.sim == "ready" else ""
        now = self.clock()
        self.logs = [make_log(k, int(n), now) for k, n in enumerate(a.points.split(","))]

    def clock(self):
        return datetime.datetime.utcnow() + self.clock_offset

    def find(self, cfg, mtype, number):
        for m in self.configs[cfg]:
            if m[0] == mtype and m[1] == number:
                return m
        return None

    def answer(self, line):
        words = line.split(" ")
        cmd, args = words[0].upper(), words[1:]
        if cmd == "IMEI":
            return "OK " + self.a.imei
        if cmd == "VER":
            return "OK " + self.a.version
        if cmd == "BAT":
            if self.battery_wait > 0:
                self.battery_wait -= 1
                return "BUSY"
            self.battery_wait = self.a.battery_busy
            return "OK %s %s" % (self.battery[0], self.battery[1])
        if cmd == "SIM":
            return "OK " + {"ready": "READY", "pin": "PIN", "puk": "PUK", "none": "NOSIM"}[self.sim]
        if cmd == "LOCK":
            return "OK %d %d" % (1 if self.locked else 0, self.retries)
        if cmd == "PIN":
            if self.locked and self.retries <= 0:
                return "ERR BLOCKED"
            if args and args[0] == self.a.lock_pin:
                self.locked, self.retries = False, self.a.retries
                return "OK"
            self.retries = max(0, self.retries - 1)
            return "ERR PIN"
        if cmd == "PUK":
            if args and args[0] == self.a.prc:
                self.locked, self.retries = False, self.a.retries
                return "OK"
            return "ERR PUK"
        if self.locked:
            return "ERR LOCKED"
        if cmd == "CFG":
            return "OK " + "|".join(",".join(urllib.parse.quote(str(f), safe="")
                                             for f in [m[0], m[1], m[2]] + m[3])
                                    for m in self.configs[int(args[0])])
        if cmd == "SETCFG":
            cfg = int(args[0])
            for text in (args[1].split("|") if len(args) > 1 and args[1] else []):
                f = [urllib.parse.unquote(x) for x in text.split(",")]
                m = self.find(cfg, f[0], int(f[1]))
                if m is None:
                    m = [f[0], int(f[1]), f[2], []]
                    self.configs[cfg].append(m)
                m[3] = f[3:]
                if cfg == 0 and f[0] == "GeneralSettings" and len(m[3]) > 4:
                    self.try_sim_pin(m[3][4])
            return "OK"
        if cmd == "TIME":
            return "OK " + self.clock().strftime(TIME_FORMAT)
        if cmd == "SETTIME":
            self.clock_offset = datetime.datetime.strptime(args[0], TIME_FORMAT) - datetime.datetime.utcnow()
            return "OK"
        if cmd == "LOG":
            log = self.logs[int(args[0])]
            if len(args) == 1:
                return "OK %d" % len(log)
            start, count = int(args[1]), int(args[2])
            return "OK " + "|".join(log[start:start + count])
        if cmd == "DELLOG":
            self.logs[int(args[0])] = []
            return "OK"
        return "ERR UNKNOWN"

    def try_sim_pin(self, pin):
        """The device hands a newly sent SIM PIN to its SIM card."""
        if self.sim != "pin":
            return
        if pin == self.a.sim_pin:
            self.sim = "ready"
        else:
            self.sim_retries -= 1
            if self.sim_retries <= 0:
                self.sim = "puk"


def main():
    # run.sh hands its arguments over in TRACKER_ARGS (socat's EXEC cannot carry commas).
    tracker = Tracker(parse_args(sys.argv[1:] or shlex.split(os.environ.get("TRACKER_ARGS", ""))))
    answers = tracker.a.answers
    for raw in sys.stdin:
        line = raw.strip()
        if not line or answers == 0:
            continue
        answers -= 1
        try:
            reply = tracker.answer(line)
        except (IndexError, ValueError, KeyError):
            reply = "ERR BADREQUEST"
        if tracker.a.delay:
            time.sleep(tracker.a.delay)
        sys.stdout.write(reply + "\n")
        sys.stdout.flush()


if __name__ == "__main__":
    main()
