#!/usr/bin/env python3
"""Stand-in for a GSM modem (the device the program sends and receives SMS through).

Speaks 3GPP 27.005/27.007 AT commands in PDU mode on stdin/stdout; run it behind a pseudo-terminal
with socat (see run.sh). It keeps, while it runs, a SIM (SM) and a phone (ME) message store, the SIM
PIN/PUK state and an IMEI. It answers only what it is asked, plus a +CMTI indication (after
AT+CNMI=2,1) for each incoming message. An incoming SMS is a line "<sender> <text>" appended to the
inbox file; each message sent with AT+CMGS is appended to the sent file as "<recipient>\t<text>".
"""
import argparse
import os
import select
import sys
import time

GSM7 = ("@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\x1bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?"
        "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà")
EXT = {'\f': 0x0A, '^': 0x14, '{': 0x28, '}': 0x29, '\\': 0x2F, '[': 0x3C, '~': 0x3D, ']': 0x3E,
       '|': 0x40, '€': 0x65}
SMSC = "+37069899999"
PIN_STATES = {"ready": "READY", "pin": "SIM PIN", "puk": "SIM PUK"}


def to_septets(text):
    out = []
    for c in text:
        if c in EXT:
            out += [0x1B, EXT[c]]
        else:
            out.append(GSM7.index(c) if c in GSM7 else GSM7.index('?'))
    return out


def from_septets(septets):
    ext = {v: k for k, v in EXT.items()}
    out, i = [], 0
    while i < len(septets):
        if septets[i] == 0x1B and i + 1 < len(septets):
            i += 1
            out.append(ext.get(septets[i], ' '))
        else:
            out.append(GSM7[septets[i]])
        i += 1
    return "".join(out)


def pack(septets):
    out, acc, bits = bytearray(), 0, 0
    for s in septets:
        acc |= s << bits
        bits += 7
        while bits >= 8:
            out.append(acc & 0xFF)
            acc >>= 8
            bits -= 8
    if bits:
        out.append(acc & 0xFF)
    return bytes(out)


def unpack(octets, count):
    out, acc, bits, pos = [], 0, 0, 0
    while len(out) < count:
        if bits < 7:
            acc |= octets[pos] << bits
            pos += 1
            bits += 8
        out.append(acc & 0x7F)
        acc >>= 7
        bits -= 7
    return out


def address(number):
    """(digit count, type of address, swapped BCD hex) of a phone number."""
    digits = number.lstrip('+')
    if not digits.isdigit():
        raise ValueError("not a phone number: " + number)
    padded = digits + ('F' if len(digits) % 2 else '')
    swapped = "".join(padded[i + 1] + padded[i] for i in range(0, len(padded), 2))
    return len(digits), (0x91 if number.startswith('+') else 0x81), swapped


