/* A preload shim for pty serial ports: a stand-in for the modem-control and serial_struct
 * ioctls that Mono's SerialPort issues and a pseudo-terminal rejects (ENOTTY/EINVAL), so a
 * pty can be opened as a serial port. Every call goes to the real ioctl first; only those
 * failures are turned into success. Build:
 *   gcc -shared -fPIC -O2 -o stubs/serialpty/libptyserial.so stubs/serialpty/ptyserial.c -ldl
 * Use: LD_PRELOAD=/path/libptyserial.so mono Program.exe */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

static int modem_bits = TIOCM_DTR | TIOCM_RTS;

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int rc;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	rc = real_ioctl(fd, request, arg);
	if (rc != -1 || (errno != ENOTTY && errno != EINVAL))
		return rc;
	switch (request) {
	case TIOCMGET: *(int *)arg = modem_bits; return 0;
	case TIOCMSET: modem_bits = *(int *)arg; return 0;
	case TIOCMBIS: modem_bits |= *(int *)arg; return 0;
	case TIOCMBIC: modem_bits &= ~*(int *)arg; return 0;
	case TIOCGSERIAL:
		memset(arg, 0, sizeof(struct serial_struct));
		((struct serial_struct *)arg)->baud_base = 24000000;
		return 0;
	case TIOCSSERIAL: return 0;
	}
	return rc;
}
