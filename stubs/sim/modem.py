# Stand-in for the radio modem that ModemTools (ModemTools/src/Device.cs) drives with text
# commands ending in "\r\n". It keeps the modem's state (its own id, frequency, net ID, data
# rate, COM rate, I/O delay, power, version, network building on/off), the radio modules on
# the air (id, route to them, their frequency and net ID) and the modem's node table, and
# computes every answer from them; writes change the state.
#
# State lines (a file given with --net, or options "--KEY VALUE" on the command line):
#   id 000000000001   freq 434000   netid 100   datarate 1200   rate 9600   iodelay 05
#   power 3   building off   version RF modem 1.0   hop 0.2 (seconds of radio a level)
#   node ID [via=ID,ID] [freq=N] [netid=N] [silent] [meter=ce208|iec [address=A] [facnum=N] [ident=T]]
# A node's routing level is 1 + the number of nodes it is reached through; it has the modem's
# frequency and net ID unless set, and is in the node table from the start when they match.
# A node with meter= carries a meter that CMD reaches: a CE208 meter (ce208meter.py; factory
# number as 16 BCD digits in register 04000402) or an IEC meter (iecmeter.py; identification
# text, e.g. SIM5CE303v12, and the factory number in register SNUMB); a meter's address is the
# node ID unless set, and a register not set is not held. A silent node does not answer over
# the air. "table ID ID..." sets the node table instead (as --save writes it, so a saved state
# can be started again).
import time
from ce208meter import Ce208Meter, parse
from iecmeter import IecMeter

ERR_UNKNOWN_CMD, ERR_NETWORK_BUSY, ERR_ID_NOT_EXIST = 1, 2, 3
DATA_RATES = ["1200", "2400", "4800", "9600", "19200", "38400", "57600"]
SERIAL_RATES = ["9600", "19200", "38400", "57600", "115200"]
IO_DELAYS = ["05", "10", "15", "20", "25", "30", "35", "40"]
DEFAULTS = [("id", "000000000001"), ("freq", "434000"), ("netid", "1"), ("datarate", "1200"),
            ("rate", "9600"), ("iodelay", "05"), ("power", "3"), ("building", "off"),
            ("version", "RF modem 1.0"), ("hop", "0.2")]
REGNODE_MAX, TEST_BYTES_MAX = 8, 180
READ_NODES_END = "F FFFFFFFFFFFF"


class Node:
    def __init__(self, words):
        self.id = words[0]
        opts = dict(w.split("=", 1) for w in words[1:] if "=" in w)
        self.via = opts["via"].split(",") if "via" in opts else []
        self.freq = opts.get("freq")
        self.netid = opts.get("netid")
        self.silent = "silent" in words[1:]
        self.meter_words = [w for w in words[1:] if w.split("=")[0] in ("meter", "address", "facnum", "ident")]
        self.meter = None  # callable(request bytes) -> answer bytes or None, for CMD
        address = opts.get("address", self.id)
        if opts.get("meter") == "ce208":
            # frame data travel low byte first
            registers = {0x04000402: bytes.fromhex(opts["facnum"].rjust(16, "0"))[::-1]} if "facnum" in opts else {}
            ce208 = Ce208Meter(address, registers=registers)
            self.meter = lambda data: (lambda frame: ce208.answer(*frame) if frame else None)(parse(data)[0])
        elif opts.get("meter") == "iec":
            iec = IecMeter(opts.get("ident", ""), address, {"SNUMB": opts["facnum"]} if "facnum" in opts else {})
            self.meter = iec.answer

    @property
    def level(self):
        return 1 + len(self.via)

    def line(self):
        words = ["node", self.id] + (["via=" + ",".join(self.via)] if self.via else [])
        return " ".join(words + ["freq=" + self.freq, "netid=" + self.netid] + (["silent"] if self.silent else []) + self.meter_words)


