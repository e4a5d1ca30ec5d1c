# Stand-in for a CE208 electricity meter: answers the 0x68 ADDR 0x68 CODE LEN DATA(+0x33) CS 0x16
# frames from its own address, passwords, clock and parameter registers. Used alone behind a
# pseudo-terminal (ce208_sim.py) and behind the simulated modem.
import datetime

START, END, SHIFT = 0x68, 0x16, 0x33
ANY_ADDR, BROADCAST = bytes([0xAA] * 6), bytes([0x99] * 6)
ERR_OTHER, ERR_NO_DATA, ERR_PASSWORD = 0x01, 0x02, 0x04
DI_DATE, DI_TIME = 0x04000101, 0x04000102
CHUNK = 16


def bcd(n):
    return ((n // 10) << 4) | (n % 10)


def unbcd(b):
    return (b >> 4) * 10 + (b & 15)


def address_bytes(text):
    """12 digits as the six byte-reversed BCD bytes of a frame header."""
    text = text.rjust(12, "0")
    return bytes(int(text[i:i + 2], 16) for i in range(10, -1, -2))


def build(address, code, data=b""):
    body = bytes([START]) + address + bytes([START, code, len(data)]) + bytes((b + SHIFT) & 255 for b in data)
    return body + bytes([sum(body) & 255, END])


def parse(buf):
    """(frame, rest) for the first whole frame in buf; frame is (address, code, data) or None."""
    i = buf.find(bytes([START]))
    while i >= 0 and len(buf) - i >= 12:
        if buf[i + 7] == START:
            n = buf[i + 9]
            if len(buf) - i < 12 + n:
                return None, buf[i:]
            end = i + 10 + n
            if buf[end + 1] == END and sum(buf[i:end]) & 255 == buf[end]:
                data = bytes((b - SHIFT) & 255 for b in buf[i + 10:end])
                return (bytes(buf[i + 1:i + 7]), buf[i + 8], data), buf[end + 2:]
        i = buf.find(bytes([START]), i + 1)
    return None, (buf[i:] if i >= 0 else b"")


class Ce208Meter:
    def __init__(self, address="000000000001", passwords=None, registers=None):
        self.address = address_bytes(address)
        self.passwords = passwords or {0: bytes(3)}
        self.registers = {di: bytearray(v) for di, v in (registers or {}).items()}
        self.clock_offset = datetime.timedelta()
        self.pending = {}

    def now(self):
        return datetime.datetime.now() + self.clock_offset

    def read_register(self, di):
        t = self.now()
        if di == DI_DATE:
            return bytes(bcd(x) for x in (t.isoweekday() % 7, t.day, t.month, t.year % 100))
        if di == DI_TIME:
            return bytes(bcd(x) for x in (t.second, t.minute, t.hour))
        return self.registers.get(di)

    def password_ok(self, level, password):
        return self.passwords.get(unbcd(level)) == bytes(password)

    def answer(self, address, code, data):
        """The reply frame to one request, or None where the meter keeps silent."""
        if address == BROADCAST:
            if code == 0x08 and len(data) == 6:
                ss, mm, hh, dd, mo, yy = (unbcd(b) for b in data)
                self.clock_offset = datetime.datetime(2000 + yy, mo, dd, hh, mm, ss) - datetime.datetime.now()
            if code == 0x0A and data[:6] == self.address:
                return build(address, 0x8A)
            return None
        if address != self.address and not (address == ANY_ADDR and code in (0x13, 0x15)):
            return None
        di = int.from_bytes(data[:4], "little") if len(data) >= 4 else None
        if code == 0x11:
            value = self.read_register(di) if di is not None else None
            if value is None:
                return self.error(code, ERR_NO_DATA)
            self.pending[di] = bytes(value[CHUNK:])
            return build(self.address, 0xB1 if len(value) > CHUNK else 0x91, data[:4] + bytes(value[:CHUNK]))
        if code == 0x12:
            rest = self.pending.get(di)
            if not rest:
                return self.error(code, ERR_NO_DATA)
            self.pending[di] = rest[CHUNK:]
            seq = data[4:5] or b"\x01"
            return build(self.address, 0xB2 if len(rest) > CHUNK else 0x92, data[:4] + rest[:CHUNK] + seq)
        if code == 0x13:
            return build(self.address, 0x93, self.address)
        if code == 0x15:
            if len(data) != 6:
                return self.error(code, ERR_OTHER)
            self.address = bytes(data)
            return build(self.address, 0x95)
        if code in (0x14, 0x34):
            if len(data) < 12:
                return self.error(code, ERR_OTHER)
            if not self.password_ok(data[4], data[5:8]):
                return self.error(code, ERR_PASSWORD)
            if di not in self.registers:
                return self.error(code, ERR_NO_DATA)
            if code == 0x14:
                self.registers[di] = bytearray(data[12:])
            else:
                self.registers[di] += data[12:]
            return build(self.address, code | 0x80)
        if code == 0x18:
            if len(data) != 12 or not self.password_ok(data[4], data[5:8]):
                return self.error(code, ERR_PASSWORD)
            self.passwords[unbcd(data[8])] = bytes(data[9:12])
            return build(self.address, 0x98, data[8:12])
        return self.error(code, ERR_OTHER)

    def error(self, code, err):
        return build(self.address, code | 0xC0, bytes([err]))
