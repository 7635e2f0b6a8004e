/* Stand-in for the modem signals of a real serial port, preloaded under Mono.
 *
 * Mono's SerialPort.Open asks for the modem signals (TIOCMGET, TIOCMBIS, TIOCMBIC, TIOCMSET),
 * which a pseudo-terminal does not have: the ioctls fail with ENOTTY and Open throws. This shim
 * lets those four succeed on such a device, with no signals set, so that the relay board
 * stand-in's pty works as a serial port.
 *
 *     gcc -shared -fPIC -o stubs/ptyfix.so stubs/ptyfix.c -ldl
 *     LD_PRELOAD=$PWD/stubs/ptyfix.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
