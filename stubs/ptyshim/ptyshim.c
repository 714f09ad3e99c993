/*
 * Stand-in for the modem-control lines of a real serial port (LD_PRELOAD library).
 * Mono's SerialPort.Open sets DTR/RTS through ioctl(TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC); a
 * pseudo-terminal (behind which the device stand-ins answer) has no such lines and fails with
 * ENOTTY. This ioctl lets those four requests succeed on a pty and passes everything else on.
 * Build: gcc -shared -fPIC -o libptyshim.so ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *) = 0;
    va_list args;
    void *argp;
    int result;

    va_start(args, request);
    argp = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, argp);
    if (result < 0 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && argp)
            *(int *)argp = 0;
        errno = 0;
        return 0;
    }
    return result;
}
