/* Stand-in for a serial port's modem lines: a pseudo-terminal has none, and refuses the
 * TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC ioctls that Mono's SerialPort sends. Loaded with
 * LD_PRELOAD, this answers them for a pty from a kept set of line bits and passes every
 * other ioctl on. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int res;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	res = real_ioctl(fd, request, arg);
	if (res == 0 || (errno != ENOTTY && errno != EINVAL) || !isatty(fd))
		return res;
	switch (request) {
	case TIOCMGET:
		*(int *)arg = lines;
		return 0;
	case TIOCMSET:
		lines = *(int *)arg;
		return 0;
	case TIOCMBIS:
		lines |= *(int *)arg;
		return 0;
	case TIOCMBIC:
		lines &= ~*(int *)arg;
		return 0;
	}
	return res;
}
