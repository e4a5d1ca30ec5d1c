# Stand-in for a device on a serial line: socat makes a pseudo-terminal pair, links the
# program's end as the given name (e.g. COM1 in the program's working folder), and this
# process answers on the far end with what a device handler computes from the bytes it gets.
import ctypes, os, select, signal, subprocess, sys, tempfile, time, tty


def serve(link, handler):
    """handler(buf) -> (reply bytes or b"", unconsumed rest of buf)."""
    far = os.path.join(tempfile.mkdtemp(prefix="sim"), "far")
    socat = subprocess.Popen(["socat", "pty,raw,echo=0,link=" + os.path.abspath(link),
                              "pty,raw,echo=0,link=" + far],
                             preexec_fn=lambda: ctypes.CDLL(None).prctl(1, signal.SIGTERM))
    try:
        while not (os.path.exists(far) and os.path.exists(link)):
            time.sleep(0.02)
        fd = os.open(far, os.O_RDWR | os.O_NOCTTY)
        tty.setraw(fd)
        print("ready", link, flush=True)
        buf = b""
        while socat.poll() is None:
            if select.select([fd], [], [], 0.5)[0]:
                buf += os.read(fd, 4096)
                while buf:
                    reply, rest = handler(buf)
                    if reply:
                        os.write(fd, reply)
                    if rest == buf:
                        break
                    buf = rest
    finally:
        socat.terminate()


def option(args, name, default=None):
    return args[args.index(name) + 1] if name in args else default


def options(args, name):
    return [args[i + 1] for i, a in enumerate(args) if a == name]
