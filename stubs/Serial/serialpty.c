/* Stand-in for the modem lines of a serial port, for a pseudo-terminal that plays a serial device
   (stubs/TTR, stubs/TTP). Mono's SerialPort asks for the modem lines when it opens a port; a pty
   has none and answers ENOTTY. Loaded with LD_PRELOAD, this library answers those requests on a
   pty as a port with DSR, CTS and CD up would; every other ioctl goes on to the C library. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*weiter)(int, unsigned long, ...);
	va_list ap;
	va_start(ap, request);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!weiter)
		weiter = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	int r = weiter(fd, request, arg);
	if (r == -1 && errno == ENOTTY
		&& (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
	{
		if (request == TIOCMGET)
			*(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;
		errno = 0;
		return 0;
	}
	return r;
}
