/* Stand-in for a serial device's modem lines, loaded with LD_PRELOAD.
 * A pseudo-terminal (socat pty) has no modem lines, so the kernel refuses TIOCMGET, TIOCMSET,
 * TIOCMBIS and TIOCMBIC with ENOTTY, and Mono's SerialPort.Open fails on it. Only where the real
 * ioctl fails that way for those four requests, the line bits are kept here, one set per fd.
 * Build: gcc -shared -fPIC -o ptymodem.so ptymodem.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines[1024];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (rc != -1 || errno != ENOTTY || fd < 0 || fd >= 1024) return rc;
    int *bits = arg;
    switch (request)
    {
    case TIOCMGET: *bits = lines[fd]; return 0;
    case TIOCMSET: lines[fd] = *bits; return 0;
    case TIOCMBIS: lines[fd] |= *bits; return 0;
    case TIOCMBIC: lines[fd] &= ~*bits; return 0;
    }
    return rc;
}
