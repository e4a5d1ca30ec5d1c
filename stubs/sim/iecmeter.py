# Stand-in for an IEC text meter behind a radio module (CE301/CE303 kind): answers the sign-on
# "/?!", the option select "ACK 0 Z 1" and the read "SOH R1 STX NAME() ETX BCC" that ModemTools'
# Mak.cs sends, from its own identification, address and registers. Bytes travel with even parity
# in bit 7; the block check (BCC) is the sum of the bytes after SOH up to ETX, modulo 128.
# A message that fails parity or its BCC, a read before the session is open and a read of a
# register the meter does not hold are answered with NACK; other bytes are not answered.
SOH, STX, ETX, ACK, NACK = 1, 2, 3, 6, 0x15


def parity(data):
    """The bytes with even parity set in bit 7."""
    return bytes(b & 0x7F | (bin(b & 0x7F).count("1") & 1) << 7 for b in data)


def bcc(body):
    return sum(body) & 0x7F


class IecMeter:
    def __init__(self, ident, address="", registers=None):
        self.ident = ident
        self.address = address
        self.registers = dict(registers or {})
        self.state = "idle"

    def answer(self, request):
        """The reply to one request, or None where the meter keeps silent."""
        text = bytes(b & 0x7F for b in request)
        if text[:1] not in (b"/", bytes([ACK]), bytes([SOH])):
            return None
        if parity(text) != bytes(request):
            return parity([NACK])
        if text[:1] == b"/":
            if not (text.endswith(b"!\r\n") and text[1:2] == b"?") or text[2:-3].decode() not in ("", self.address):
                return None
            self.state = "ident"
            return parity(b"/" + self.ident.encode() + b"\r\n")
        if text[:1] == bytes([ACK]):
            if self.state == "idle" or text[3:6] != b"1\r\n":
                return None
            self.state = "prog"
            return self.block(b"P0", b"(" + self.address.encode() + b")")
        end = text.find(bytes([ETX]))
        if end < 0 or end + 2 != len(text) or bcc(text[1:end + 1]) != text[end + 1]:
            return parity([NACK])
        if text[1:3] == b"B0":
            self.state = "idle"
            return None
        name = text[4:end].decode().split("(")[0]
        if self.state != "prog" or text[1:4] != b"R1\x02" or name not in self.registers:
            return parity([NACK])
        return self.block(None, name.encode() + b"(" + self.registers[name].encode() + b")")

    @staticmethod
    def block(command, data):
        """SOH command STX data ETX BCC, or STX data ETX BCC without a command."""
        body = (command + bytes([STX]) if command else b"") + data + bytes([ETX])
        start = bytes([SOH]) if command else bytes([STX])
        return parity(start + body + bytes([bcc(body)]))
