# Stand-in for the device at the far end of ModemTools' COM port (see ptyserve.py): the radio
# modem of modem.py, its state from a file and/or the command line.
# Usage: python3 modem_sim.py --link COM1 [--mode modem] [--net FILE] [--save FILE] [--KEY VALUE]...
#   --net FILE   state lines (see modem.py); --KEY VALUE adds the line "KEY VALUE" after them,
#                e.g. --freq 434200 --node "00000000AB34 via=000000000012"
#   --save FILE  the state is written there, in the same lines, after each command that changes it
#   --mode witlink  a Witlink central node instead, with the options of witlink.py
import sys
from ptyserve import serve, option
from modem import Modem
import witlink


def state_lines(args):
    lines = open(option(args, "--net")).read().splitlines() if "--net" in args else []
    for key, value in zip(args[::2], args[1::2]):
        if key not in ("--link", "--mode", "--net", "--save"):
            lines.append(key[2:] + " " + value)
    return lines


def main(args):
    mode = option(args, "--mode", "modem")
    if mode == "modem":
        handler = Modem(state_lines(args), option(args, "--save")).handle
    elif mode == "witlink":
        return witlink.main(args)
    else:
        sys.exit("unknown mode: " + mode)
    serve(option(args, "--link", "COM1"), handler)


main(sys.argv[1:])
