#!/usr/bin/env python3
# A stand-in for a temperature recorder device on a serial line (plain recorder, handheld reader,
# express handheld, LCM recorders device or printer), for machines that have no such device.
# Written from what 002_ElneRix sends and reads (see shared/gaps/ElneRix.md sections 2 and 5 and
# notes/WIRE.md). It talks over stdin/stdout (run it behind socat, see start.sh), holds the state
# of the device loaded from a JSON data file in per-recorder memory images, answers every request
# from that state and changes it on every write.
#
# Usage: recorder.py DATAFILE [--state FILE]
#   --state FILE   after start and after every state-changing write, dump the state as JSON to FILE
#   RECORDER_DEBUG=1 in the environment logs every frame to stderr.
# A data file may list "silent" requests, each as hex of its op and the start of its data (e.g.
# "0700a0", the read of 0x00A0): the first request matching an entry is left unanswered, once per entry.
import datetime
import json
import os
import select
import sys

DEBUG = bool(os.environ.get("RECORDER_DEBUG"))
EPOCH = datetime.datetime(1970, 1, 1)


def log(msg):
    if DEBUG:
        sys.stderr.write(msg + "\n")
        sys.stderr.flush()


def crc8(value):
    crc = value & 0xFF
    for _ in range(8):
        crc = ((crc << 1) ^ 0x07) & 0xFF if crc & 0x80 else (crc << 1) & 0xFF
    return crc


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0x8408 if crc & 1 else crc >> 1
    return crc