class Modem:
    def __init__(self, lines, save=None):
        self.p = dict(DEFAULTS)
        self.nodes = {}
        for words in (line.split() for line in lines):
            if not words or words[0].startswith("#"):
                continue
            if words[0] == "node":
                node = Node(words[1:])
                self.nodes[node.id] = node
            else:
                self.p[words[0]] = " ".join(words[1:])
        for node in self.nodes.values():
            node.freq = node.freq or self.p["freq"]
            node.netid = node.netid or self.p["netid"]
        table = self.p.pop("table", None)
        self.table = table.split() if table is not None else []
        if table is None:
            self.join()
        self.save = save

    def join(self):
        """Puts into the node table the modules that hear the modem, nearest first."""
        for node in sorted(self.nodes.values(), key=lambda n: n.level):
            if self.hears(node) and node.id not in self.table:
                self.table.append(node.id)

    def hears(self, node):
        return (node.freq, node.netid) == (self.p["freq"], self.p["netid"])

    def reaches(self, node):
        """A node answers over the air when it and every node on its route hear the modem."""
        route = [self.nodes.get(i) for i in node.via] + [node]
        return all(n is not None and not n.silent and self.hears(n) for n in route)

    def air(self, node):
        time.sleep(float(self.p["hop"]) * node.level)

    def handle(self, buf):
        end = buf.find(b"\r\n")
        if end < 0:
            return b"", buf
        words = buf[:end].decode("latin-1").split()
        reply = self.command(words[0], words[1:]) if words else err(ERR_UNKNOWN_CMD)
        if self.save and words and words[0] in WRITES:
            with open(self.save, "w") as f:
                f.write("".join(k + " " + v + "\n" for k, v in self.p.items()))
                f.write("".join(n.line() + "\n" for n in self.nodes.values()))
                f.write("table " + " ".join(self.table) + "\n")
        return reply.encode("latin-1"), buf[end + 2:]

    def command(self, cmd, args):
        handler = getattr(self, "cmd_" + cmd, None)
        if handler is None:
            return err(ERR_UNKNOWN_CMD)
        try:
            return handler(*args)
        except (TypeError, ValueError):
            return err(ERR_UNKNOWN_CMD)

    def set_from(self, key, value, allowed):
        if value not in allowed:
            return err(ERR_UNKNOWN_CMD)
        self.p[key] = value
        return "OK\r\n"

    # network building
    def cmd_DELNET(self):
        self.table = []
        return "OK\r\n"

    def cmd_MTNET(self):
        self.p["building"] = "on"
        self.join()
        return "OK\r\n"

    def cmd_STOPMT(self):
        self.p["building"] = "off"
        return "OK\r\n"

    def cmd_STATUS(self):
        return "OK " + ("NOMIC" if self.p["building"] == "on" else "STOP") + "\r\n"

    # the modem's own parameters
    def cmd_MRATE(self, value):
        return self.set_from("datarate", value, DATA_RATES)

    def cmd_RATE(self, value):
        return self.set_from("rate", value, SERIAL_RATES)

    def cmd_IODELAY(self, value):
        return self.set_from("iodelay", value, IO_DELAYS)

    def cmd_rfpow(self, value):
        return self.set_from("power", value, ["0", "1", "2", "3"])

    def cmd_RDFREQ(self):
        return "OK " + self.p["freq"] + "\r\n"

    def cmd_WRFREQ(self, value):
        return self.set_from("freq", value, [value] if value.isdigit() and 0 < int(value) < 1 << 24 else [])

    def cmd_RDNETID(self):
        return "OK " + self.p["netid"] + "\r\n"

    def cmd_WRNETID(self, value):
        return self.set_from("netid", value, [value] if value.isdigit() and int(value) <= 65535 else [])

    def cmd_VER(self):
        return self.p["version"] + "\r\nID " + self.p["id"] + "\r\n"

    def cmd_RD(self):
        return "PARA " + " ".join(self.p[k] for k in ("freq", "netid", "id", "datarate", "rate")) + "\r\n"

    # the node table
    def cmd_RDNODE(self, start=None, count=None):
        if start is None:
            return "TOTAL %d\r\n" % len(self.table)
        if start != "0" and start not in self.table:
            return err(ERR_ID_NOT_EXIST)
        first = 0 if start == "0" else self.table.index(start)
        page = self.table[first:first + int(count)]
        return "OK\r\n" + "".join("%d %s\r\n" % (self.nodes[i].level, i) for i in page) + READ_NODES_END + "\r\n"

    def node(self, node_id):
        """The node of the table with that id, or the error answer."""
        if self.p["building"] == "on":
            return None, err(ERR_NETWORK_BUSY)
        if node_id not in self.table:
            return None, err(ERR_ID_NOT_EXIST)
        return self.nodes[node_id], None

    def cmd_TST(self, node_id, n):
        node, error = self.node(node_id)
        if error or not 1 <= int(n) <= TEST_BYTES_MAX:
            return error or err(ERR_UNKNOWN_CMD)
        self.air(node)
        if not self.reaches(node):
            return "OK %s\r\nNO ANS\r\n" % n
        return "OK %s\r\nANS %s\r\n" % (n, " ".join("%02X" % i for i in range(int(n))))

    def cmd_CMD(self, node_id, max_len, *data):
        node, error = self.node(node_id)
        if error:
            return error
        self.air(node)
        answer = node.meter(bytes(int(b, 16) for b in data)) if node.meter and self.reaches(node) else None
        if not answer:
            return "OK %s\r\nNO ANS\r\n" % max_len
        return "OK %s\r\nANS %s\r\n" % (max_len, " ".join("%02X" % b for b in answer[:int(max_len)]))

    def cmd_PATH(self, node_id):
        node, error = self.node(node_id)
        if error:
            return error
        self.air(node)
        if not self.reaches(node):
            return "NO ANS\r\n"
        return "".join(i + "\r\n" for i in node.via + [node.id])

    def cmd_REGNODE(self, *ids):
        if self.p["building"] == "on":
            return err(ERR_NETWORK_BUSY)
        if not 1 <= len(ids) <= REGNODE_MAX:
            return err(ERR_UNKNOWN_CMD)
        moved = [self.nodes[i] for i in ids if i in self.nodes and not self.nodes[i].silent]
        for node in moved:
            node.freq, node.netid = self.p["freq"], self.p["netid"]
        time.sleep(float(self.p["hop"]) * max([n.level for n in moved] + [1]))
        return "OK %d\r\nBC END\r\n" % len(ids)


WRITES = ("DELNET", "MTNET", "STOPMT", "MRATE", "RATE", "IODELAY", "rfpow", "WRFREQ", "WRNETID", "REGNODE")


def err(code):
    return "ERR %d\r\n" % code
