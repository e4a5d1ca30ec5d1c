# Stand-in for a CE208 meter on a serial line (see ce208meter.py and ptyserve.py).
# Usage: python3 ce208_sim.py --link COM1 [--address 12 digits] [--password LEVEL:6digits]...
#        [--reg DI_hex=value_hex]...
import sys
from ce208meter import Ce208Meter, address_bytes, parse
from ptyserve import serve, option, options

args = sys.argv[1:]
passwords = {int(p.split(":")[0]): address_bytes(p.split(":")[1])[:3] for p in options(args, "--password")}
registers = {int(r.split("=")[0], 16): bytes.fromhex(r.split("=")[1]) for r in options(args, "--reg")}
meter = Ce208Meter(option(args, "--address", "000000000001"), passwords, registers)


def handle(buf):
    frame, rest = parse(buf)
    return (meter.answer(*frame) if frame else None), rest


serve(option(args, "--link", "COM1"), handle)