def read_address(octets, pos, digits):
    toa = octets[pos]
    nibbles = "".join("%02X" % b for b in octets[pos + 1:pos + 1 + (digits + 1) // 2])
    number = "".join(nibbles[i + 1] + nibbles[i] for i in range(0, len(nibbles), 2))[:digits]
    return ('+' if toa & 0x70 == 0x10 else '') + number


def deliver_pdu(sender, text):
    """An SMS-DELIVER PDU (GSM 7-bit) with the service centre address and the time of now."""
    n, toa, sc = address(SMSC)
    pdu = "%02X%02X%s" % (1 + (n + 1) // 2, toa, sc)
    n, toa, digits = address(sender)
    pdu += "04%02X%02X%s0000" % (n, toa, digits)
    now = time.localtime()
    quarters = now.tm_gmtoff // 900
    zone = "%02d" % abs(quarters)
    zone = int(zone[1] + zone[0], 16) | (0x08 if quarters < 0 else 0)
    for value in (now.tm_year % 100, now.tm_mon, now.tm_mday, now.tm_hour, now.tm_min, now.tm_sec):
        pdu += ("%02d" % value)[::-1]
    pdu += "%02X" % zone
    septets = to_septets(text)
    return pdu + "%02X" % len(septets) + pack(septets).hex().upper()


def decode_submit(pdu):
    """(recipient, text) of an SMS-SUBMIT PDU with GSM 7-bit text; raises on anything else."""
    octets = bytes.fromhex(pdu)
    pos = 1 + octets[0]
    first = octets[pos]
    if first & 0x03 != 0x01:
        raise ValueError("not an SMS-SUBMIT")
    digits = octets[pos + 2]
    number = read_address(octets, pos + 3, digits)
    pos += 4 + (digits + 1) // 2
    dcs = octets[pos + 1]
    vpf = (first >> 3) & 0x03
    pos += 2 + {0: 0, 2: 1}.get(vpf, 7)
    if dcs & 0x0C:
        raise ValueError("only GSM 7-bit text is taken")
    return number, from_septets(unpack(octets[pos + 1:], octets[pos]))


def tpdu_length(pdu):
    return len(pdu) // 2 - 1 - int(pdu[:2], 16)


class Modem:
    def __init__(self, args):
        self.args = args
        self.stores = {"SM": {"total": 30, "msgs": {}}, "ME": {"total": 100, "msgs": {}}}
        self.mem = ["SM", "SM", "SM"]
        self.echo = True
        self.pdu_mode = False
        self.cnmi = False
        self.pin_state = PIN_STATES[args.pin_state]
        self.pin, self.puk = args.pin, args.puk
        self.pin_tries, self.puk_tries = 3, 10
        self.reference = 0
        self.pending = None          # the length given by AT+CMGS while the PDU is typed
        self.inbox_offset = os.path.getsize(args.inbox) if os.path.exists(args.inbox) else 0

    def out(self, text):
        os.write(1, text.encode("latin-1", "replace"))

    def answer(self, lines=(), final="OK"):
        self.out("".join("\r\n%s\r\n" % line for line in lines) + "\r\n%s\r\n" % final)

    def store(self, name, stat, pdu):
        store = self.stores[name]
        for index in range(1, store["total"] + 1):
            if index not in store["msgs"]:
                store["msgs"][index] = {"stat": stat, "pdu": pdu}
                return index
        return None

    def sms_ready(self):
        if self.pin_state != "READY":
            self.answer(final="+CMS ERROR: %d" % (311 if self.pin_state == "SIM PIN" else 316))
            return False
        if not self.pdu_mode:
            self.answer(final="+CMS ERROR: 302")
            return False
        return True

    def command(self, line):
        if self.echo:
            self.out(line + "\r")
        cmd = line.strip()
        upper = cmd.upper()
        if not upper.startswith("AT"):
            return
        body = upper[2:]
        arg = cmd[cmd.find('=') + 1:] if '=' in cmd else ""
        if body in ("", "Z", "&F") or body.startswith("+CMEE") or body.startswith("+CSCS"):
            self.answer()
        elif body in ("E0", "E1", "E"):
            self.echo = body == "E1"
            self.answer()
        elif body == "+CMGF=0" or body == "+CMGF=1":
            self.pdu_mode = body == "+CMGF=0"
            self.answer() if self.pdu_mode else self.answer(final="+CMS ERROR: 303")
        elif body == "+CMGF?":
            self.answer(["+CMGF: %d" % (0 if self.pdu_mode else 1)])
        elif body in ("+CGSN", "+GSN"):
            self.answer([self.args.imei])
        elif body == "+CPIN?":
            self.answer(["+CPIN: " + self.pin_state])
        elif body.startswith("+CPIN="):
            self.enter_pin([p.strip().strip('"') for p in arg.split(',')])
        elif body == "+CPMS=?":
            self.answer(['+CPMS: ("ME","SM"),("ME","SM"),("ME","SM")'])
        elif body == "+CPMS?":
            self.answer(["+CPMS: " + ",".join('"%s",%d,%d' % (m, len(self.stores[m]["msgs"]), self.stores[m]["total"])
                                               for m in self.mem)])
        elif body.startswith("+CPMS="):
            names = [n.strip().strip('"').upper() for n in arg.split(',')]
            if not self.sms_ready():
                return
            if len(names) > 3 or any(n not in self.stores for n in names):
                self.answer(final="+CMS ERROR: 302")
                return
            self.mem[:len(names)] = names
            self.answer(["+CPMS: " + ",".join("%d,%d" % (len(self.stores[m]["msgs"]), self.stores[m]["total"])
                                               for m in self.mem)])
        elif body.startswith("+CNMI="):
            fields = (arg.split(',') + ["0", "0"])[:2]
            self.cnmi = fields[1].strip() == "1"
            self.answer()
        elif body.startswith("+CMGL"):
            self.list_messages(arg.strip() if '=' in cmd else "4")
        elif body.startswith("+CMGR="):
            self.read_message(arg)
        elif body.startswith("+CMGD="):
            if self.sms_ready():
                msgs = self.stores[self.mem[0]]["msgs"]
                index = int(arg.split(',')[0]) if arg.split(',')[0].strip().isdigit() else -1
                if index in msgs:
                    del msgs[index]
                    self.answer()
                else:
                    self.answer(final="+CMS ERROR: 321")
        elif body.startswith("+CMGS="):
            if self.sms_ready():
                if not arg.strip().isdigit():
                    self.answer(final="+CMS ERROR: 304")
                else:
                    self.pending = int(arg)
                    self.out("\r\n> ")
        else:
            self.answer(final="ERROR")

    def enter_pin(self, codes):
        if self.pin_state == "READY":
            self.answer(final="+CME ERROR: 3")
        elif self.pin_state == "SIM PIN" and len(codes) == 1:
            if codes[0] == self.pin:
                self.pin_state, self.pin_tries = "READY", 3
                self.answer()
            else:
                self.pin_tries -= 1
                if self.pin_tries == 0:
                    self.pin_state = "SIM PUK"
                self.answer(final="+CME ERROR: 16")
        elif self.pin_state == "SIM PUK" and len(codes) == 2:
            if codes[0] == self.puk and codes[1].isdigit() and 4 <= len(codes[1]) <= 8:
                self.pin, self.pin_state, self.pin_tries, self.puk_tries = codes[1], "READY", 3, 10
                self.answer()
            else:
                self.puk_tries -= 1
                self.answer(final="+CME ERROR: 16")
        else:
            self.answer(final="+CME ERROR: 16")

    def list_messages(self, stat):
        if not self.sms_ready():
            return
        if stat not in ("0", "1", "2", "3", "4"):
            self.answer(final="+CMS ERROR: 302")
            return
        lines = []
        msgs = self.stores[self.mem[0]]["msgs"]
        for index in sorted(msgs):
            msg = msgs[index]
            if stat == "4" or msg["stat"] == int(stat):
                lines += ["+CMGL: %d,%d,,%d" % (index, msg["stat"], tpdu_length(msg["pdu"])), msg["pdu"]]
                if msg["stat"] == 0:
                    msg["stat"] = 1
        self.answer(lines)

    def read_message(self, arg):
        if not self.sms_ready():
            return
        msgs = self.stores[self.mem[0]]["msgs"]
        index = int(arg) if arg.strip().isdigit() else -1
        if index not in msgs:
            self.answer(final="+CMS ERROR: 321")
            return
        msg = msgs[index]
        self.answer(["+CMGR: %d,,%d" % (msg["stat"], tpdu_length(msg["pdu"])), msg["pdu"]])
        if msg["stat"] == 0:
            msg["stat"] = 1

    def submit(self, pdu):
        length, self.pending = self.pending, None
        try:
            number, text = decode_submit(pdu)
            if tpdu_length(pdu) != length:
                raise ValueError("length %d given for %d octets" % (length, tpdu_length(pdu)))
        except (ValueError, IndexError) as error:
            sys.stderr.write("modem: bad PDU %s: %s\n" % (pdu, error))
            self.answer(final="+CMS ERROR: 304")
            return
        if self.args.send_error:
            self.answer(final="+CMS ERROR: %d" % self.args.send_error)
            return
        self.reference = (self.reference + 1) % 256
        with open(self.args.sent, "a", encoding="utf-8") as sent:
            sent.write("%s\t%s\n" % (number, text))
        if self.args.keep_sent:
            self.store(self.mem[1], 3, pdu)
        self.answer(["+CMGS: %d" % self.reference])

    def incoming(self, line):
        sender, _, text = line.partition(' ')
        try:
            pdu = deliver_pdu(sender, text)
        except ValueError as error:
            sys.stderr.write("modem: inbox line skipped: %s\n" % error)
            return
        index = self.store(self.mem[2], 0, pdu)
        if index is None:
            sys.stderr.write("modem: %s is full, message dropped\n" % self.mem[2])
        elif self.cnmi:
            self.out('\r\n+CMTI: "%s",%d\r\n' % (self.mem[2], index))

    def check_inbox(self):
        try:
            size = os.path.getsize(self.args.inbox)
        except OSError:
            return
        if size < self.inbox_offset:
            self.inbox_offset = 0
        if size == self.inbox_offset:
            return
        with open(self.args.inbox, "rb") as inbox:
            inbox.seek(self.inbox_offset)
            data = inbox.read()
        complete = data[:data.rfind(b"\n") + 1]
        self.inbox_offset += len(complete)
        for line in complete.decode("utf-8", "replace").splitlines():
            if line.strip():
                self.incoming(line.strip())

    def run(self):
        buffer = b""
        while True:
            ready, _, _ = select.select([0], [], [], 0.3)
            if ready:
                data = os.read(0, 4096)
                if not data:
                    return
                buffer += data
            while True:
                if self.pending is not None:
                    end = min((i for i in (buffer.find(b"\x1a"), buffer.find(b"\x1b")) if i >= 0), default=-1)
                    if end < 0:
                        break
                    pdu, cancel, buffer = buffer[:end].decode("latin-1").strip(), buffer[end] == 0x1b, buffer[end + 1:]
                    if cancel:
                        self.pending = None
                        self.answer()
                    else:
                        self.submit(pdu)
                    continue
                end = buffer.find(b"\r")
                if end < 0:
                    break
                line, buffer = buffer[:end].decode("latin-1").strip("\n"), buffer[end + 1:]
                if line.strip():
                    self.command(line)
            self.check_inbox()


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--pin-state", choices=sorted(PIN_STATES), default="ready",
                        help="what the SIM asks for at start (default ready)")
    parser.add_argument("--pin", default="1234", help="the SIM PIN (default 1234)")
    parser.add_argument("--puk", default="12345678", help="the SIM PUK (default 12345678)")
    parser.add_argument("--imei", default="356895031234567")
    parser.add_argument("--inbox", default="/tmp/gh-modem-inbox",
                        help="file watched for incoming SMS lines '<sender> <text>'")
    parser.add_argument("--sent", default="/tmp/gh-modem-sent", help="file each sent SMS is appended to")
    parser.add_argument("--keep-sent", action="store_true",
                        help="also store each sent message in the phone's store as STO SENT")
    parser.add_argument("--send-error", type=int, default=0, metavar="CODE",
                        help="answer every AT+CMGS with +CMS ERROR: CODE")
    Modem(parser.parse_args()).run()


if __name__ == "__main__":
    main()
