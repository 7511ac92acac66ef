/* Stand-in for the driver library of a hardware watchdog (mxwdg.dll), for machines without the
 * device. Where the device would reset the computer when its timer runs out, this writes one line
 * to standard error and ends the process with exit code 1. */
#include <signal.h>
#include <unistd.h>

static int device;
static int opened;
static unsigned int timeout;

static void expire(int sig)
{
    static const char message[] = "Watchdog expired: the system resets.\n";
    write(2, message, sizeof message - 1);
    _exit(1);
}

void *mxwdg_open(long long time)
{
    signal(SIGALRM, expire);
    timeout = (unsigned int)time;
    opened = 1;
    alarm(timeout);
    return &device;
}

int mxwdg_refresh(void *fd)
{
    if (!opened)
        return -2;
    if (fd != &device)
        return -1;
    alarm(timeout);
    return 0;
}

void mxwdg_close(void *fd)
{
    if (fd != &device)
        return;
    alarm(0);
    opened = 0;
}
