# Stand-in for a Witlink central node on a serial line: keeps the node's version, frequency,
# channel, net ID, power, address (ID, area code), channel list and network members, and answers
# the frames ModemTools' WitlinkDevice sends (0x68 len 0 ctrl info[6] AFN FN[2] data cs 0x16, the
# checksum summed from ctrl on) from that state; writes change it. A frame with a wrong checksum is
# denied with the verification error.
# Usage: python3 witlink.py --link COM1 [--state FILE.json] [--version WTLK-241125-1211]
#        [--channels 470100,470300,...] [--channel N] [--netid N] [--power N] [--id N] [--area N]
#        [--node ADDRESS12[:LEVEL[:off]]]...
# (a member marked off is not online). FILE.json holds the same names, e.g. witlink_node.json.
# modem_sim.py --mode witlink hands over to main() here.
import json, sys
from ptyserve import serve, option, options

START, END = 0x68, 0x16
ANSWER_CTRL = 0x8B
CONFIRM, DENY = b"\x00\x01\x00", b"\x00\x02\x00"
# Indices of the node's error descriptions (Witlink.ErrDesc).
INVALID_DATA_UNIT, DATA_LENGTH_ERROR, VERIFY_ERROR, PARAMETER_NO_SUPPORT = 1, 2, 3, 10


def bcd(text):
    return bytes(int(text[i:i + 2], 16) for i in range(0, len(text), 2))


def unbcd(data):
    text = "".join("%02x" % b for b in data)
    if not text.isdigit():
        raise ValueError(text)
    return text


def frame(afn_fn, data=b""):
    body = bytes([ANSWER_CTRL]) + bytes(6) + afn_fn + data
    n = len(body) + 5
    return bytes([START, n & 255, n >> 8]) + body + bytes([sum(body) & 255, END])


class Node:
    def __init__(self, state):
        self.version = state.get("version", "WTLK-241125-1211")
        self.channels = [int(c) for c in state.get("channels", [470100 + 200 * i for i in range(8)])]
        self.channel = int(state.get("channel", 0))
        self.frequency = int(state.get("frequency", self.channels[self.channel]))
        self.netid = int(state.get("netid", 1))
        self.power = int(state.get("power", 10))
        self.id = int(state.get("id", 1))
        self.area = int(state.get("area", 1))
        self.running = True
        self.nodes = []
        for text in state.get("nodes", []):
            parts = text.split(":")
            self.nodes.append([parts[0].rjust(12, "0"), int(parts[1]) if len(parts) > 1 else 1,
                               not (len(parts) > 2 and parts[2] == "off")])

    def online(self):
        return sum(1 for n in self.nodes if n[2])

    def answer(self, afn_fn, data):
        """The answer to one request, computed from the state (which a write changes)."""
        key = afn_fn.hex()
        if key == "030100":
            name, date, rev = self.version.split("-")
            return frame(afn_fn, name.encode()[:4].ljust(4) + bcd(date) + bcd(rev))
        if key == "030200":
            return frame(afn_fn, self.frequency.to_bytes(3, "big") + bytes([self.channel])
                         + self.netid.to_bytes(2, "big") + bytes([self.power]))
        if key == "030800":
            return frame(afn_fn, bcd("%06d" % self.id)[::-1] + bcd("%04d" % self.area)[::-1] + b"\x00")
        if key == "030801":
            return frame(afn_fn, b"".join(c.to_bytes(3, "big") for c in self.channels))
        if key == "050100" and len(data) == 6:
            self.id, self.area = int(unbcd(data[2::-1])), int(unbcd(data[4:2:-1]))
        elif key == "050100" and len(data) == 3:
            # A restart on the frequency given.
            self.frequency = int.from_bytes(data, "big")
            self.running = True
            print("reset", self.frequency, flush=True)
        elif key == "050200" and len(data) == 1:
            if data[0] >= len(self.channels):
                return frame(DENY, bytes([INVALID_DATA_UNIT]))
            self.channel = data[0]
            self.frequency = self.channels[self.channel]
        elif key == "050400" and len(data) == 2:
            self.netid = int.from_bytes(data, "big")
        elif key == "054000" and len(data) == 1:
            self.power = data[0]
        elif key in ("050100", "050200", "050400", "054000"):
            return frame(DENY, bytes([DATA_LENGTH_ERROR]))
        elif key == "091000":
            self.nodes = []
        elif key in ("010200", "010400"):
            self.running = key == "010400"
            return frame(CONFIRM, int(self.running).to_bytes(2, "big"))
        elif key == "070800":
            return frame(afn_fn, self.online().to_bytes(2, "little"))
        elif key == "070400":
            return frame(afn_fn, (len(self.nodes) - self.online()).to_bytes(2, "little"))
        elif key == "100100":
            return frame(afn_fn, len(self.nodes).to_bytes(2, "little") + self.online().to_bytes(2, "little"))
        elif key == "100200" and len(data) == 3:
            first = int.from_bytes(data[:2], "little")
            if first == 0:
                return frame(DENY, bytes([INVALID_DATA_UNIT]))
            page = self.nodes[first - 1:first - 1 + data[2]]
            return frame(afn_fn, len(self.nodes).to_bytes(2, "little") + bytes([len(page)])
                         + b"".join(bcd(a) + bytes([level, int(on)]) for a, level, on in page))
        else:
            return frame(DENY, bytes([PARAMETER_NO_SUPPORT]))
        return frame(CONFIRM)

    def handle(self, buf):
        """(answer, rest) for the first whole frame in buf."""
        i = buf.find(bytes([START]))
        if i < 0:
            return b"", b""
        buf = buf[i:]
        if len(buf) < 3:
            return b"", buf
        n = buf[1] | buf[2] << 8
        if len(buf) < n:
            return b"", buf
        if n < 15 or buf[n - 1] != END:
            return b"", buf[1:]
        body = buf[3:n - 2]
        if sum(body) & 255 != buf[n - 2]:
            return frame(DENY, bytes([VERIFY_ERROR])), buf[n:]
        try:
            return self.answer(body[7:10], body[10:]), buf[n:]
        except ValueError:
            return frame(DENY, bytes([INVALID_DATA_UNIT])), buf[n:]


def main(args):
    path = option(args, "--state")
    state = json.load(open(path)) if path else {}
    for name in ("version", "channel", "frequency", "netid", "power", "id", "area"):
        state[name] = option(args, "--" + name, state.get(name))
    state = {k: v for k, v in state.items() if v is not None}
    if option(args, "--channels"):
        state["channels"] = option(args, "--channels").split(",")
    state["nodes"] = state.get("nodes", []) + options(args, "--node")
    serve(option(args, "--link", "COM1"), Node(state).handle)


if __name__ == "__main__":
    main(sys.argv[1:])