def bcd(n):
    return (n // 10) * 16 + n % 10


def unbcd(b):
    return (b >> 4) * 10 + (b & 0x0F)


def s8(v):
    return int(max(-128, min(127, v))) & 0xFF


def signed(b):
    return b - 256 if b > 127 else b


def parse_date(text):
    if not text:
        return None
    return datetime.datetime.fromisoformat(str(text).replace("T", " "))


def date6(d):
    return bytes(6) if d is None else bytes([d.year - 2000, d.month, d.day, d.hour, d.minute, d.second])


def undate(b):
    try:
        return datetime.datetime(2000 + b[0], b[1], b[2], b[3], b[4], b[5] if len(b) > 5 else 0).isoformat(" ")
    except ValueError:
        return None


def serial_bcd(serial):
    s = str(serial).rjust(10, "0")[-10:]
    return bytes(bcd(int(s[i:i + 2])) for i in range(0, 10, 2))


def serial_str(b):
    s = "".join("%d%d" % (x >> 4, x & 0x0F) for x in b)
    return s.lstrip("0") or "0"


def cstring(text, size):
    raw = str(text or "").encode("ascii", "replace")[:size - 1]
    return raw + bytes(size - len(raw))


def encode_samples(values):
    """Inverse of 002's BytesToSamplesConverter: 3 bytes carry 2 samples (°F, 1/16 steps)."""
    def raw(v):
        if v >= 128:                       # high range: 128 + 4*(r + 124), r in [-124, -80)
            v = (v - 128) / 4.0 - 124
        n = int(round((v + 128 if v < 0 else v) * 16))
        return min(n, 2047), v < 0
    out = bytearray()
    for i in range(0, len(values), 2):
        n1, neg1 = raw(values[i])
        n2, neg2 = raw(values[i + 1]) if i + 1 < len(values) else (0, False)
        x = n1 & 0xFF
        y = ((n1 >> 8) & 0x07) | (0x08 if neg1 else 0) | ((n2 & 0x0F) << 4)
        z = (n2 >> 4) | (0x80 if neg2 else 0)
        out += bytes([x, y, z])
    return bytes(out)


class Recorder:
    """One recorder: a memory image laid out as the memory map of ElneRix.md 5.8."""

    def __init__(self, cfg, size):
        self.mem = bytearray(size)
        self.trip = cfg.get("trip")
        last = cfg.get("samples", [39.2])[-1:] or [39.2]
        self.current_c = cfg.get("current_temp_c", round((last[0] - 32) * 5 / 9, 2))   # op 0x12, °C
        if self.trip:
            self.build_trip(self.trip)
        else:
            self.build(cfg)

    @property
    def max_address(self):
        return self.mem[0xA7] * 256 + self.mem[0xA8]

    def put(self, addr, data):
        for i, b in enumerate(data):
            if 0 <= addr + i < len(self.mem):
                self.mem[addr + i] = b & 0xFF

    def get(self, addr, n):
        return bytes(self.mem[a] if a < len(self.mem) else 0xFF for a in range(addr, addr + n))

    def build(self, c):
        m = len(self.mem) - 1
        self.put(0xA7, [m >> 8, m & 0xFF])
        rng = c.get("ranges", {})
        samples = [float(v) for v in c.get("samples", [])]
        after = int(c.get("after_stop", 0))
        trip = samples[:len(samples) - after] if after else samples
        ser = serial_bcd(c.get("serial", "0"))
        reusable = 1 if c.get("reusable") else 0
        self.put(0x02, ser + bytes([reusable]))
        self.put(0x08, crc16(ser + bytes([reusable])).to_bytes(2, "little"))
        strings = c.get("strings", {})
        self.put(0x2A, cstring(strings.get("inspector"), 21))
        self.put(0x40, cstring(strings.get("po"), 41))
        self.put(0x6A, cstring(strings.get("door"), 21))
        stats = [max(trip), sum(trip) / len(trip), min(trip)] if trip else [0, 0, 0]
        block = bytes([c.get("type", 6), c.get("trip_days", 0), c.get("trip_minutes", 15)]) + ser
        block += date6(parse_date(c.get("start"))) + date6(parse_date(c.get("end")))
        block += bytes(s8(v) for v in stats) + len(trip).to_bytes(2, "big")
        block += bytes([s8(rng.get("high1", 0)), s8(rng.get("low1", 0)), c.get("tign", 0) & 0xFF])
        block += after.to_bytes(2, "big") + bytes([0, 1 if c.get("qc10v2") else 0])
        self.put(0x80, block)
        self.put(0xA0, [s8(rng.get(k, 0)) for k in ("high1", "low1", "high2", "low2", "high3", "low3")]
                 + [c.get("hard", 0)])
        if "alarm_old" in c:
            a = c["alarm_old"]
            self.put(0xA9, [a.get(k, 0) for k in ("lval", "mval", "hval", "lrelax", "hrelax", "conf")])
        else:
            a = c.get("alarm", {})
            self.put(0xA9, [a.get(k, 0) for k in ("lval", "hval", "lconf", "hconf")])
        bat = c.get("battery", {})
        bd = parse_date(bat.get("date", "2023-01-15"))
        self.put(0xB0, [bd.year - 2000, bd.month, bd.day, bat.get("bbulk", 55)]
                 + list(bat.get("kernel_days", 0).to_bytes(2, "big")) + list(bat.get("beep_days", 0).to_bytes(2, "big"))
                 + list(bat.get("led_days", 0).to_bytes(2, "big")) + [bat.get("ntrip", 0), bat.get("ntrip10", 0)]
                 + list(bat.get("trans", 0).to_bytes(2, "big")) + [bat.get("lsession", 0), bat.get("hsession", 0)])
        at = parse_date(c.get("alarm_time"))
        self.put(0xD1, date6(at)[:5])
        self.put(0xD8, int(c.get("mams", 0)).to_bytes(5, "little"))
        fw = parse_date(c.get("firmware_date", "2012-03-15"))
        self.put(0xE0, [c.get("processor", 112), c.get("quartz", 1), bcd(fw.month), bcd(fw.day), bcd(fw.year % 100),
                        c.get("type_ext", c.get("type", 6))])
        self.set_flags(reusable)
        self.put(0x100, encode_samples(samples))
        dl = list(c.get("dl_strings", [])) + ["", ""]
        self.put(m - 575, cstring(dl[0], 32))
        self.put(m - 543, cstring(dl[1], 32))
        for i, k in enumerate(("commodity", "vendor", "carrier")):
            self.put(m - 511 + 32 * i, cstring(strings.get(k), 32))
        self.samples_end = 0x100 + len(encode_samples(samples))

    def set_flags(self, flags):
        self.put(0xFA, [flags, crc8(flags), flags, crc8(flags)])

    def build_trip(self, t):
        """A "TMUtrip" record image, field order as 002 Operations/HH/GetTripInfoOperation.cs reads it."""
        le = lambda v, n: int(v).to_bytes(n, "little", signed=v < 0)
        stamp = lambda d: int((parse_date(d) - EPOCH).total_seconds()) if d else 0
        sensors = t.get("sensors", [1001])
        rows = t.get("samples", [])                     # one list of °F values per sample, one value per sensor
        img = bytearray(b"TMUtrip\0")
        img += le(t.get("trailer_serial", 0), 4) + cstring(t.get("trailer_name"), 24)
        img += le(t.get("serial", 0), 4) + le(stamp(t.get("start")), 4) + bytes(10) + bytes([t.get("state", 1), 0])
        img += le(stamp(t.get("end")), 4) + bytes(10) + le(t.get("interval", 15), 2) * 3
        th = t.get("thresholds", [])
        for i in range(16):
            z = th[i] if i < len(th) else {"zone": 0}
            img += bytes([z["zone"], z.get("lhum", 0), z.get("hhum", 0), 0]) + le(z.get("ltemp", 0), 2) + le(z.get("htemp", 0), 2)
        img += bytes(8) + le(t.get("hh_serial", 0), 4) + cstring(t.get("hh_name"), 24) + bytes(20) + bytes(8)
        for k, n in (("shipping_loc", 12), ("po", 24), ("commodity", 24), ("customer", 24), ("dest_dc", 24),
                     ("vendor", 24), ("carrier", 24)):
            img += cstring(t.get(k), n)
        zones = t.get("zones", [])
        for i in range(16):
            img += bytes([i + 1]) + cstring(zones[i], 10) if i < len(zones) else bytes(11)
        img += bytes([1, len(rows), 0, 0]) + le(stamp(t.get("start")), 4)
        for i in range(16):
            img += le(sensors[i], 4) + bytes([i, 1]) if i < len(sensors) else bytes(6)
        img += le(t.get("interval", 15), 2)
        for row in rows:
            for v in row:
                img += le(int(round(v * 16)), 2) + bytes([t.get("humidity", 255)])
        img += bytes(4)
        self.put(0, img)
        self.trip_rows = rows

    def info_block(self):
        """The 32 record-info bytes that command 3 returns (op 4): the 0x80 block, or one made
        from a trip record."""
        if not self.trip:
            return self.get(0x80, 32)
        t = self.trip
        avg = [sum(r) / len(r) for r in self.trip_rows if r]
        stats = [max(avg), sum(avg) / len(avg), min(avg)] if avg else [0, 0, 0]
        return (bytes([0x0A, 0, t.get("interval", 15) & 0xFF]) + serial_bcd(t.get("serial", 0))
                + date6(parse_date(t.get("start"))) + date6(parse_date(t.get("end")))
                + bytes(s8(v) for v in stats) + len(avg).to_bytes(2, "big") + bytes(7))

    def configure(self, d):
        """Config packet (op 0x0A): type, tripD, tripM, serial x5, start x6, rngH1, rngL1, rngH2,
        rngL2, rngH3, rngL3, hard, tign. A configured recorder starts a new trip."""
        self.put(0x80, d[0:14])
        self.put(0x8E, bytes(6 + 3 + 2))          # no end date, max/avg/min and sample count cleared
        self.put(0x99, [d[14], d[15], d[21], 0, 0])  # rngHigh, rngLow, tign, after-stop count 0
        self.put(0xA0, d[14:21])
        self.put(0xD1, bytes(5))
        self.put(0x02, d[3:8])
        self.put(0x08, crc16(self.get(0x02, 6)).to_bytes(2, "little"))

    def decoded(self):
        if self.trip:
            return {"trip": True, "info": self.info_block().hex(), "memory": self.get(0, 1024).hex()}
        m, g = self.max_address, self.get
        text = lambda a, n: g(a, n).split(b"\0")[0].decode("ascii", "replace")
        flags = g(0xFA, 4)
        return {
            "trip": False,
            "type": self.mem[0x80], "trip_days": self.mem[0x81], "trip_minutes": self.mem[0x82],
            "serial": serial_str(g(0x83, 5)), "start": undate(g(0x88, 6)), "end": undate(g(0x8E, 6)),
            "max": signed(self.mem[0x94]), "avg": signed(self.mem[0x95]), "min": signed(self.mem[0x96]),
            "samples_count": int.from_bytes(g(0x97, 2), "big"), "after_stop": int.from_bytes(g(0x9C, 2), "big"),
            "rng_high": signed(self.mem[0x99]), "rng_low": signed(self.mem[0x9A]), "tign": self.mem[0x9B],
            "ranges": dict(zip(("high1", "low1", "high2", "low2", "high3", "low3"), map(signed, g(0xA0, 6)))),
            "hard": self.mem[0xA6], "max_address": m,
            "alarm_new": dict(zip(("lval", "hval", "lconf", "hconf"), g(0xA9, 4))),
            "alarm_old": dict(zip(("lval", "mval", "hval", "lrelax", "hrelax", "conf"), g(0xA9, 6))),
            "alarm_time": undate(g(0xD1, 5)),
            "battery": {"date": undate(g(0xB0, 3) + bytes(3)), "bbulk": self.mem[0xB3]},
            "processor": self.mem[0xE0], "quartz": self.mem[0xE1], "type_ext": self.mem[0xE5],
            "firmware_date": "20%02d-%02d-%02d" % (unbcd(self.mem[0xE4]), unbcd(self.mem[0xE2]), unbcd(self.mem[0xE3])),
            "behaviour": {"a": flags[0], "crc_a": flags[1], "b": flags[2], "crc_b": flags[3],
                          "reusable": (flags[0] == 1 and crc8(1) == flags[1]) or (flags[2] == 1 and crc8(1) == flags[3])},
            "dl_strings": [text(m - 575, 32), text(m - 543, 32)],
            "strings": {"inspector": text(0x2A, 21), "po": text(0x40, 41), "door": text(0x6A, 21),
                        "commodity": text(m - 511, 32), "vendor": text(m - 479, 32), "carrier": text(m - 447, 32)},
            "memory": bytes(self.mem).hex(),
        }


class Device:
    def __init__(self, cfg):
        self.kind = cfg.get("kind", "recorder")
        self.xor = int(cfg.get("xor", 0))
        size = int(cfg.get("memory_size", 8192))
        self.recorders = [Recorder(r, size) for r in cfg.get("recorders", [])]
        self.blank = Recorder({}, size)               # answers reads when no recorder is held
        self.current = 1
        self.hh_firmware = parse_date(cfg.get("hh_firmware_date", "2012-06-01"))
        self.rf_mode = list(cfg.get("rf_mode", [0, 0]))
        self.no_beep_delay = None
        self.calibration = None
        self.speed = None
        self.helper = {}
        self.printer = {"company": None, "location": None, "timezone": None, "ranges": None}
        self.writes = []
        self.silent = [str(s).lower() for s in cfg.get("silent", [])]
        self.lcm_records = []
        if self.kind == "lcm":                        # records >= 1: samples placed after record 0's
            rec, addr = self.recorders[0], (self.recorders[0].samples_end + 31) // 32 * 32
            for r in cfg.get("lcm_records", []):
                data = encode_samples([float(v) for v in r["samples"]])
                rec.put(addr, data)
                self.lcm_records.append(dict(r, address=addr))
                addr = (addr + len(data) + 31) // 32 * 32

    @property
    def rec(self):
        return self.recorders[self.current - 1] if self.recorders else self.blank

    def handle(self, op, d):
        """Returns (reply op, reply data, state changed) or None for no reply."""
        k, rec = self.kind, self.rec
        hh = k in ("handheld", "express")
        if op == 0x01:
            return 0x02, b"", False
        if op == 0x05:
            return None
        if op == 0x12:
            if k == "handheld":
                return 0x12, bytes([len(self.recorders), 0]), False
            if k == "express":
                return 0x12, bytes([len(self.recorders), 1]) + bytes(15), False
            if k == "printer":
                return 0x12, b"\0", False
            return 0x12, (int(round(rec.current_c * 16)) & 0xFFFF).to_bytes(2, "big") + b"\0", False
        if op == 0xF5 and len(d) in (1, 2):
            self.speed = d[0] if len(d) == 1 else int.from_bytes(d, "little") * 4
            return (0xF5, bytes(d), False) if len(d) == 2 else None
        if k == "printer":
            if op == 0x81 and d.count(0) >= 2:
                parts = bytes(d).split(b"\0")
                self.printer["company"], self.printer["location"] = parts[0].decode("ascii", "replace"), parts[1].decode("ascii", "replace")
            elif op == 0x82 and len(d) == 7:
                self.printer["timezone"] = {"date": undate(d[:6]), "zone": signed(d[6])}
            elif op == 0x83 and len(d) == 4:
                self.printer["ranges"] = dict(zip(("low1", "high1", "low2", "high2"), map(signed, d)))
            else:
                return None
            return 0x02, b"", True
        if op == 0x07 and len(d) >= 2:
            addr = d[0] * 256 + d[1]
            block = rec.get(addr, 32)
            return 0x08, bytes(d[:2]) + block + bytes([sum(block) & 0xFF]), False
        if op == 0x03:
            return 0x04, rec.info_block(), False
        if op == 0x0C and len(d) == 1:
            if 1 <= d[0] <= len(self.recorders):
                self.current = d[0]
            return 0x0C, bytes([self.current]), False
        if op == 0xA0:
            y = self.hh_firmware
            return 0xA0, bytes([1 if k == "express" else 0]) + y.year.to_bytes(2, "little") + bytes([y.month, y.day, len(self.recorders)]), False
        if op == 0xF3:
            return 0xF3, len(rec.mem).to_bytes(2, "big"), False
        if op == 0x25:
            return 0x26, bytes([rec.mem[0xFA]]), False
        if op == 0xE8:
            return 0xE7, bytes(self.rf_mode), False
        if op == 0x38 and k == "lcm":
            return 0x38, len(self.lcm_records).to_bytes(2, "little"), False
        if op == 0x39 and k == "lcm" and len(d) == 2:
            i = int.from_bytes(d, "little", signed=True)
            if not 1 <= i <= len(self.lcm_records):
                return 0x1F, (-2).to_bytes(2, "little", signed=True), False
            r = self.lcm_records[i - 1]
            v = [float(x) for x in r["samples"]]
            last4 = str(r.get("serial_last4", "0000")).rjust(4, "0")
            return 0x39, (bytes(d) + r["address"].to_bytes(2, "little") + bytes([bcd(int(last4[:2])), bcd(int(last4[2:]))])
                          + date6(parse_date(r.get("start"))) + date6(parse_date(r.get("end")))
                          + len(v).to_bytes(2, "big") + bytes([s8(max(v)), s8(min(v))])), False
        # state-changing requests
        if op == 0x0A and len(d) == 22:
            rec.configure(d)
        elif op == 0x0B and len(d) == 3:
            rec.put(d[0] * 256 + d[1], bytes([d[2]]) * 32)
        elif op == 0x0D and len(d) >= 3:
            rec.put(d[0] * 256 + d[1], d[2:])
        elif op == 0x0E:                              # start test: no state but the write log
            pass
        elif op == 0x90 and len(d) == 4:
            rec.put(0xA9, d)
        elif op == 0xFB and len(d) == 6:
            rec.put(0xA9, d)
        elif op == 0xA4 and len(d) == 4:
            rec.put(0xB0, d)
        elif op == 0xED and len(d) == 17:
            self.calibration = {"bytes": list(d), "coefficients": [signed(b) / 16.0 for b in d[:16]],
                                "sum_ok": sum(d[:16]) & 0xFF == d[16]}
        elif op == 0x27 and len(d) == 1:
            rec.set_flags(d[0])
            rec.put(0x07, [d[0] & 1])
            rec.put(0x08, crc16(rec.get(0x02, 6)).to_bytes(2, "little"))
            return 0x28, b"", True
        elif op == 0xE9 and len(d) == 2:
            self.rf_mode = [d[0], d[1]]
            return 0xEA, bytes([d[1], d[0]]), True
        elif op == 0x29 and len(d) == 1:
            self.no_beep_delay = d[0]
            return 0x29, bytes(d), True
        elif op in (0xC4, 0xC5) and hh:
            self.recorders, self.current = [], 1
            return (0x02, b"", True) if op == 0xC4 else (None, None, True)
        elif op == 0xD8 and hh and len(d) == 1:
            self.helper[d[0]] = []
            return 0xD8, (0).to_bytes(2, "little"), True
        elif op == 0xD9 and hh and len(d) >= 1:
            if d[0] > 6:
                return 0xD9, (-2).to_bytes(2, "little", signed=True), False
            self.helper.setdefault(d[0], []).append(bytes(d[1:]).decode("ascii", "replace"))
            return 0xD9, (0).to_bytes(2, "little"), True
        else:
            return None
        return 0x02, b"", True

    def state(self):
        return {"kind": self.kind, "xor": self.xor, "current": self.current, "speed": self.speed,
                "rf_mode": self.rf_mode, "no_beep_delay": self.no_beep_delay, "calibration": self.calibration,
                "helper_sections": {str(k): v for k, v in self.helper.items()}, "printer": self.printer,
                "writes": self.writes, "recorders": [r.decoded() for r in self.recorders]}


def frame(op, data, xor):
    body = bytes([0xFE, op, 0, len(data) + 5]) + bytes(data)
    return body + bytes([(sum(body) & 0xFF) ^ xor])


def main():
    args = sys.argv[1:]
    state_file = None
    if "--state" in args:
        i = args.index("--state")
        state_file = args[i + 1]
        del args[i:i + 2]
    if len(args) != 1:
        sys.exit("usage: recorder.py DATAFILE [--state FILE]")
    with open(args[0]) as f:
        dev = Device(json.load(f))

    def dump():
        if state_file:
            with open(state_file + ".tmp", "w") as f:
                json.dump(dev.state(), f, indent=1)
            os.replace(state_file + ".tmp", state_file)
    dump()
    buf = bytearray()
    while True:
        ready, _, _ = select.select([0], [], [], 0.3)
        if ready:
            chunk = os.read(0, 4096)
            if not chunk:
                return
            buf += chunk
        elif buf:
            log("drop stale %s" % buf.hex(" "))
            del buf[:1]                            # an incomplete frame that never completed
        while buf:
            start = buf.find(0xFE)
            if start < 0:
                buf.clear()
                break
            del buf[:start]
            if len(buf) < 4:
                break
            n = buf[3]
            if n < 5:
                del buf[:1]
                continue
            if len(buf) < n:
                break
            req = bytes(buf[:n])
            if (sum(req[:-1]) & 0xFF) ^ dev.xor != req[-1]:
                log("ignore (checksum) %s" % req.hex(" "))
                del buf[:1]
                continue
            del buf[:n]
            op, data = req[1], req[4:-1]
            log("<- %02X %s" % (op, data.hex(" ")))
            muted = next((s for s in dev.silent if (bytes([op]) + data).hex().startswith(s)), None)
            if muted is not None:
                dev.silent.remove(muted)
                continue
            res = dev.handle(op, data)
            if res is None:
                continue
            rop, rdata, changed = res
            if changed:                            # dumped before the reply, so the state is there once it is read
                dev.writes.append({"op": "0x%02x" % op, "data": data.hex()})
                dump()
            if rop is not None:
                out = frame(rop, rdata, dev.xor)
                log("-> %02X %s" % (rop, bytes(rdata).hex(" ")))
                os.write(1, out)


if __name__ == "__main__":
    main()
